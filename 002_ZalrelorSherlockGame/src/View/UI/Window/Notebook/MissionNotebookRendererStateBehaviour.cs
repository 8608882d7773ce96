/*
 * Binds a state behaviour to the mission notebook renderer's states and wraps it in a serializable
 * field exposed through the generic state interface.
 */
namespace Zalrelor.Sherlock.Game.View.UI.Window.Notebook
{
    using Zalrelor.Sherlock.Game.Component;
    using Zalrelor.Sherlock.Game.View.UI.State;
    using UnityEngine;

    public class MissionNotebookRendererStateBehaviour : StateBehaviour<MissionNotebookRendererState>
    {
    }
    [System.Serializable]
    public class MissionNotebookRendererStateBehaviourField : SerializableField<MissionNotebookRendererStateBehaviour, IStateBehaviour<MissionNotebookRendererState>>
    {
    }
}
