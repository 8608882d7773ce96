/*
 * Data context that exposes a UI animation factory to whoever uses it.
 */
using Zalrelor.Sherlock.Game.Controller.View.UI.Animation;
using Zalrelor.Sherlock.Game.View.Component.Data;

namespace Zalrelor.Sherlock.Game.Controller.View.UI
{
	public interface IUIAnimationContext : IDataContext
	{
		IUIAnimationFactory animationFactory { get; }
	}
}
