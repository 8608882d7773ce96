/*
 * Wraps the regular InfoService, passing both task factories through, and changes only booster
 * product loading. Before the caller's callback runs, each loaded booster's availability level is
 * set to 0, so boosters are offered from any level. Saved-game loading and disposal are forwarded
 * unchanged.
 */
using Zalrelor.Sherlock.Game.Controller.Application;
using Zalrelor.Sherlock.Game.Model.Booster;
using Zalrelor.Sherlock.Game.Model.Purchase;
using Zalrelor.Sherlock.Game.Model.Response;
using Zalrelor.Sherlock.Game.Model.Response.Info;
using Zalrelor.Sherlock.Game.Service.EndPoint.Info;
using Zalrelor.UnityCoreLib.Core;
using Zalrelor.UnityCoreLib.Core.Error;
using Zalrelor.UnityCoreLib.Core.Result;
using JetBrains.Annotations;
using UnityEngine;

namespace Zalrelor.Sherlock.Editor.Match3.Service
{
    public class Match3InfoService : IInfoService
    {
        private InfoService _infoService;

        public Match3InfoService(
            [NotNull] ICommonTaskFactory commonTaskFactory,
            [NotNull] IInfoServiceTaskFactory taskFactory)
        {
            _infoService = new InfoService(commonTaskFactory, taskFactory);
        }

        public void LoadProducts(PurchaseItemType type, DidComplete<ListResponseData<ProductData>> onComplete)
        {
            // The caller's callback is wrapped so that the result can be edited in place before
            // the caller sees it. Other product types pass through untouched.
            _infoService.LoadProducts(type, result =>
            {
                // бустеры в редакторе доступны с любого уровня
                if (type == PurchaseItemType.Booster)
                {
                    // Each entry is cast to ProductData<BoosterData>, so a booster list must hold
                    // only that type. An entry of any other type would throw InvalidCastException.
                    foreach (var product in result.data.list)
                    {
                        ((ProductData<BoosterData>)product).data.availabilityLevel = 0;
                    }
                }

                // The same result object is passed on, now carrying the zeroed levels.
                onComplete?.Invoke(result);
            });
        }

        public void LoadSavedGame(DidComplete<LoadSavedGameResponseData> onComplete)
        {
            _infoService.LoadSavedGame(onComplete);
        }

        public void Dispose()
        {
            // The null-conditional call plus the reset to null make a second Dispose call do
            // nothing.
            _infoService?.Dispose();
            _infoService = null;
        }
    }
}
