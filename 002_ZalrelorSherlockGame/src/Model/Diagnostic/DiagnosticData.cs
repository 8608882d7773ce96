using Zalrelor.Sherlock.Game.Model.Data;
using Zalrelor.UnityCoreLib.Core.Logger;

namespace Zalrelor.Sherlock.Game.Model.Diagnostic
{
	/// <summary>
	/// Diagnostic data: the log level, the mask of log sections and the application version.
	/// </summary>
	public class DiagnosticData : IData
	{
		public LogLevel logLevel { get; set; }

		/// <summary>
		/// 0 selects no section.
		/// </summary>
		public uint logSections { get; set; }

		public string appVersion { get; set; }

		/// <inheritdoc />
		public override string ToString()
			=> $"{nameof(DiagnosticData)}{{logLevel={logLevel}, logSections={logSections}, appVersion={appVersion ?? "null"}}}";
	}
}
