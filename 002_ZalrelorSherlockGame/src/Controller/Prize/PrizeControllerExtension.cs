/*
 * Extension helpers that turn server prize data into prize models and that grant a list of prizes
 * one by one through IPrizeController.ConsumePrize.
 */
using Zalrelor.Sherlock.Game.Model.Prize;
using Zalrelor.Sherlock.Support.Attribute;
using JetBrains.Annotations;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zalrelor.Sherlock.Game.Controller.Prize
{
    public static class PrizeControllerExtension
    {
        /// <summary>
        /// Создание списка призов по данным со стороны сервера
        /// </summary>
        /// <param name="prizeController"></param>
        /// <param name="prizeDatas"></param>
        [CanBeNull]
        public static List<IPrize> CreatePrizeList([NotNull] this IPrizeController prizeController, [CanBeNull] PrizeData[] prizeDatas)
        {
            if (prizeController == null) throw new ArgumentNullException(nameof(prizeController));

            // A null array returns null without building anything.
            if (prizeDatas != null)
            {
                var list = new List<IPrize>();
                for (int i = 0, iMax = prizeDatas.Length; i < iMax; i++)
                {
                    var prizeData = prizeDatas[i];
                    // Null entries are skipped, and an empty result becomes null: [a, null, b]
                    // gives two prizes, while [null, null] or an empty array gives null.
                    if (prizeData != null)
                    {
                        list.Add(new Model.Prize.Prize(prizeData));
                    }
                }

                if (list.Count <= 0)
                    return null;
                else
                    return list;
            }
            return null;
        }

        public static void ConsumePrizes([NotNull] this IPrizeController prizeController, [NotNull] IReadOnlyList<IPrize> prizeList)
        {
            if (prizeController == null) throw new ArgumentNullException(nameof(prizeController));
            if (prizeList == null) throw new ArgumentNullException(nameof(prizeList));
            
            // Prizes are consumed in list order. A null element makes ConsumePrize throw, which
            // leaves the earlier prizes already granted and the later ones untouched.
            for (int i = 0, iMax = prizeList.Count; i < iMax; i++)
            {
                prizeController.ConsumePrize(prizeList[i]);
            }
        }
    }
}
