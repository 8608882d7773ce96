using Zalrelor.UnityCoreLib.Core;

namespace Zalrelor.Sherlock.Game.Model.Diagnostic
{
	/// <summary>
	/// Модель диагностики.
	/// </summary>
	public interface IDiagnostic : IModel, IStringRepresentable
	{
	}
}
