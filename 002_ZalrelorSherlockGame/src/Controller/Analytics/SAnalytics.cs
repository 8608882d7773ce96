/*
 * Gives global, static access to one analytics event dispatcher through six narrower interfaces:
 * application, economy, engagement, onboarding, progression and debug events. Every accessor
 * returns the same registered object. Each accessor throws InvalidOperationException until
 * SetEventDispatcher has stored a dispatcher, and again after ResetEventDispatcher clears it.
 */
using System;
using Zalrelor.Sherlock.Game.Controller.Analytics.Event;
using Zalrelor.UnityCoreLib.Core.Logger;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Analytics
{
    public static class SAnalytics
    {
        private static IAnalyticsEventDispatcher _dispatcher;

        [NotNull]
        public static IAnalyticsApplicationEventDispatcher app => dispatcher;

        [NotNull]
        public static IAnalyticsEconomyEventDispatcher economy => dispatcher;

        [NotNull]
        public static IAnalyticsEngagementEventDispatcher engagement => dispatcher;
        
        [NotNull]
        public static IAnalyticsOnboardingEventDispatcher onboarding => dispatcher;

        [NotNull]
        public static IAnalyticsProgressionEventDispatcher progression => dispatcher;

        [NotNull]
        public static IAnalyticsDebugEventDispatcher debug => dispatcher;

        [NotNull]
        private static IAnalyticsEventDispatcher dispatcher
        {
            get
            {
                if (_dispatcher == null)
                {
                    throw new InvalidOperationException("Dispatcher is not set");
                }

                return _dispatcher;
            }
        }

        /// <summary>
        /// A second registration is logged as an error but still replaces the stored dispatcher, so
        /// the latest caller wins.
        /// </summary>
        public static void SetEventDispatcher(IAnalyticsEventDispatcher value)
        {
            if (value == null)
            {
                throw new ArgumentNullException(nameof(dispatcher));
            }

            if (_dispatcher != null)
            {
                ULog.Error($"{nameof(SAnalytics)}.{nameof(_dispatcher)} already set");
            }

            _dispatcher = value;
        }

        /// <summary>
        /// After this, every accessor throws until a new dispatcher is set.
        /// </summary>
        public static void ResetEventDispatcher()
        {
            _dispatcher = null;
        }
    }
}
