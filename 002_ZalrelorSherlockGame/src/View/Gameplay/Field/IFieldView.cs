/*
 * Field view contract combining a 2D box collider and display behaviour. It exposes the layer
 * containers, background, selection view, pointer down and drag handlers, bounds, size and
 * position, and converts between field positions and view points.
 */
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Component.Physics;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.View.Gameplay.Field
{
  public interface IFieldView : IBoxCollider2D, IDisplayBehaviour
  {
    float elementFallVerticalOffset { get; set; }

    IGameObject elementPool { get; }
    IGameObject animationContainer { get; }
    IGameObject structureContainer { get; }
    IGameObject substrateContainer { get; }
    IGameObject mainLayerContainer { get; }
    IGameObject coverContainer { get; }
    IFieldBackground background { get; }
    IView selectionView { get; }

    IElementDownHandler downHandler { get; set; }
    IElementDragHandler dragHandler { get; set; }

    UnityEngine.Rect bounds { get; }
    UnityEngine.Vector2 size { get; set; }
    UnityEngine.Vector3 position { get; set; }

    UnityEngine.Vector3 InverseTransformPoint(UnityEngine.Vector3 position);
    /// <summary>
    /// By signature the two calls map in opposite directions: a field Position to a Vector3 point,
    /// and a Vector3 point back to a Position.
    /// </summary>
    UnityEngine.Vector3 FieldPointToView(Position position);
    Position ViewPointToField(UnityEngine.Vector3 position);

    void Hide();
    void Show();

    /// <summary>
    /// Both calls take the same non-null state manager and form a begin and end pair.
    /// </summary>
    void StartHandleApplicationState([NotNull] IApplicationStateManager stateManager);
    void FinishHandleApplicationState([NotNull] IApplicationStateManager stateManager);
  }
}
