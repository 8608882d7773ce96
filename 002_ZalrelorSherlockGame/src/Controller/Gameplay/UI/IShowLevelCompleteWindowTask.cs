/*
 * A running level-complete task takes further input through these calls: bonus activation done,
 * prizes with a consume callback, the finish screen, and coins added at a Vector3 position.
 */
using System;
using System.Collections.Generic;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;
using UnityEngine;
using Zalrelor.Sherlock.Game.Model.Prize;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.UI
{
    public interface IShowLevelCompleteWindowTask : ITask<object>, IDisposable
    {
        void BonusActivationCompleted();

        void SetPrizes([NotNull] IReadOnlyList<IPrize> prizeList, [NotNull] Action consumePrize);

        void SetFinishScreen();

        void AddCoins(int coins, Vector3 position);
    }
}
