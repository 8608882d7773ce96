/*
 * State behaviour for the notebook button, set from a single actions-viewed flag.
 */
using Zalrelor.Sherlock.Game.View.UI.State;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Notebook
{
    public interface INotebookButtonStateBehaviour : IStateBehaviour<UINotebookButtonState>
    {
        void SetState(bool actionsViewed);
    }
}
