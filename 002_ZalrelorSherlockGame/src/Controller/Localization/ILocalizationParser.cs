/*
 * Declares a parser that reads localization file text and passes each key and value pair to a
 * callback.
 */
using JetBrains.Annotations;
using System;

namespace Zalrelor.Sherlock.Game.Controller.Localization
{
    public interface ILocalizationParser
    {
        void Parse(
            [NotNull] string fileContent,
            [NotNull] Action<string, string> keyValueHandler,
            Action<string> originalStringHandler = null,
            bool allowEmpty = true);
    }
}
