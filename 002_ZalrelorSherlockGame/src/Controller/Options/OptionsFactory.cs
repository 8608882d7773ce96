/*
 * Creates a new options model on each CreateOptions call; it holds nothing, so its dispose step is
 * empty.
 */
using Zalrelor.Sherlock.Game.Model.Booster;
using Zalrelor.Sherlock.Game.Model.Options;

namespace Zalrelor.Sherlock.Game.Controller.Options
{
	/// <summary>
	/// Фабрика игровых настроек.
	/// </summary>
	public class OptionsFactory : Factory, IOptionsFactory
	{
		//-----------------------------------------
		// Public
		//-----------------------------------------
		public IOptions CreateOptions()
		{
			return new Model.Options.Options();
		}
		
		protected override void DoManagedDispose()
		{
		}
	}
}
