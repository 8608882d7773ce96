/*
 * Declares, as data only, two tutorials: Match3 and Investigation. Each TutorialData pairs an id
 * with requirements for the whole tutorial and an array of steps. Each step may carry its own
 * requirements, plus pieces (Lang text, cell-block highlights, UI-element highlights), a skip flag
 * and a complete condition. TutorialModelFactory.CreateStep(TutorialStepData) reads a step's
 * pieces, skip flag and complete condition and hands them to a step builder. Every piece and
 * condition kind used below has a case in its switches, so a new kind needs a case there too, or
 * it is only logged and dropped.
 */
using Zalrelor.Sherlock.Game.Controller.Gameplay;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.Controller.View.UI;
using Zalrelor.Sherlock.Game.Model.Tutorial;
using Zalrelor.Sherlock.Game.Model.Tutorial.CompleteConditions;
using Zalrelor.Sherlock.Game.Model.Tutorial.Pieces;
using Zalrelor.Sherlock.Game.Model.Tutorial.Requirements;
using Zalrelor.Sherlock.Game.View.UI.Window;
using Zalrelor.Sherlock.Support.Enum;

namespace Zalrelor.Sherlock.Game.Controller.Tutorial
{
    /// <summary>
    /// The array is built once during type initialization, so each Lang.tutorialText expression is
    /// evaluated once at that point rather than on each use. In Investigation, the tutorial as a
    /// whole needs progress (1, 0, 1) with Greater | Equal, while its last step needs the same
    /// arguments with Less. The highlight and trigger targets, such as
    /// "NotebookMissionView/ActionButton", are plain strings, so the compiler does not check them.
    /// </summary>
    public static class TutorialDataProvider
    {
        /// <summary>
        /// In Match3, the second step requires GameState.Playing and highlights cells (3,3) and
        /// (5,3) and the block from (4,3) to (4,4), all with isBlockRaycasts. The third step shows
        /// the same cells but gives the (4,3)-(4,4) block a Left direction instead of
        /// isBlockRaycasts; it cannot be skipped and completes on a swap. The fourth step requires
        /// an idle field and no running Destroy animation before pointing at "Goals". readonly
        /// fixes only the array reference; its elements can still be replaced.
        /// </summary>
        public static readonly TutorialData[] data = new TutorialData[]
        {
            new TutorialData(
                TutorialId.Match3,
                new ITutorialRequirement[]
                {
                    new TutorialRequiredLevel(0),
                    new TutorialRequiredScreen(Screen.Game),
                    new TutorialRequiredPreloaderState(),
                },
                new TutorialStepData[]
                {
                    new TutorialStepData(
                        new ITutorialPiece[] { new TutorialText(Lang.tutorialText20, TutorialHintPositionRelative.ScreenCenter, Direction2D45.None) },
                        isCanSkip: true),
                    new TutorialStepData(
                        new ITutorialStepRequirement[] { new TutorialRequiredGameState(GameState.Playing) },
                        new ITutorialPiece[]
                        {
                            new TutorialHighlightCellBlock(new Position(3, 3), isBlockRaycasts: true),
                            new TutorialHighlightCellBlock(new Position(5, 3), isBlockRaycasts: true),
                            new TutorialHighlightCellBlock(new Position(4, 3), new Position(4, 4), isBlockRaycasts: true),
                            new TutorialText(Lang.tutorialText21, TutorialHintPositionRelative.ScreenCenter, Direction2D45.LeftTop)
                        },
                        isCanSkip: true),
                    new TutorialStepData(
                        new ITutorialPiece[]
                        {
                            new TutorialHighlightCellBlock(new Position(3, 3), isBlockRaycasts: true),
                            new TutorialHighlightCellBlock(new Position(5, 3), isBlockRaycasts: true),
                            new TutorialHighlightCellBlock(new Position(4, 3), new Position(4, 4), Direction2D45.Left),
                            new TutorialText(Lang.tutorialText22, TutorialHintPositionRelative.ScreenCenter, Direction2D45.LeftTop),
                        },
                        isCanSkip: false,
                        completeCondition: new TutorialCompleteOnSwapTrigger()),
                    new TutorialStepData(
                        new ITutorialStepRequirement[]
                        {
                            new TutorialRequiredFieldIdle(),
                            new TutorialRequiredAnimationNotRunning(AnimationId.Destroy),
                        },
                        new ITutorialPiece[]
                        {
                            new TutorialHighlightUIElement("Goals", Direction2D45.Left, true),
                            new TutorialText(Lang.tutorialText23, TutorialHintPositionRelative.ScreenCenter, Direction2D45.Right)
                        },
                        isCanSkip: true),
                    new TutorialStepData(
                        new ITutorialPiece[]
                        {
                            new TutorialText(Lang.tutorialText24, TutorialHintPositionRelative.ScreenCenter, Direction2D45.None),
                        },
                        isCanSkip: true),
                }),
            new TutorialData(
                TutorialId.Investigation,
                new ITutorialRequirement[]
                {
                    new TutorialRequiredLevel(1),
                    new TutorialRequiredInvestigationProgress(1, 0, 1, MathRelation.Greater | MathRelation.Equal),
                },
                new TutorialStepData[]
                {
                    new TutorialStepData(
                        new ITutorialStepRequirement[] { new TutorialRequiredScreenUIElementsShown(ScreenUIElementType.LocationScreenBottom) },
                        new ITutorialPiece[]
                        {
                            new TutorialHighlightUIElement("NotebookButton", Direction2D45.Bottom),
                            new TutorialText(Lang.tutorialText10, TutorialHintPositionRelative.Highlight, Direction2D45.RightTop)
                        },
                        false,
                        new TutorialCompleteOnUITrigger("NotebookButton"),
                        false),
                    new TutorialStepData(
                        new ITutorialStepRequirement[] { new TutorialRequiredWindow(SherlockWindow.Notebook) },
                        new ITutorialPiece[]
                        {
                            new TutorialHighlightUIElement("NotebookMissionView", Direction2D45.Top),
                            new TutorialText(Lang.tutorialText11, TutorialHintPositionRelative.Highlight, Direction2D45.Bottom)
                        },
                        false,
                        new TutorialCompleteOnUITrigger("NotebookMissionView/ActionButton"),
                        true),
                    new TutorialStepData(
                        new ITutorialStepRequirement[]
                        {
                            new TutorialRequiredNoWindows(),
                            new TutorialRequiredInvestigationProgress(1, 0, 1, MathRelation.Less),
                            new TutorialRequiredScreenUIElementsShown(ScreenUIElementType.LocationScreenBottom)
                        },
                        new ITutorialPiece[]
                        {
                            new TutorialHighlightUIElement("PlayButton", Direction2D45.Bottom),
                            new TutorialText(Lang.tutorialText12, TutorialHintPositionRelative.Highlight, Direction2D45.LeftTop)
                        },
                        true,
                        new TutorialCompleteOnUITrigger("PlayButton"),
                        false),
                })
        };
    }
}
