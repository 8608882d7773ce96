/*
 * Animation contract whose Setup takes the lightning game object, a Unity ParticleSystem and the
 * accumulative bonus lightning behaviour, all marked not null.
 */
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Controller.Gameplay;
using Zalrelor.Sherlock.Game.View.Animation;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.View.Gameplay.Animation.AccumulativeBonus
{
  public interface ILightningFadeAnimation : IAnimation
  {
    void Setup(
      [NotNull] IGameObject lightning,
      [NotNull]UnityEngine.ParticleSystem particleSystem,
      [NotNull] IAccumulativeBonusLightning behaviour);
  }
}
