/*
 * Declares a factory that creates a prize from a count and type, with an optional item id (default
 * 0) and icon resource.
 */
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Model.Prize;
using Zalrelor.Sherlock.Game.Model.Resources;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Prize
{
    public interface IPrizeModelFactory : IFactory
    {
        [NotNull]
        IPrize CreatePrize(uint count, PrizeType type, int itemId = 0, IResource<ISprite> iconRes = null);
    }
}
