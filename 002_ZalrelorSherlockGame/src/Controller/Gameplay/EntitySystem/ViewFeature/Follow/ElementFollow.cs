using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.View;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.Follow
{
  /// <summary>
  /// Keeps this object's world position on its master element's position; rotation and scale are
  /// not copied.
  /// </summary>
  public class ElementFollow : EntityBehaviour, IElementFollow
  {
    string IBehaviour.name
    {
      get => base.name;
      set => base.name = value;
    }

    private IGameObject _masterElement;

    public IGameObject masterElement
    {
      get => _masterElement;
      // Assigning a new non-null master snaps the position immediately. Reassigning the same
      // reference does nothing, and null stops the following.
      set
      {
        if (!ReferenceEquals(_masterElement, value))
        {
          _masterElement = value;
          if (value != null)
          {
            UpdateTransform(value);
          }
        }
      }
    }

    /// <summary>
    /// Runs after ordinary Update calls. A destroyed master is skipped rather than read.
    /// </summary>
    private void LateUpdate()
    {
      var masterElement = _masterElement;
      if (masterElement != null && !masterElement.IsGameObjectDestroyed())
      {
        UpdateTransform(masterElement);
      }
    }

    private void UpdateTransform(IGameObject element)
    {
      transform.position = element.position;
    }
  }
}
