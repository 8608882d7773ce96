using Zalrelor.Sherlock.Game.Model.Data;
using Zalrelor.Sherlock.Support.Extension;
using MoonSharp.Interpreter;

namespace Zalrelor.Sherlock.Game.Model.Investigation
{
	/// <summary>
	/// Investigation data, read from the chapter script.
	/// </summary>
	[MoonSharpUserData]
	public class InvestigationData : IData
	{
		/// <summary>
		/// The missions, in the order of their numbers.
		/// </summary>
		public MissionData[] missions { get; set; }

		/// <inheritdoc cref="IInvestigation.maxMissionsAtOnce" />
		public byte maxMissionsAtOnce { get; set; }

		/// <inheritdoc />
		public override string ToString() =>
			$"InvestigationData{{missions={missions.GetStringRepresentation()}, maxMissionsAtOnce={maxMissionsAtOnce}}}";
	}
}
