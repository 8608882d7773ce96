/*
 * Forwards game events to Unity Analytics, using the standard AnalyticsEvent helpers where one
 * fits and Custom events named after CustomAnalyticsEvent values otherwise. Parameters are
 * gathered by chained Param calls into one shared dictionary, passed as the event data and cleared
 * in Dispatched once the send has returned, so each public method fills the buffer and sends
 * within one call. Dispatched turns the returned result into a log message, and a TooManyRequests
 * result switches the dispatcher off so later events are dropped. The useULog flag routes most of
 * those messages to Unity's Debug log instead of ULog.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Entitas;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Component.Manager.Time;
using Zalrelor.Sherlock.Game.Controller.Analytics.Event;
using Zalrelor.Sherlock.Game.Controller.Application;
using Zalrelor.Sherlock.Game.Controller.Application.Startup;
using Zalrelor.Sherlock.Game.Controller.Audio;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.Gameplay;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Finish;
using Zalrelor.Sherlock.Game.Controller.Popup;
using Zalrelor.Sherlock.Game.Controller.Purchase;
using Zalrelor.Sherlock.Game.Model;
using Zalrelor.Sherlock.Game.Model.Booster;
using Zalrelor.Sherlock.Game.Model.Gameplay;
using Zalrelor.Sherlock.Game.Model.Player.Item;
using Zalrelor.Sherlock.Game.Model.Purchase;
using Zalrelor.Sherlock.Game.Model.Social;
using Zalrelor.Sherlock.Game.View.UI.Window;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Core;
using Zalrelor.UnityCoreLib.Core.Exception;
using Zalrelor.UnityCoreLib.Core.Logger;
using UnityEngine;
using UnityEngine.Analytics;

namespace Zalrelor.Sherlock.Game.Controller.Analytics
{
    public class UnityAnalyticsEventDispatcher : Disposable,
        IAnalyticsEventDispatcher
    {
        /// <summary>
        /// Single buffer shared by all events; GetParams hands out this same instance rather than a
        /// copy.
        /// </summary>
        private Dictionary<string, object> _customDataBuffer = new Dictionary<string, object>();
        /// <summary>
        /// WarningOccur sends only while this is true, and BundlesLoaded only while the next field
        /// is.
        /// </summary>
        private bool _warningOccurEnabled;
        private bool _bundlesLoadedEnabled;

        /// <summary>
        /// Cleared when Unity answers TooManyRequests; the direct-dispatch methods and Dispatch
        /// test it before sending.
        /// </summary>
        private bool _enabled = true;

        #region IAnalyticsEventDispatcher

        public void WindowOpen(SherlockWindow window)
        {
            if (!_enabled)
                return;

            // Reported as a standard screen visit named by the window's ToString.
            Dispatched(AnalyticsEvent.ScreenVisit(window.ToString()));
        }

        /// <summary>
        /// This and the following Dispatch-based one-liners rely on Dispatch for the _enabled
        /// check.
        /// </summary>
        public void NotificationEnableAnswer(bool yes) =>
            Dispatch(
                CustomAnalyticsEvent.NotificationEnableAnswer,
                Param("yes", yes).GetParams());

        public void StartStagePass(ApplicationStartStage stage) => Dispatch(CustomAnalyticsEvent.StartStagePass,
            Param("stage", stage.ToString()).GetParams());

        public void TutorialStart(string tutorialId) => Dispatch(CustomAnalyticsEvent.TutorialStart,
            Param("tutorialId", tutorialId).GetParams());

        public void TutorialComplete(string tutorialId) => Dispatch(CustomAnalyticsEvent.TutorialComplete,
            Param("tutorialId", tutorialId).GetParams());

        public void VideoPlay(string name) => Dispatch(CustomAnalyticsEvent.VideoPlay,
            Param("name", name).GetParams());

        public void VideoViewed(string name) => Dispatch(CustomAnalyticsEvent.VideoViewed,
            Param("name", name).GetParams());

        /// <summary>
        /// The fatal flag goes out as 1 or 0, and failure messages for this event mostly go to
        /// Unity's Debug log instead of ULog.
        /// </summary>
        public void ErrorOccur(bool fatal) =>
            Dispatch(CustomAnalyticsEvent.ErrorOccur, Param("fatal", fatal ? 1 : 0).GetParams(), useULog: false);

        public void WarningOccur()
        {
            // Both the general switch and this event's own flag must be on.
            if (!_enabled || !_warningOccurEnabled)
                return;

            Dispatch(CustomAnalyticsEvent.WarningOccur, GetParams(), useULog: false);
        }

        public void LevelStart(int levelNum, IList<BoosterType> selectedBoosters)
        {
            if (!_enabled)
                return;

            // Each selected booster becomes a parameter named after it with the value true; two
            // boosters give two flags next to the level number.
            for (var i = 0; i < selectedBoosters.Count; i++)
                Param(selectedBoosters[i].ToString(), true);

            Dispatched(AnalyticsEvent.LevelStart(levelNum, GetParams()));
        }

        public void BundlesLoaded(string filePath, int attempts)
        {
            // Only its own flag is checked here; Dispatch adds the _enabled check.
            if (!_bundlesLoadedEnabled)
                return;

            Dispatch(CustomAnalyticsEvent.BundlesLoaded,
                Param("attempts", attempts).Param("filePath", filePath).GetParams());
        }

        public void LevelComplete(int levelNum, int moves)
        {
            if (!_enabled)
                return;

            // The move count is the only parameter added beside the level number.
            Param("moves", moves);
            Dispatched(AnalyticsEvent.LevelComplete(levelNum, GetParams()));
        }

        public void LevelFail(int levelNum, FinishGameReason reason, int moves)
        {
            if (!_enabled)
                return;

            Param("reason", reason.ToString());
            Param("moves", moves);

            // Interrupt and CloseApp count as quitting the level and every other reason as a
            // failure; reason and moves travel as parameters either way.
            if (reason == FinishGameReason.Interrupt || reason == FinishGameReason.CloseApp)
                Dispatched(AnalyticsEvent.LevelQuit(levelNum, GetParams()));
            else
                Dispatched(AnalyticsEvent.LevelFail(levelNum, GetParams()));
        }

        /// <summary>
        /// Cancelling is sent as a failure with reason NotPlayed and zero moves, which takes the
        /// LevelFail branch.
        /// </summary>
        public void LevelCancel(int levelNum) => LevelFail(levelNum, FinishGameReason.NotPlayed, 0);

        public void ShowChapterOrigin(ushort season, ushort chapter) =>
            Dispatch(CustomAnalyticsEvent.ShowChapterOrigin, Param("season", season).Param("chapter", chapter).GetParams());

        public void ShowChapterOriginPage(ushort season, ushort chapter, int pageIndex) => Dispatch(
            CustomAnalyticsEvent.ShowChapterOriginPage,
            Param("season", season).Param("chapter", chapter).Param("pageIndex", pageIndex)
                .GetParams());

        public void InvestigationStart(ushort season, ushort chapter) => Dispatch(
            CustomAnalyticsEvent.InvestigationStart,
            Param("season", season).Param("chapter", chapter).GetParams());

        public void InvestigationStartComplete(ushort season, ushort chapter) => Dispatch(
            CustomAnalyticsEvent.InvestigationStartComplete,
            Param("season", season).Param("chapter", chapter).GetParams());

        public void MissionActionComplete(ushort season, ushort chapter, ushort missionNum, ushort actionIndex) =>
            Dispatch(
                CustomAnalyticsEvent.MissionActionComplete,
                Param("season", season).Param("chapter", chapter).Param("missionNum", missionNum)
                    .Param("actionIndex", actionIndex).GetParams());

        public void MissionComplete(ushort season, ushort chapter, ushort missionNum) => Dispatch(
            CustomAnalyticsEvent.MissionComplete,
            Param("season", season).Param("chapter", chapter).Param("missionNum", missionNum).GetParams());

        public void InvestigationComplete(ushort season, ushort chapter) => Dispatch(
            CustomAnalyticsEvent.InvestigationComplete,
            Param("season", season).Param("chapter", chapter).GetParams());

        public void NextChapter(ushort season, ushort chapter) => Dispatch(CustomAnalyticsEvent.NextChapter,
            Param("season", season).Param("chapter", chapter).GetParams());

        public void PlayerItemAcquire(PlayerItemType type,
            ItemAcquireContext context, int count, int levelNum, ushort season, ushort chapter,
            string itemId, string transactionId = null)
        {
            // Validation comes before the _enabled check, so an empty itemId throws even while
            // analytics is off.
            if (string.IsNullOrEmpty(itemId))
                throw new ArgumentNullOrEmptyException(nameof(itemId), itemId);
            if (!_enabled)
                return;

            Param("season", season);
            Param("chapter", chapter);

            // Acquisition is always reported as soft, the level number as a string, and season and
            // chapter as extra parameters.
            Dispatched(AnalyticsEvent.ItemAcquired(
                AcquisitionType.Soft,
                context.ToString(),
                count,
                itemId,
                type.ToString(),
                levelNum.ToString(),
                transactionId,
                GetParams()));
        }

        public void PlayerItemSpend(PlayerItemType type,
            ItemSpendContext context, int count, int levelNum, ushort season, ushort chapter,
            string itemId, string transactionId = null)
        {
            if (string.IsNullOrEmpty(itemId))
                throw new ArgumentNullOrEmptyException(nameof(itemId), itemId);
            if (!_enabled)
                return;

            Param("season", season);
            Param("chapter", chapter);

            Dispatched(AnalyticsEvent.ItemSpent(
                AcquisitionType.Soft,
                context.ToString(),
                count,
                itemId,
                type.ToString(),
                levelNum.ToString(),
                transactionId,
                GetParams()));
        }

        public void StoreOpen(PurchaseItemType itemType, CurrencyType currencyType)
        {
            if (!_enabled)
                return;

            // Real-money currency maps to the premium store and every other currency to the soft
            // store, while the item type travels as a parameter.
            StoreType storeType = currencyType == CurrencyType.Real
                ? StoreType.Premium
                : StoreType.Soft;
            Param("itemType", itemType.ToString());

            Dispatched(
                AnalyticsEvent.StoreOpened(storeType, GetParams()));
        }

        /// <summary>
        /// Has no _enabled check of its own and relies on Dispatch; itemId is attached only when
        /// given.
        /// </summary>
        public void ProductPurchase(string uid, PurchaseItemType type, int price,
            CurrencyType currencyType, string currencyUid, int count, string itemId = null)
        {
            Param("uid", uid);
            Param("type", type.ToString());
            Param("price", price);
            Param("currencyType", currencyType.ToString());
            Param("currencyUid", currencyUid);
            Param("count", count);
            if (itemId != null)
                Param("itemId", itemId);

            Dispatch(CustomAnalyticsEvent.ProductPurchase, GetParams());
        }

        public void SocialLogin(SocialNetwork network)
        {
            if (!_enabled)
                return;

            AuthorizationNetwork analyticsNetwork = AuthorizationNetwork.None;
            // None sends nothing, Facebook maps directly, and any other network is sent as
            // AuthorizationNetwork.None.
            switch (network)
            {
                case SocialNetwork.None:
                    return;
                case SocialNetwork.Facebook:
                    analyticsNetwork = AuthorizationNetwork.Facebook;
                    break;
            }

            Dispatched(
                AnalyticsEvent.UserSignup(analyticsNetwork));
        }

        public void PushNotificationEnable()
        {
            if (!_enabled)
                return;

            Dispatched(AnalyticsEvent.PushNotificationEnable());
        }

        public void RateApp(int stars)
        {
            if (!_enabled)
                return;

            Dispatch(CustomAnalyticsEvent.RateApp, Param("stars", stars).GetParams());
        }

        public void RateAppExternal()
        {
            if (!_enabled)
                return;

            Dispatch(CustomAnalyticsEvent.RateAppExternal);
        }

        public void CrystalsUsed(int level, int count, int capacity)
        {
            if (!_enabled)
                return;
            
            // Sent as the PoolStatCrystal custom event with the level, the count and the capacity.
            Dispatch(CustomAnalyticsEvent.PoolStatCrystal, Param("level", level).Param("count", count).Param("capacity", capacity).GetParams());
        }

        #endregion

        protected override void DoManagedDispose()
        {
            // After disposal the instance must not be used, since Param and Dispatched dereference
            // the buffer.
            _customDataBuffer?.Clear();
            _customDataBuffer = null;
        }

        /// <summary>
        /// Wraps the data in a Custom event named by the enum value. The compiler fills caller with
        /// the calling member's name, and Dispatch passes it on explicitly so logs name the public
        /// method, not Dispatch.
        /// </summary>
        private void Dispatch(CustomAnalyticsEvent customEvent, IDictionary<string, object> eventData = null,
            [CallerMemberName] string caller = null, bool useULog = true)
        {
            if (!_enabled)
                return;

            Dispatched(AnalyticsEvent.Custom(customEvent.ToString(), eventData), caller, useULog);
        }

        private void Dispatched(AnalyticsResult res, [CallerMemberName] string caller = null, bool useULog = true)
        {
            // Clearing first is safe because the analytics call was already made while the
            // argument was evaluated; it empties the buffer for the next event.
            _customDataBuffer.Clear();

            // Maps the result to a log level: setup and size problems become errors, disabled or
            // unsupported analytics become warnings, Ok becomes a trace, and any other value is
            // ignored.
            switch (res)
            {
                case AnalyticsResult.NotInitialized:
                    Error($"Call {caller} with not initialized analytics", useULog);
                    break;
                case AnalyticsResult.AnalyticsDisabled:
                    Warn($"Call {caller} with disabled analytics", useULog);
                    break;
                case AnalyticsResult.TooManyItems:
                    Error($"Too many items for save analytics (call {caller})", useULog);
                    break;
                case AnalyticsResult.SizeLimitReached:
                    Error($"Size limit reached for analytics (call {caller})", useULog);
                    break;
                case AnalyticsResult.TooManyRequests:
                    // Disables every later event of this instance; this notice always goes through
                    // ULog whatever useULog says.
                    _enabled = false;
                    ULog.Error("Disable analytics because of " + res);
                    Warn($"Too many requests for save analytics (call {caller})", useULog);
                    break;
                case AnalyticsResult.InvalidData:
                    // Always logged through ULog, ignoring useULog.
                    Error($"Invalid data for call {caller}", true);
                    break;
                case AnalyticsResult.UnsupportedPlatform:
                    Warn($"This platform does not support analytics (call {caller})", useULog);
                    break;
                case AnalyticsResult.Ok:
                    Trace($"[Analytics] Event {caller} dispatched");
                    break;
            }
        }

        /// <summary>
        /// The Param overloads overwrite an existing key and return this for chaining, e.g.
        /// Param("season", 1).Param("chapter", 2) leaves both entries in the buffer.
        /// </summary>
        private UnityAnalyticsEventDispatcher Param(string name, string value)
        {
            _customDataBuffer[name] = value;
            return this;
        }

        /// <summary>
        /// Ushort arguments such as season bind to this overload by implicit widening and are
        /// stored as boxed ints.
        /// </summary>
        private UnityAnalyticsEventDispatcher Param(string name, int value)
        {
            _customDataBuffer[name] = value;
            return this;
        }

        private UnityAnalyticsEventDispatcher Param(string name, bool value)
        {
            _customDataBuffer[name] = value;
            return this;
        }

        private Dictionary<string, object> GetParams() => _customDataBuffer;

        /// <summary>
        /// Error and Warn choose between ULog and Unity's Debug log by useULog.
        /// </summary>
        private void Error(string message, bool useULog = true)
        {
            if (useULog)
                ULog.Error(message);
            else
                UnityEngine.Debug.LogError(message);
        }

        private void Warn(string message, bool useULog = true)
        {
            if (useULog)
                ULog.Warn(message);
            else
                UnityEngine.Debug.LogWarning(message);
        }

        private void Trace(string message)
        {
            // Messages are prefixed with the full type name of this class.
            LogUtil.Trace(LogSection.Analytics, typeof(UnityAnalyticsEventDispatcher) + " - " + message);
        }
    }
}
