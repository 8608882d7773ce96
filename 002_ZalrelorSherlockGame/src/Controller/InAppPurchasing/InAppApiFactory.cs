/*
 * Creates a new, separate InAppApi on each CreateInAppApi call and holds no state of its own.
 */
namespace Zalrelor.Sherlock.Game.Controller.InAppPurchasing
{
	public class InAppApiFactory : Factory, IInAppApiFactory
	{
		public IInAppApi CreateInAppApi()
		{
			return new InAppApi();
		}

		protected override void DoManagedDispose()
		{
			// Nothing.
		}
	}
}
