namespace Zalrelor.Sherlock.Game.Controller.Diagnostic
{
	/// <summary>
	/// Kind of diagnostic report sent.
	/// </summary>
	public enum DiagnosticReportType
	{
		/// <summary>
		/// Zero value means no report type.
		/// </summary>
		None = 0,
		/// <summary>
		/// Произошла ошибка, необработанная и необрабатываемая (кэш).
		/// </summary>
        ErrorOccur = 1,
		
		/// <summary>
		/// Репорт от пользователя.
		/// </summary>
		UserReport = 2
	}
}
