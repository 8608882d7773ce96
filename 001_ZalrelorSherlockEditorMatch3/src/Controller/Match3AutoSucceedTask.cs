/*
 * Tasks that succeed as soon as they are executed, for steps that editor play passes through
 * without doing anything. The non-generic form also stands in for the level-goals window task,
 * answering each added listener with "Ready" at once.
 */
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.Gameplay;

namespace Zalrelor.Sherlock.Editor.Match3.Controller
{
    public class Match3AutoSucceedTask<T> : Match3TaskBase<T>
    {
        protected override LogSection defaultLogSection
        {
            get { return LogSection.None; }
        }

        protected override void DoExecute()
        {
            Succeed();
        }

        protected override void DoInterrupt()
        {
        }

        protected override void DoManagedDispose()
        {
        }
    }

    public class Match3AutoSucceedTask : Match3AutoSucceedTask<object>, IShowLevelGoalsWindowTask
    {
        public void AddEventListener(System.Action<string> listener)
        {
            if (listener != null)
            {
                // The listener runs synchronously inside this call and is not stored, so
                // RemoveEventListener has nothing to undo.
                listener.Invoke("Ready");
            }
        }

        public void RemoveEventListener(System.Action<string> listener)
        {
        }
    }
}
