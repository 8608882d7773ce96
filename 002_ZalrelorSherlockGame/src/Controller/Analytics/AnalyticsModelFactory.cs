/*
 * Analytics model factory; it holds no resources, so disposal does nothing.
 */
namespace Zalrelor.Sherlock.Game.Controller.Analytics
{
    public class AnalyticsModelFactory : Factory, IAnalyticsModelFactory
    {
        protected override void DoManagedDispose()
        {
        }
    }
}
