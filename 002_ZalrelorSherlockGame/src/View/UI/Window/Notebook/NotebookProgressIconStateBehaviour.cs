/*
 * Drives a notebook progress icon between two states from a single flag. SetCompleted maps true to
 * Completed and false to NotCompleted, then applies the result through the inherited SetState. A
 * serializable field exposes the behaviour through its interface.
 */
namespace Zalrelor.Sherlock.Game.View.UI.Window.Notebook
{
    using System;
    using Zalrelor.Sherlock.Game.Component;
    using Zalrelor.Sherlock.Game.Model.Investigation;
    using Zalrelor.Sherlock.Game.View.UI.State;
    using Zalrelor.Sherlock.Support.Extension;
    using JetBrains.Annotations;

    public class NotebookProgressIconStateBehaviour
            : StateBehaviour<UINotebookProgressIconState>, INotebookProgressIconStateBehaviour
    {
        public void SetCompleted(bool completed)
        {
            var state = completed ? UINotebookProgressIconState.Completed : UINotebookProgressIconState.NotCompleted;
            this.SetState(state);
        }
    }

    [Serializable]
    public class UINotebookProgressIconStateBehaviourField 
        : SerializableField<NotebookProgressIconStateBehaviour, INotebookProgressIconStateBehaviour>
    {
    }
}
