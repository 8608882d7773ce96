using Zalrelor.Sherlock.Game.Model.Application;

namespace Zalrelor.Sherlock.Console
{
	/// <summary>
	/// Developer console.
	/// </summary>
	public interface IConsole
	{
		/// <summary>
		/// The application the console commands act on; null until it is set.
		/// </summary>
		IApplication app { get; }

		void Hide();
	}
}
