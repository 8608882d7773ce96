using Zalrelor.Sherlock.Game.Controller.Investigation;
using Zalrelor.Sherlock.Game.Model.Data;
using Zalrelor.Sherlock.Support.Extension;
using MoonSharp.Interpreter;

namespace Zalrelor.Sherlock.Game.Model.Investigation
{
	/// <summary>
	/// Данные о расследовании.
	/// </summary>
	[MoonSharpUserData]
	public class MissionData : IData
	{
		/// <summary>
		/// Номер.
		/// </summary>
		public ushort num { get; set; }

		/// <summary>
		/// Идентификатор строки локализации с названием.
		/// </summary>
		public string localizedTitleKey { get; set; }

		/// <summary>
		/// Зависимости (из каких расследований необходимо получить улики для начала текущего).
		/// </summary>
		public ushort[] dependencies { get; set; }

		/// <inheritdoc cref="IMission.actions" />
		public MissionActionData[] actions { get; set; }

		/// <inheritdoc cref="IMission.actionCost" />
		public ushort actionCost { get; set; }

		/// <inheritdoc />
		public override string ToString() =>
			$"InvestigationData{{num={num}, localizedTitleKey={localizedTitleKey}"
                + $", dependencies={dependencies.GetStringRepresentation()}"
                + $", actions={actions.GetStringRepresentation()}, actionCost={actionCost}}}";
	}
}
