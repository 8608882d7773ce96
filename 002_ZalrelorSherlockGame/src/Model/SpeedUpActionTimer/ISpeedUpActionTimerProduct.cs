using Zalrelor.Sherlock.Game.Model.Investigation;
using Zalrelor.Sherlock.Game.Model.Purchase;

namespace Zalrelor.Sherlock.Game.Model.SpeedUpActionTimer
{
    /// <summary>
    /// A product that speeds up an action timer; its target is the mission action whose timer it ends.
    /// </summary>
    public interface ISpeedUpActionTimerProduct : IProductWithTarget<IMissionAction>
    {
    }
}
