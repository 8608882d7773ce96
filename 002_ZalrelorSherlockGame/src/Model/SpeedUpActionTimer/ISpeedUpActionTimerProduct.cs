using Zalrelor.Sherlock.Game.Model.Investigation;
using Zalrelor.Sherlock.Game.Model.Purchase;

namespace Zalrelor.Sherlock.Game.Model.SpeedUpActionTimer
{
    /// <summary>
    /// Товар ускорения таймера действия; its target is the mission action whose timer it ends.
    /// </summary>
    public interface ISpeedUpActionTimerProduct : IProductWithTarget<IMissionAction>
    {
    }
}
