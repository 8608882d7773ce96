using Zalrelor.Sherlock.Game.Model.Data;
using Zalrelor.Sherlock.Game.Model.Gameplay;
using Zalrelor.Sherlock.Game.Model.Remote;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Model.Goal
{
    /// <summary>
    /// Цель
    /// </summary>
    public interface IGoal : IBindableModel, IIconModel
    {
        /// <summary>
        /// Тип цели.
        /// </summary>
        GoalType goalType { get; }

        /// <summary>
        /// Осталось выполнить.
        /// </summary>
        int countRemaining { get; set; }

        /// <summary>
        /// Всего выполнить.
        /// </summary>
        int countTotal { get; }

        /// <summary>
        /// Выполнение цели завершено.
        /// </summary>
        bool isCompleted { get; }
    }
}
