/*
 * Creates a non-null entity animation model from a uid and a variant, either of which may be null,
 * optionally flagged constant.
 */
using Zalrelor.Sherlock.Game.Model;
using Zalrelor.Sherlock.Game.Model.Animation;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Animation
{
	public interface IAnimationModelFactory : IFactory
	{
		[NotNull]
		IEntityAnimation CreateAnimation([CanBeNull] string uid, [CanBeNull] string variant, bool isConst = false);
	}
}
