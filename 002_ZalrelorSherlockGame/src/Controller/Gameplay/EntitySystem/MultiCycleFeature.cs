using System.Runtime.CompilerServices;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem
{
    /// <summary>
    /// Базовый класс для систем, однократное выполнение которых может вызывать необходимость выполнения еще одного
    /// цикла.
    /// </summary>
    /// <remarks>
    /// По историческим причинам, класс называется именно так, хотя на самом деле является классом для работы с
    /// <see cref="IExecuteSystem" /> подсистемами.
    /// </remarks>
    public abstract class MultiCycleFeature : Feature, IMultiCycleFeature
    {
        /// <summary>
        /// Upper bound on passes in one Execute call, so a condition that never clears cannot hang
        /// the frame.
        /// </summary>
        private const int MAX_CYCLES_PER_CALL = 1000;
        private string _callerTypeName;

        /// <summary>Определяет, есть ли необходимость запустить еще один цикл.</summary>
        protected abstract bool IsAnotherCycleRequired();

        /// <summary>
        /// The type name is looked up once and cached, so every log line carries the concrete
        /// subclass name.
        /// </summary>
        private string callerTypeName => _callerTypeName ?? (_callerTypeName = GetType().Name);

        /// <summary>Получает максимально возможное количество циклов за один вызов.</summary>
        protected virtual int GetMaxCyclesPerCall()
        {
            return MAX_CYCLES_PER_CALL;
        }

        /// <summary>
        /// Runs every child execute system in order, then repeats the whole pass while the subclass
        /// asks for another one, up to the pass limit.
        /// </summary>
        public override void Execute()
        {
            var cycles = GetMaxCyclesPerCall();
            do
            {
                // The list and its count are read once per pass. Systems added to it during a pass
                // only run from the next pass.
                var executeSystems = _executeSystems;
                var executeSystemsCount = executeSystems.Count;
                for (var i = 0; i < executeSystemsCount; i++)
                {
                    executeSystems[i].Execute();
                }
            }
            while (--cycles > 0 && IsAnotherCycleRequired());

            // Cycles reaches 0 only when the limit was used up. With the default of 1000, this is
            // after the 1000th pass, and the condition is not asked again at that point.
            if (cycles <= 0)
            {
                OnLoopLimitExceeded();
            }
        }

        /// <summary>
        /// Override to react differently when the pass limit is hit; by default it only logs an
        /// error.
        /// </summary>
        protected virtual void OnLoopLimitExceeded()
        {
            LogError("Too many cycles per call");
        }

        protected void LogInfo(string message, [CallerMemberName] string caller = null)
        {
            LogUtil.Info(message, callerTypeName, caller);
        }

        protected void LogWarn(string message, [CallerMemberName] string caller = null)
        {
            LogUtil.Warn(message, callerTypeName, caller);
        }

        protected void LogError(string message, [CallerMemberName] string caller = null)
        {
            LogUtil.Error(message, callerTypeName, caller);
        }
    }
}
