/*
 * Supplies one object for each UI window kind in the game, 23 properties in all, from alerts and
 * the notebook to level, purchase, tutorial and rate-app windows. Each property is declared as
 * object and carries an ExpectedType attribute naming the window interface its value is meant to
 * implement. A caller therefore needs a cast to that interface to use a value as a window. The
 * provider itself is an entity behaviour through IEntityBehaviour.
 */
using Zalrelor.Sherlock.Game.View;
using Zalrelor.Sherlock.Game.View.UI.Window.Alert;
using Zalrelor.Sherlock.Game.View.UI.Window.Notebook;
using Zalrelor.Sherlock.Game.View.UI.Window.Lives;
using Zalrelor.Sherlock.Game.View.UI.Window.Bank;
using Zalrelor.Sherlock.Game.View.UI.Window.Invite;
using Zalrelor.Sherlock.Game.View.UI.Window.Settings;
using Zalrelor.Sherlock.Game.View.UI.Window.Prize;
using Zalrelor.Sherlock.Game.View.UI.Window.Stars;
using Zalrelor.Sherlock.Game.View.UI.Window.Input;
using Zalrelor.UnityCoreLib.Core;
using Zalrelor.Sherlock.Game.View.UI.Window.Level;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.Sherlock.Game.View.UI.Window.Newspaper;
using Zalrelor.Sherlock.Game.View.UI.Window.LevelGoals;
using Zalrelor.Sherlock.Game.View.UI.Window.Moves;
using Zalrelor.Sherlock.Game.View.UI.Window.Purchase;
using Zalrelor.Sherlock.Game.View.UI.Window.Mission;
using Zalrelor.Sherlock.Game.View.UI.Window.Diagnostic;
using Zalrelor.Sherlock.Game.View.UI.Window.Tutorial;
using Zalrelor.Sherlock.Game.View.UI.Window.RateApp;

namespace Zalrelor.Sherlock.Game.Component.Window
{
	/// <summary>
	/// The values are typed as object rather than as the window interfaces, so the compiler does
	/// not check them against the ExpectedType attributes. A value of the wrong type only shows up
	/// when something reads the attribute or performs the cast.
	/// </summary>
	public interface IWindowPrefabProvider : IEntityBehaviour
	{
		/// <summary>
		/// Every property has only a getter, so consumers read these values but cannot replace them
		/// through this interface.
		/// </summary>
		[ExpectedType(typeof(IUIAlertWindow))]
		object alert { get; }
		[ExpectedType(typeof(IUINotebookWindow))]
		object notebook { get; }
		[ExpectedType(typeof(IUILivesWindow))]
		object lives { get; }
		[ExpectedType(typeof(IUIBankWindow))]
		object bank { get; }
		[ExpectedType(typeof(IUIInviteFriendsWindow))]
		object inviteFriends { get; }
		[ExpectedType(typeof(IUISettingsWindow))]
		object settings { get; }
		[ExpectedType(typeof(IUIEnableNotifyWindow))]
		object enableNotifyWindow { get; }
		[ExpectedType(typeof(IUIPrizeWindow))]
		object prize { get; }
		[ExpectedType(typeof(IUINotEnoughStarsWindow))]
		object notEnoughStars { get; }
		/// <summary>
		/// IUIInputNameWindow comes from the View.UI.Window.Input namespace, not from
		/// Component.Manager.Input.
		/// </summary>
		[ExpectedType(typeof(IUIInputNameWindow))]
		object inputName { get; }
		[ExpectedType(typeof(IUIStartLevelWindow))]
		object startLevel { get; }
		[ExpectedType(typeof(IUINewspaperWindow))]
		object newspaper { get; }
		[ExpectedType(typeof(IUILevelGoalsWindow))]
		object levelGoals { get; }
		[ExpectedType(typeof(IUIEndLevelPopupWindow))]
		object endLevelPopup { get; }
		[ExpectedType(typeof(IUIInvestigationRewardWindow))]
		object investigationReward { get; }
		[ExpectedType(typeof(IUIExitLevelWindow))]
		object exitLevel { get; }
		[ExpectedType(typeof(IUIAddMovesWindow))]
		object addMoves { get; }
		[ExpectedType(typeof(IUIBoosterPurchaseWindow))]
		object booserPurchase { get; }
		[ExpectedType(typeof(IUIStarsPopupWindow))]
		object starsPopup { get; }
		[ExpectedType(typeof(IUIActionTimerCompleteWindow))]
		object actionTimerComplete { get; }
		[ExpectedType(typeof(IUIBugReportingWindow))]
		object bugReporting { get; }
		[ExpectedType(typeof(IUITutorialWindow))]
		object tutorial { get; }
		[ExpectedType(typeof(IUIRateAppWindow))]
		object rateApp { get; }
	}
}
