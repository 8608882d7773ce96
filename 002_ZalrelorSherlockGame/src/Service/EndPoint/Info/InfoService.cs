/*
 * Submits info requests: loading the products of a given purchase item type, and loading the saved
 * game data. Each is a fresh task from the info task factory, queued on the base service's request
 * queue, and the typed response goes to the caller's handler.
 */
using System;
using Zalrelor.Sherlock.Game.Controller.Application;
using Zalrelor.Sherlock.Game.Model.Purchase;
using Zalrelor.Sherlock.Game.Model.Response;
using Zalrelor.Sherlock.Game.Model.Response.Info;
using Zalrelor.Sherlock.Game.Service.Core;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Core.Result;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Service.EndPoint.Info
{
    public class InfoService : Core.Service, IInfoService
    {
        [DisposeMode(DisposeModeType.Required)] private IInfoServiceTaskFactory _taskFactory;

        public InfoService(
            [NotNull] ICommonTaskFactory commonTaskFactory,
            [NotNull] IInfoServiceTaskFactory taskFactory)
            : base(commonTaskFactory)
        {
            if (taskFactory == null)
            {
                throw new ArgumentNullException(nameof(taskFactory));
            }

            _taskFactory = taskFactory;
        }

        public void LoadProducts(PurchaseItemType type, DidComplete<ListResponseData<ProductData>> onComplete)
        {
            // type and onComplete are passed through unchecked; a null handler leaves only the
            // base result hooks attached.
            EnqueueRequest(_taskFactory.CreateLoadProducts(type), onComplete);
        }

        public void LoadSavedGame(DidComplete<LoadSavedGameResponseData> onComplete)
        {
            EnqueueRequest(_taskFactory.CreateLoadSavedGameData(), onComplete);
        }

        protected override void DoManagedDispose()
        {
        }
    }
}
