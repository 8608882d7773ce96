/*
 * Checks that LocalizationController sets the LocalizationManager's current locale from the device
 * language the application manager double reports. Russian gives the Russian locale, and an
 * unsupported language falls back to English.
 */
using Sherlock.Tests.Gameplay;
using Xunit;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Controller.Application;
using Zalrelor.Sherlock.Game.Controller.Localization;
using Zalrelor.Sherlock.Game.Controller.Resource;
using UnityEngine;

namespace Sherlock.Tests.Controller
{
    public class LocalizationTests
    {
        /// <summary>
        /// A new manager and controller are built on each call, so the two cases share no locale
        /// state.
        /// </summary>
        private static ILocale SetupOnDevice(SystemLanguage deviceLanguage)
        {
            var manager = new LocalizationManager();
            var controller = new LocalizationController();
            controller.Setup(Stand<IResourceController>.New(), Stand<ICommonTaskFactory>.New(),
                Stand<ILocalizationTaskFactory>.New(), manager,
                Stand<IApplicationManager>.New(("get_systemLanguage", deviceLanguage)));

            return manager.currentLocale;
        }

        [Fact]
        public void LocaleFollowsTheDeviceLanguageAndFallsBackToEnglish()
        {
            var russian = SetupOnDevice(SystemLanguage.Russian);
            Assert.Equal(Language.Ru, russian.language);
            Assert.Equal("ru-RU", russian.locale);

            // Unknown is not among the supported languages, so the English fallback is what gets
            // checked.
            var unsupported = SetupOnDevice(SystemLanguage.Unknown);
            Assert.Equal(Language.En, unsupported.language);
            Assert.Equal("en-US", unsupported.locale);
        }
    }
}
