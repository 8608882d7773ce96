/*
 * Answers the info service's product-list and saved-game requests with placeholder tasks that fail
 * when run, and the error names the calling method. The requested purchase item type is ignored.
 */
using Zalrelor.Sherlock.Game.Model.Purchase;
using Zalrelor.Sherlock.Game.Model.Response;
using Zalrelor.Sherlock.Game.Model.Response.Info;
using Zalrelor.Sherlock.Game.Service.EndPoint.Info;
using Zalrelor.UnityCoreLib.Task;

namespace Zalrelor.Sherlock.Game.Service.F2P.Impl.F2P
{
	public class F2PInfoServiceTaskFactory : F2PServiceFactory, IInfoServiceTaskFactory
	{
		public ITask<ListResponseData<ProductData>> CreateLoadProducts(PurchaseItemType type)
		{
			return TmpNotImplemented<ListResponseData<ProductData>>();
		}

		public ITask<LoadSavedGameResponseData> CreateLoadSavedGameData()
		{
			return TmpNotImplemented<LoadSavedGameResponseData>();
		}
		
		protected override void DoManagedDispose()
		{
		}
	}
}
