/*
 * State behaviour for the notebook progress icon, driven by a single completed flag.
 */
using Zalrelor.Sherlock.Game.View.UI.State;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Notebook
{
    public interface INotebookProgressIconStateBehaviour : IStateBehaviour<UINotebookProgressIconState>
    {
        void SetCompleted(bool completed);
    }
}
