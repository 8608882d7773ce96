using System;
using Zalrelor.Sherlock.Game.Controller.Gameplay;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Finish;
using Zalrelor.Sherlock.Game.Model.Gameplay;
using Zalrelor.Sherlock.Game.Model.Prize;
using Zalrelor.UnityCoreLib.Core.Logger;

namespace Zalrelor.Sherlock.Editor.Match3.Controller
{
    /// <summary>
    /// Finishes a level played in the editor: the result is logged instead of going to the game
    /// service, no prizes are given, and leaving keeps the finished field on screen.
    /// </summary>
    public class Match3GameFinisher : IGameFinisher, ILeaveGameDelegate
    {
        public void FinishGame(IGame game, IGameParams gameParams, IFinishGameHandler handler, int moves, int bonusCoins,
            FinishGameReason reason)
        {
            ULog.Info($"Level {gameParams.levelNum} finished: {reason} after {moves} moves, {bonusCoins} bonus coins");
            handler.Finished(Array.Empty<IPrize>(), this, () => { });
        }

        public void LeaveGame()
        {
        }
    }
}
