/*
 * Checks which tutorials TutorialController.CheckRequirements allows. The player has a given
 * level, is on the game screen, has no open investigation and no preloader showing. Available
 * builds a controller over doubles, filters the static TutorialDataProvider.data through it and
 * returns the names of the tutorials that pass. Level 1 yields only Match3, and level 0 yields
 * none.
 */
using System.Linq;
using Sherlock.Tests.Gameplay;
using Xunit;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Controller.Dialog;
using Zalrelor.Sherlock.Game.Controller.Gameplay;
using Zalrelor.Sherlock.Game.Controller.Investigation;
using Zalrelor.Sherlock.Game.Controller.Localization;
using Zalrelor.Sherlock.Game.Controller.Player;
using Zalrelor.Sherlock.Game.Controller.Tutorial;
using Zalrelor.Sherlock.Game.Controller.View.UI;
using Zalrelor.Sherlock.Game.Controller.Window;
using Zalrelor.Sherlock.Game.Model.Investigation;
using Zalrelor.Sherlock.Game.Model.Player;

namespace Sherlock.Tests.Controller
{
    public class TutorialRequirementsTests
    {
        [Fact]
        public void TheMatch3TutorialIsPickedForAPlayerOfLevelOneOnTheGameScreenAndNoneForANewPlayer()
        {
            Assert.Equal(new[] { nameof(TutorialId.Match3) }, Available(1));
            Assert.Empty(Available(0));
        }

        /// <summary>The tutorials whose requirements hold for a player of the level on the game screen.</summary>
        private static string[] Available(int level)
        {
            // The tutorials' texts are read when their data is first made, as after the game's localization loads.
            if (LocalizationManager.instance == null) LocalizationManager.SetLocalizationManager(new LocalizationManager());
            // Only the level changes between the two cases; every other answer is fixed below.
            var player = Stand<IPlayer>.New(("get_level", level));
            var controller = new TutorialController();
            controller.Setup(Stand<IPlayerController>.New(("get_current", player)),
                Stand<IInvestigationController>.New(("get_investigation", (IInvestigation)null)),
                Stand<IWindowController>.New(), Stand<IDialogController>.New(),
                Stand<IUIController>.New(("get_currentScreen", Screen.Game), ("get_isPreloaderActive", false)),
                Stand<IGameController>.New(), Stand<IUpdateManager>.New(),
                Stand<ITutorialModelFactory>.New(), Stand<ITutorialTaskFactory>.New());

            // ToArray runs the filter at once, while this controller and player are still the ones
            // in use. The controller checks every tutorial's requirements in the data.
            return TutorialDataProvider.data.Where(d => controller.CheckRequirements(d.requirements))
                .Select(d => d.tutorialId).ToArray();
        }
    }
}
