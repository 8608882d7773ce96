/*
 * Identifies where a diagnostic report was sent from.
 */
namespace Zalrelor.Sherlock.Game.Controller.Diagnostic
{
	public enum DiagnosticSendSpace
	{
		None = 0,
		GameSettingsPanel = 1
	}
}
