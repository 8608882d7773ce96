/*
 * Contract for advancing an animation by an elapsed time given in seconds.
 */
namespace Zalrelor.Sherlock.Game.View.Animation.Spine
{
    public interface IManualUpdateAnimation
    {
        void ScheduleUpdate(float deltaTimeSeconds);
    }
}
