using System.IO;
using System.Linq;
using SQLite;
using UnityEngine;
using UnityEngine.Analytics;
using Xunit;
using Zalrelor.Sherlock.Game.Controller.Gameplay;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using Zalrelor.Sherlock.Game.Model.Booster;
using Zalrelor.Sherlock.Game.Model.LocalSave;
using Zalrelor.Sherlock.Game.Model.Player.Inventory;
using Zalrelor.Sherlock.Game.View.UI.Button;
using Zalrelor.Sherlock.Game.View.UI.Gameplay;
using Zalrelor.Sherlock.Game.View.UI.Window;
using Zalrelor.Sherlock.Game.View.UI.Window.Alert;
using Zalrelor.Sherlock.Game.View.UI.Window.Bank;
using Zalrelor.Sherlock.Game.View.UI.Window.Level;
using Zalrelor.Sherlock.Game.View.UI.Window.Purchase;
using Zalrelor.Sherlock.Game.View.UI.Window.Tutorial;

namespace Sherlock.Tests.Start
{
    /// <summary>
    /// From the launch the player wins level 1 and, at level 2, passes the match-3 tutorial and taps the game panel's
    /// Hammer with too few coins; level 2 is won through the developer console with moves to spare, whose bonus coins
    /// pay for a Hammer at level 3, which the player taps, then a cell.
    /// </summary>
    [Collection(nameof(LaunchTests))]
    public class GamePanelBoosterTests
    {
        [Fact]
        public void TooFewCoinsForAHammerGoToTheBankAndABoughtHammerSmashesTheTappedCellAndIsSaved()
        {
            WindowState bank = WindowState.None;
            string alert = null;
            int coinsBefore = 0, coinsAfter = -1, hammers = -1, savedHammers = -1;
            var smashed = false;
            Launch.Run(() =>
            {
                var references = Launch.Until("InvestigationStartComplete", AnalyticsEvent.sent.Count);
                Launch.StartLevel(references);
                Win(0);

                // Level 2: the match-3 tutorial's steps, its swap among them.
                SkipTutorialStep();
                Launch.StartLevel(references);
                SkipTutorialStep();
                Launch.WaitFor(Object.FindObjectOfType<UITutorialWindow>, w => w.state == WindowState.Opened);
                Launch.Swap(references, new Position(4, 4), new Position(4, 3));
                SkipTutorialStep();
                SkipTutorialStep();

                coinsBefore = Cash();
                Buy(Hammer(references).button);
                var bankWindow = Launch.Opened<UIBankWindow>();
                bank = bankWindow?.state ?? WindowState.None;
                Launch.Tap(bankWindow?.closeButton);
                var alertWindow = Launch.Opened<UIAlertWindow>();
                alert = alertWindow?.textDisplay.text;
                coinsAfter = Cash();
                Launch.Tap(alertWindow?.okButton);
                Win(400);

                // Level 3: the Hammer bought, then tapped, then a cell.
                Launch.StartLevel(references);
                var (hammer, button) = Hammer(references);
                Buy(button);
                var game = Contexts.sharedInstance.game;
                var element = game.GetMainLayerElementAtPos(new Position(2, 2));
                var id = element.creationIndex;
                Launch.Tap(button);
                EngineLoop.RunFrames(10);
                references.gameView.fieldView.downHandler.OnPointerDown(new Vector2(2, 2));
                Launch.WaitFor(() => Contexts.sharedInstance.state, s => hammer.source.count < 3 && s.gameState.current == GameState.Playing && game.isFieldIdle);
                smashed = element.creationIndex != id || !element.isEnabled;
                hammers = hammer.source.count;
                savedHammers = Saved(db => db.Table<InventoryItemData>().First(i => i.itemId == (int)BoosterType.Hammer).count);
                Launch.Quit();
            });

            Assert.Equal(WindowState.Opened, bank);
            Assert.Equal("Not enough coins.", alert);
            Assert.Equal(coinsBefore, coinsAfter);
            Assert.True(smashed);
            // A purchase gives three.
            Assert.Equal(2, hammers);
            Assert.Equal(2, savedHammers);
        }

        /// <summary>
        /// The developer console wins the level with the moves to spare (10 times as fast); the player taps the end-level
        /// popup's skip button.
        /// </summary>
        private static void Win(int moves)
        {
            var console = Object.FindObjectOfType<SickDev.DevConsole.DevConsole>();
            var first = AnalyticsEvent.sent.Count;
            console.Execute("SetTimeScale 10");
            console.Execute("Win " + moves);
            Launch.WaitFor(() => AnalyticsEvent.sent, _ => Launch.Sent(first, "level_complete"), Launch.MaxFrames);
            console.Execute("SetTimeScale 1");
            Launch.Tap(Launch.WaitFor(Object.FindObjectOfType<UIEndLevelPopupWindow>, w => ((UnityEngine.Component)w.skipTrigger).gameObject.activeInHierarchy).skipTrigger);
        }

        private static (UIBoosterView view, UIMultiButton button) Hammer(Zalrelor.Sherlock.Game.Component.InitReferenceProvider references)
        {
            var panel = (UnityEngine.Component)references.userInterfaceView.locationScreen.gameUiView.gamePanelView;
            var view = panel.gameObject.GetComponentsInChildren<UIBoosterView>(false).First(v => v.source.item == BoosterType.Hammer);
            return (view, view.gameObject.GetComponentsInChildren<UIMultiButton>(false).First());
        }

        /// <summary>A tap on the booster with none owned opens the purchase window, where the player taps buy.</summary>
        private static void Buy(object button)
        {
            Launch.Tap(button);
            var window = Launch.Opened<UIBoosterPurchaseWindow>();
            Launch.Tap(window.buyButton);
            Launch.WaitFor(() => window, w => w.state == WindowState.Closed);
            EngineLoop.RunFrames(60);
        }

        /// <summary>The player taps the skip button of the tutorial's step once it shows; the step's window closes.</summary>
        private static void SkipTutorialStep()
        {
            var window = Launch.WaitFor(Object.FindObjectOfType<UITutorialWindow>,
                w => w.state == WindowState.Opened && ((UnityEngine.Component)w.skipTrigger).gameObject.activeInHierarchy, 1200);
            Launch.Tap(window.skipTrigger);
            Launch.WaitFor(() => window, w => w.state != WindowState.Opened);
        }

        private static int Cash() => int.Parse(Saved(db => db.Find<PlayerParamEntryData>("cash").value));

        private static T Saved<T>(System.Func<SQLiteConnection, T> read)
        {
            using var db = new SQLiteConnection(Path.Combine(Application.persistentDataPath, "sherlock.sqlite"));
            return read(db);
        }
    }
}
