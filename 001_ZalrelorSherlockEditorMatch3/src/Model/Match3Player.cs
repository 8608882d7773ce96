/*
 * Provides a fixed in-memory player for the level editor, with lives from Match3PlayerLives, no
 * settings and no completed tutorials. The constructor fills the inventory with one factory-made
 * item for each BoosterType except None, and wraps each item in Match3InventoryItem so that
 * SetCount calls are ignored. Cash and stars change only through SetCash and SetStars.
 * Server-style updates and tutorial completion throw NotImplementedException.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Zalrelor.Sherlock.Game.Controller.Player;
using Zalrelor.Sherlock.Game.Model;
using Zalrelor.Sherlock.Game.Model.Booster;
using Zalrelor.Sherlock.Game.Model.Player;
using Zalrelor.Sherlock.Game.Model.Player.Inventory;
using Zalrelor.Sherlock.Game.Model.Player.Lives;
using Zalrelor.Sherlock.Game.Model.Player.Settings;
using Zalrelor.Sherlock.Game.Model.Player.Tutorial;
using Zalrelor.Sherlock.Game.Model.Timer;
using Zalrelor.UnityCoreLib.Core;

namespace Zalrelor.Sherlock.Editor.Match3.Model
{
    /// <summary>
    /// Модель игрока.
    /// </summary>
    public class Match3Player : Game.Model.Model, IPlayer
    {
        private IPlayerLives _lives;
        private IPlayerInventory _inventory;
        private DateTime _created;
        private DateTime _lastVisit;

        public IPlayerLives lives => _lives;

        /// <summary>
        /// Always null, so any caller reading settings from this player must handle null.
        /// </summary>
        public IPlayerSettings settings => null;

        public IPlayerInventory inventory => _inventory;

        public int cash { get; private set; }

        public int level { get; set; }

        public int stars { get; private set; }

        public string mouseName { get; set; }

        public bool introShowed { get; set; }

        public int appRate { get; set; }

        public DateTime created => _created;

        public DateTime lastVisit => _lastVisit;

        /// <summary>
        /// Array.Empty returns a shared zero-length array, so each read allocates nothing and
        /// reports no tutorials.
        /// </summary>
        public ITutorialComplete[] completedTutorials => Array.Empty<ITutorialComplete>();

        /// <summary>
        /// Neither date is assigned anywhere in this class, so both hold default(DateTime). As a
        /// result this property is true.
        /// </summary>
        public bool isFirstEnter => created == lastVisit;

        /// <summary>
        /// factory is used only to create booster items. It must not be null, because it is
        /// dereferenced inside the loop.
        /// </summary>
        public Match3Player(IPlayerFactory factory)
        {
            _lives = new Match3PlayerLives();
            _inventory = new PlayerInventory();

            var items = new List<IInventoryItem<BoosterType, IBoosterProduct>>();
            // skip 0 (BoosterType.None), because this type is not supported
            foreach (var type in (BoosterType[])Enum.GetValues(typeof(BoosterType)))
            {
                // None is skipped because it is not a real booster; giving it an inventory item
                // would list an unsupported type.
                if (type != BoosterType.None)
                {
                    // Each booster is requested with the value 99. The wrapper then blocks count
                    // changes through SetCount.
                    items.Add(new Match3InventoryItem<BoosterType, IBoosterProduct>(
                        factory.CreateInventoryBooster(type, 99)));
                }
            }

            // Setup runs once, after the loop, so the inventory receives the complete list in a
            // single call.
            _inventory.Setup(items);
        }

        /// <summary>
        /// Plain assignment with no validation. Negative values are stored as given.
        /// </summary>
        public void SetStars(int value)
        {
            stars = value;
        }

        public void SetCash(int value)
        {
            cash = value;
        }

        public void Update(PlayerData data, IList<TutorialCompleteData> tutorialComplete)
            => throw new NotImplementedException("Level editor doesn't need this functionality");

        public void CompleteTutorial(ITutorialComplete data) => throw new NotImplementedException("Level editor doesn't need this functionality");

        public override string ToString()
        {
            return nameof(Match3Player);
        }

        protected override void DoManagedDispose()
        {
        }
    }
}
