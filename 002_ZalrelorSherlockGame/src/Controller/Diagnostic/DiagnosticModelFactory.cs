/*
 * Builds DiagnosticData models from a log level, a log sections value and an app version, which
 * default to 0 and an empty string; the factory holds nothing to release on dispose.
 */
using Zalrelor.UnityCoreLib.Core.Logger;

namespace Zalrelor.Sherlock.Game.Controller.Diagnostic
{
    public class DiagnosticModelFactory : Factory, IDiagnosticModelFactory
    {
        public Model.Diagnostic.DiagnosticData CreateData(LogLevel logLevel, uint logSections = 0, string appVersion = "")
        {
            return new Model.Diagnostic.DiagnosticData
            {
                logLevel = logLevel,
                logSections = logSections,
                appVersion = appVersion
            };
        }

        protected override void DoManagedDispose()
        {
        }
    }
}
