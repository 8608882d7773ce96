/*
 * Analytics task factory with no resources of its own to dispose.
 */
namespace Zalrelor.Sherlock.Game.Controller.Analytics
{
    public class AnalyticsTaskFactory : Factory, IAnalyticsTaskFactory
    {
        protected override void DoManagedDispose()
        {
        }
    }
}
