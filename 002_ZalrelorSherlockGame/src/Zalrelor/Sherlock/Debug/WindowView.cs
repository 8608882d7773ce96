using UnityEngine;

namespace Zalrelor.Sherlock.Debug
{
    /// <summary>
    /// Base of the debug windows; Close hands over to the window's own closing.
    /// </summary>
    public abstract class WindowView : MonoBehaviour
    {
        public void Close()
        {
            DoClose();
        }

        protected abstract void DoShow();

        protected abstract void DoClose();
    }
}
