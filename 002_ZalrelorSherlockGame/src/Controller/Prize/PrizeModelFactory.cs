/*
 * Creates prize models for the prize module. Each call returns a new Prize built from the given
 * count and type, an optional item id that defaults to 0, and an optional icon resource that
 * defaults to null.
 */
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Model.Prize;
using Zalrelor.Sherlock.Game.Model.Resources;

namespace Zalrelor.Sherlock.Game.Controller.Prize
{
    /// <summary>
    /// Factory of models for prize module.
    /// </summary>
    public class PrizeModelFactory : Factory, IPrizeModelFactory
    {
        public IPrize CreatePrize(uint count, PrizeType type, int itemId = 0, IResource<ISprite> iconRes = null)
        {
            return new Zalrelor.Sherlock.Game.Model.Prize.Prize(count, type, itemId, iconRes);
        }

        protected override void DoManagedDispose()
        {
        }
    }
}
