/*
 * Character view contract over persistent iso and animated views: move and rotation speeds, a
 * talking flag, and paired start and end calls for moving and talking. Animation arguments default
 * to null and the speed multiplier to 1.
 */
using Zalrelor.Sherlock.Game.Model.Animation;
using Zalrelor.Sherlock.Game.View.Animation;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.Character
{
  public interface IIsoCharacterView : IPersistentIsoView, IAnimatedView
  {
    float speedMove { get; set; }
    float speedRotation { get; set; }

    bool isTalking { get; }

    void MoveStart(IEntityAnimation walkAnimation = null, float speedMultiply = 1);
    void MoveEnd();
    void TalkStart(IEntityAnimation talkAnimation = null);
    void TalkEnd();
    void AnimationStart(IEntityAnimation entityAnimation = null);
    void AnimationReset();
  }
}
