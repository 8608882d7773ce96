/*
 * Disposable entity behaviour whose only added member returns a game object reference.
 */
using Zalrelor.Sherlock.Game.Component;

namespace Zalrelor.Sherlock.Game.View.Gameplay.Field
{
  /// <summary>
  /// Контейнер элементов поля.
  /// </summary>
  public interface IFieldElementsContainer : IDisposableEntityBehaviour
  {
    IGameObject gameObjectRef { get; }
  }
}
