/*
 * Player controller for editor play that builds a Match3Player from the given factory during Setup
 * and reports itself as set up at all times. Setup ignores the lives, inventory, analytics, audio
 * and game service arguments, and the star, coin and rating methods do nothing. Player balances
 * therefore never change through this controller. Dispose throws NotImplementedException, so
 * disposing it through a container that disposes its bindings raises that exception.
 */
using System;
using Zalrelor.Sherlock.Game.Controller.Analytics;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Controller.Player;
using Zalrelor.Sherlock.Game.Controller.Player.Inventory;
using Zalrelor.Sherlock.Game.Controller.Player.Lives;
using Zalrelor.Sherlock.Game.Model.Player;
using Zalrelor.Sherlock.Game.Model.Player.Item;
using Zalrelor.Sherlock.Game.Service.EndPoint.Game;
using Zalrelor.Sherlock.Editor.Match3.Model;
using Zalrelor.Sherlock.Game.Controller.Audio;

namespace Zalrelor.Sherlock.Editor.Match3.Controller
{
    public class Match3PlayerController : IPlayerController
    {
        private IPlayer _player;

        /// <summary>
        /// True even before Setup runs, so a caller that trusts this flag can still read a null
        /// current player.
        /// </summary>
        public bool isSetupCompeted
        {
            get { return true; }
        }

        /// <summary>
        /// Null until Setup has created the player.
        /// </summary>
        public IPlayer current => _player;

        public void Setup(
            ILivesController livesController,
            IInventoryController inventoryController,
            IAnalyticsController analyticsController,
            IAudioController audioController,
            IPlayerFactory factory,
            IGameService gameService
        )
        {
            // A new player is created on each Setup call, replacing the previous one.
            _player = new Match3Player(factory);
        }

        public void SpendStars(int count, ItemSpendContext context)
        {
        }

        public void AddStars(int count, ItemAcquireContext context)
        {
        }

        public void SpendCoins(int count, ItemSpendContext context)
        {
        }

        public void AddCoins(int count, ItemAcquireContext context)
        {
        }

        public void AppRate(int rate)
        {
        }

        public void Dispose()
        {
            throw new NotImplementedException("Level editor doesn't need this functionality");
        }
    }
}
