/*
 * Gameplay animation that accepts a sound effect with its parameters and bone follower settings.
 * SetBoneFollowers takes a params array and returns a non-null animation, so calls can chain.
 */
using Zalrelor.Sherlock.Game.Controller.Audio;
using Zalrelor.Sherlock.Game.Model.Gameplay;
using Zalrelor.Sherlock.Game.View.Animation;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.View.Gameplay.Animation
{
  public interface IGameplayCustomizableAnimation : IGameplayAnimatedViewAnimation
  {
    void SetSound(SoundEffect soundEffect, SoundEffectParams soundEffectParams);

    [NotNull]
    IGameplayCustomizableAnimation SetBoneFollowers(params BoneFollowerParams[] boneFollowerParams);
  }
}
