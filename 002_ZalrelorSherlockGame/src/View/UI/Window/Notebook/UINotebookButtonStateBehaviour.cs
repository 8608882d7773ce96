/*
 * Drives the notebook button between two states from one flag. SetState(true) selects Viewed and
 * false selects NotViewed, and the result goes to the base SetState. A serializable field exposes
 * the behaviour through its interface.
 */
namespace Zalrelor.Sherlock.Game.View.UI.Window.Notebook
{
    using System;
    using Zalrelor.Sherlock.Game.Component;
    using Zalrelor.Sherlock.Game.Model.Investigation;
    using Zalrelor.Sherlock.Game.View.UI.State;
    using Zalrelor.Sherlock.Support.Extension;
    using JetBrains.Annotations;

    public class UINotebookButtonStateBehaviour
            : StateBehaviour<UINotebookButtonState>, INotebookButtonStateBehaviour
    {
        public void SetState(bool actionsViewed)
        {
            var state = actionsViewed ? UINotebookButtonState.Viewed : UINotebookButtonState.NotViewed;
            base.SetState(state);
        }
    }

    [Serializable]
    public class UINotebookButtonStateBehaviourField 
        : SerializableField<UINotebookButtonStateBehaviour, INotebookButtonStateBehaviour>
    {
    }
}
