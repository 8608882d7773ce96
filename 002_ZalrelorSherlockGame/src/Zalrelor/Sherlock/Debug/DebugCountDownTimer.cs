/*
 * Builds a countdown timer for testing, registers it with a UnityTimeManager found in the scene or
 * newly created, and hands it to the UICountDownTimer on the same object for display. CreateNew
 * runs on Awake. If no LocalizationManager exists, it first installs one with Russian week, day,
 * hour, minute and second unit strings so the display has text to format with. Pause, Resume, Add
 * and Remove act on the single current timer. CreateNew unregisters and disposes the previous
 * timer before replacing it.
 */
using System.Diagnostics.CodeAnalysis;
using Zalrelor.Sherlock.Game.Component.Manager.Time;
using Zalrelor.Sherlock.Game.Controller.Localization;
using Zalrelor.Sherlock.Game.Model.Timer;
using Zalrelor.Sherlock.Game.View.UI.Timer;
using UnityEngine;

namespace Zalrelor.Sherlock.Debug
{
    [ExcludeFromCodeCoverage]
    public class DebugCountDownTimer : MonoBehaviour
    {
        public int countDownSeconds = 120;
        CountDownTimer _countDownTimer;

        public void Pause()
        {
            // Guards against calls made before a timer exists and against pausing a timer that is
            // already paused.
            if (_countDownTimer != null && !_countDownTimer.isPaused)
            {
                _countDownTimer.Pause();
            }
        }

        public void Resume()
        {
            if (_countDownTimer != null && _countDownTimer.isPaused)
            {
                _countDownTimer.Resume();
            }
        }

        public void Remove()
        {
            // Remove and Add look up the manager on each call instead of caching the one CreateNew
            // used. With no manager in the scene they do nothing.
            var tm = FindObjectOfType<UnityTimeManager>();
            if (tm != null)
            {
                tm.RemoveTimer(_countDownTimer);
            }
        }

        public void Add()
        {
            var tm = FindObjectOfType<UnityTimeManager>();
            if (tm != null)
            {
                tm.AddTimer(_countDownTimer);
            }
        }

        public void CreateNew()
        {
            var tm = FindObjectOfType<UnityTimeManager>();
            if (tm == null)
            {
                tm = new GameObject("DebugTimeManager").AddComponent<UnityTimeManager>();
            }

            if (LocalizationManager.instance == null)
            {
                var locale = new Locale(Language.Ru);
                var strings = new LocalizedStrings(locale, "");
                // Week and day each get three forms under plain, _2 and _5 keys, while hours,
                // minutes and seconds get one short form each.
                strings.AddString("week", "неделя");
                strings.AddString("week_2", "недели");
                strings.AddString("week_5", "недель");
                strings.AddString("day", "день");
                strings.AddString("day_2", "дня");
                strings.AddString("day_5", "дней");
                strings.AddString("hh", "ч");
                strings.AddString("mm", "м");
                strings.AddString("ss", "с");

                var localizationManager = new LocalizationManager() {currentLocale = locale};
                localizationManager.AddStrings(strings);
                LocalizationManager.SetLocalizationManager(localizationManager);
            }

            // The old timer is unregistered first and then disposed, so only the new timer stays
            // registered with the manager.
            if (_countDownTimer != null)
            {
                tm.RemoveTimer(_countDownTimer);
                _countDownTimer.Dispose();
            }

            // Clamps the duration to at least 10 seconds: countDownSeconds 5 becomes 10, and 120
            // stays 120.
            var timer = new CountDownTimer(tm, Mathf.Max(10, countDownSeconds), "DebugCountDownTimer");
            // Requires a UICountDownTimer component on this GameObject.
            GetComponent<UICountDownTimer>().source = timer;
            tm.AddTimer(timer);
            _countDownTimer = timer;
        }

        void Awake()
        {
            CreateNew();
        }

        /// <summary>
        /// Unity calls Reset in the editor when the component is added or reset, which attaches the
        /// UICountDownTimer that CreateNew needs.
        /// </summary>
        void Reset()
        {
            gameObject.AddComponent<UICountDownTimer>();
        }
    }
}
