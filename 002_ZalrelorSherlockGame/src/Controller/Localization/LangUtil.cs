/*
 * Maps booster types to their generated localized name and description entries and lists the
 * preloader hint entries. The results are ILocalizedString objects, so the actual text is looked
 * up only when ToString is called, against whatever locale is current at that moment.
 */
using Zalrelor.Sherlock;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.Model.Booster;
using Zalrelor.UnityCoreLib.Core;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Controller.Localization {
    public class LangUtil
    {
        /// <summary>
        /// Any BoosterType without its own case, including an integer cast that names no member,
        /// falls to boosterUnknown. GetBoosterDesc uses the same case list, so a new booster type
        /// needs a case in both methods.
        /// </summary>
        public static ILocalizedString GetBoosterName(BoosterType type)
        {
            switch (type)
            {
                case BoosterType.Bombs:
                    return Lang.boosterBombs;
                case BoosterType.Explosive:
                    return Lang.boosterExplosive;
                case BoosterType.Hammer:
                    return Lang.boosterHammer;
                case BoosterType.Moves:
                    return Lang.boosterMoves;
                case BoosterType.Rainbow:
                    return Lang.boosterRainbow;
                default:
                    return Lang.boosterUnknown;
            }
        }

        public static ILocalizedString GetBoosterDesc(BoosterType type)
        {
            switch (type)
            {
                case BoosterType.Bombs:
                    return Lang.boosterBombsDesc;
                case BoosterType.Explosive:
                    return Lang.boosterExplosiveDesc;
                case BoosterType.Hammer:
                    return Lang.boosterHammerDesc;
                case BoosterType.Moves:
                    return Lang.boosterMovesDesc;
                case BoosterType.Rainbow:
                    return Lang.boosterRainbowDesc;
                default:
                    return Lang.boosterUnknownDesc;
            }
        }

        /// <summary>
        /// Ten hint entries, at indexes 0 to 9; a caller picking a hint by index must stay below
        /// preloaderHints.Length.
        /// </summary>
        public static readonly ILocalizedString[] preloaderHints = new ILocalizedString[]
        {
            Lang.preloaderHint0,
            Lang.preloaderHint1,
            Lang.preloaderHint2,
            Lang.preloaderHint3,
            Lang.preloaderHint4,
            Lang.preloaderHint5,
            Lang.preloaderHint6,
            Lang.preloaderHint7,
            Lang.preloaderHint8,
            Lang.preloaderHint9,
        };
    }

    
}
