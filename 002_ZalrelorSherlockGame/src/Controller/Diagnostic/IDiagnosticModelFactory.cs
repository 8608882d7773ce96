/*
 * Builds diagnostic data for a given log level, with optional log section bits and an optional app
 * version.
 */
using JetBrains.Annotations;
using UnityEngine;
using Zalrelor.UnityCoreLib.Core.Logger;

namespace Zalrelor.Sherlock.Game.Controller.Diagnostic
{
	public interface IDiagnosticModelFactory : IFactory
    {
        [NotNull]
        Model.Diagnostic.DiagnosticData CreateData(LogLevel logLevel, uint logSections = 0, string appVersion = "");
    }
}
