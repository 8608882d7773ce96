/*
 * A model with no state of its own; ToString prints only the type name and disposal has nothing to
 * release.
 */
using Zalrelor.UnityCoreLib.Core;

namespace Zalrelor.Sherlock.Game.Model.Diagnostic
{
	/// <inheritdoc />
	public class Diagnostic : Model, IDiagnostic
	{
		/// <inheritdoc />
		public override string ToString()
		{
			return $"{nameof(Diagnostic)}{{}}";
		}

		/// <inheritdoc />
		protected override void DoManagedDispose()
		{
		}
	}
}
