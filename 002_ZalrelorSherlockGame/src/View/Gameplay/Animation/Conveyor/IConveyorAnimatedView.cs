/*
 * Conveyor view contract. Setup receives three non-null, non-empty animation names for idle, move
 * and inverse move; Idle and Move follow, with Move taking an isInverse flag that defaults to
 * false.
 */
using Zalrelor.Sherlock.Game.Component.Gameplay.Elements;
using Zalrelor.Sherlock.Game.View.Animation;
using Zalrelor.Sherlock.Game.View.Animation.Spine;
using Zalrelor.Sherlock.Support.Attribute;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.View.Gameplay.Animation.Conveyor
{
  public interface IConveyorAnimatedView : IAnimatedGameElementView, IManualUpdateAnimation
  {
    void Setup([NotNull] [NotEmpty] string idleName, [NotNull] [NotEmpty] string moveName, [NotNull] [NotEmpty] string moveInverseName);

    void Idle();
    void Move(bool isInverse = false);
  }
}
