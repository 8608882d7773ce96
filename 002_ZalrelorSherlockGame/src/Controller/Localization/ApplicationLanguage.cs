/*
 * Holds two const Language values: the base, Ru, and the default, En.
 */
using UnityEngine;
using Zalrelor.Sherlock.Support.Extension;

namespace Zalrelor.Sherlock.Game.Controller.Localization
{
    public static class ApplicationLanguage
    {
        public const Language BASE_LANGUAGE = Language.Ru;

        public const Language DEFAULT = Language.En;
    }
}
