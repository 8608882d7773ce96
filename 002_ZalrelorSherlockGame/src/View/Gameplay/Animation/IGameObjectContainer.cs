/*
 * Gives access to one game object, and GetGameObject may return null.
 */
using Zalrelor.Sherlock.Game.Component;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.View.Gameplay.Animation
{
  public interface IGameObjectContainer
  {
    [CanBeNull]
    IGameObject GetGameObject();
  }
}
