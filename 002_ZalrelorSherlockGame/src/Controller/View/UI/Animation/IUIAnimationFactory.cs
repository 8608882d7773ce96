/*
 * Declares the factory that builds animations for UI views: mission hints, reward, level-complete,
 * level-goals and restart-level windows, the settings panel, goal renderers, covers and generic
 * windows. Each method takes the view to animate, plus any values it needs, and returns an
 * animation object; most views have a show/hide or open/close pair. It extends IAnimationFactory,
 * so any code holding this type also has the base factory's members.
 */
using System.Collections.Generic;

using Zalrelor.Sherlock.Game.Controller.Animation;
using Zalrelor.Sherlock.Game.View.Animation;
using Zalrelor.Sherlock.Game.View.UI.Animation;
using Zalrelor.Sherlock.Game.View.UI.Animation.LevelComplete;
using Zalrelor.Sherlock.Game.View.UI.Cover;
using Zalrelor.Sherlock.Game.View.UI.Hint.Mission;
using Zalrelor.Sherlock.Game.View.UI.Panel.Goal;
using Zalrelor.Sherlock.Game.View.UI.Panel.Settings;
using Zalrelor.Sherlock.Game.View.UI.Window;
using Zalrelor.Sherlock.Game.View.UI.Window.Level;
using Zalrelor.Sherlock.Game.View.UI.Window.LevelGoals;
using Zalrelor.Sherlock.Game.View.UI.Window.Prize;
using JetBrains.Annotations;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Controller.View.UI.Animation
{
    public interface IUIAnimationFactory : IAnimationFactory
    {
        [NotNull]
        IAnimation CreateShowNewMissionHintAnimation([NotNull] IUINewMissionHint hint);
        [NotNull]
        IAnimation CreateHideNewMissionHintAnimation([NotNull] IUINewMissionHint hint);
        [NotNull]
        IAnimation CreateOpenInvestigationRewardWindowAnimation([NotNull] IUIInvestigationRewardWindow window);
        [NotNull]
        IAnimation CreateCloseInvestigationRewardWindowAnimation([NotNull] IUIInvestigationRewardWindow window);
        [NotNull]
        IAnimation CreateOpenLevelCompleteWindowAnimation([NotNull] IUIEndLevelPopupWindow window, int coins);
        /// <summary>
        /// Besides the popup window, this takes a Vector3 position and the number of coins to
        /// animate.
        /// </summary>
        [NotNull]
        IAnimation CreateLevelCompleteCoinsFlyAnimation([NotNull] IUIEndLevelPopupWindow window, Vector3 position, int count);
        /// <summary>
        /// Unlike the other methods, these three carry no NotNull on their return. count defaults
        /// to 0 when omitted.
        /// </summary>
        IAnimation CreateEndLevelPopupWindowWalletAnimation([NotNull] IUIEndLevelPopupWindow window, int count = 0);
        IAnimation CreateEndLevelPopupWindowStageCompleteAnimation([NotNull] IUIEndLevelPopupWindow window);
        /// <summary>
        /// Returns the more specific IEndLevelPopupWindowCloseAnimation instead of a plain
        /// IAnimation.
        /// </summary>
        IEndLevelPopupWindowCloseAnimation CreateEndLevelPopupWindowCloseAnimation([NotNull] IUIEndLevelPopupWindow window);
        /// <summary>
        /// Takes no view argument. withDelay defaults to false.
        /// </summary>
        [NotNull]
        IAnimation CreateAccumulativeBonusAnimation(bool withDelay = false);
        [NotNull]
        IAnimation CreateAccumulativeBonusActivateAnimation();
        /// <summary>
        /// Needs a non-null list of IUIAnimated items, named pull, and a separate non-null
        /// spineAnimated target.
        /// </summary>
        [NotNull]
        IAnimation CreateAccumulativeBonusLightningAnimation([NotNull] IList<IUIAnimated> pull, [NotNull] IUIAnimated spineAnimated);
        [NotNull]
        IAnimation CreateOpenLevelGoalsWindowAnimation([NotNull] IUILevelGoalsWindow window);
        [NotNull]
        IAnimation CreateCloseLevelGoalsWindowAnimation([NotNull] IUILevelGoalsWindow window);
        [NotNull]
        IAnimation CreateShowSettingsPanelAnimation([NotNull] IUISettingsPanel settingsPanel);
        [NotNull]
        IAnimation CreateHideSettingsPanelAnimation([NotNull] IUISettingsPanel settingsPanel);
        /// <summary>
        /// playSetCompleteState defaults to false, so callers must pass true to get it.
        /// </summary>
        [NotNull]
        IAnimation CreateGoalCollectAnimation([NotNull] IUIGoalRenderer goalView, bool playSetCompleteState = false);
        /// <summary>
        /// This generic pair accepts any IUIWindow, alongside the window-specific pairs above.
        /// </summary>
        [NotNull]
        IAnimation CreateOpenWindowAnimation([NotNull] IUIWindow window);
        [NotNull]
        IAnimation CreateCloseWindowAnimation([NotNull] IUIWindow window);
        [NotNull]
        IAnimation CreateShowCoverAnimation([NotNull] IUICover cover);
        [NotNull]
        IAnimation CreateHideCoverAnimation([NotNull] IUICover cover);
        /// <summary>
        /// The open variant also takes a StartLevelWindowState; the close variant takes only the
        /// window.
        /// </summary>
        [NotNull]
        IAnimation CreateRestartLevelWindowAnimation([NotNull] IUIStartLevelWindow window, StartLevelWindowState windowState);
        [NotNull]
        IAnimation CreateCloseRestartLevelWindowAnimation([NotNull] IUIStartLevelWindow window);
    }
}
