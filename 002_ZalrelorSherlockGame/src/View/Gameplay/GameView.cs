/*
 * Defines the gameplay screen view and its helpers: a curve template kind, the cell size constant,
 * a template provider for Bezier curves and easings, and the view interface. GameView exposes its
 * serialized scene references through that interface and wraps the raw UI animation container on
 * demand. On managed dispose it disposes the field view and clears all five fields.
 */
using Zalrelor.Sherlock.Game.Component.Gameplay;
using Zalrelor.Sherlock.Game.View.Animation;
using Zalrelor.Sherlock.Game.View.Component.Data;
using Zalrelor.Sherlock.Game.View.Gameplay.Animation.Combo.Line;
using Zalrelor.Sherlock.Game.View.Gameplay.Field;
using Zalrelor.Sherlock.Game.View.Gameplay.Image;
using Zalrelor.Sherlock.Game.View.UI;
using Zalrelor.UnityCoreLib.Core;
using JetBrains.Annotations;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.Gameplay
{
  public enum CurveTemplateType
  {
    None = 0,
    Block = 1,
    Radial = 2
  }

  public static class GameplayViewSettings
  {
    public const float CELL_SIZE = 1.12f;
  }

  public interface IGameTemplateProvider
  {
    /// <summary>
    /// Fills the caller-supplied, non-null list instead of returning a new one, so the caller keeps
    /// ownership of the list.
    /// </summary>
    void GetCurve(CurveTemplateType type, int index, [NotNull] System.Collections.Generic.List<Zalrelor.Sherlock.Game.Component.BezierCurves.IBezierCurve> list);
    [CanBeNull]
    Zalrelor.Sherlock.Game.Component.BezierCurves.IBezierCurve GetCasketCurve(float angleDegrees);

    IEasingComponent GetBonusMoveEasing();
    [CanBeNull]
    IEasingComponent GetCasketMoveEasing();
  }

  public interface IGameView : IView
  {
    IFieldView fieldView { get; }

    ISceneImage sceneBackground { get; }
    Zalrelor.Sherlock.Game.Component.IGameObject uiAnimationContainer { get; }

    IGameTemplateProvider templateProvider { get; }
  }

  /// <summary>
  /// Game screen on the scene: the field, the background, the container of ui animations and the
  /// curve templates.
  /// </summary>
  public class GameView : View, IGameView
  {
    [SerializeField]
    private FieldViewField _fieldView;

    [SerializeField]
    private SceneImage _sceneBackground;

    [SerializeField]
    private GameObject _uiAnimationContainer;

    [SerializeField]
    private GameTemplateProvider _templateProvider;

    /// <summary>
    /// Cache for the wrapper built by uiAnimationContainer.
    /// </summary>
    private Zalrelor.Sherlock.Game.Component.IGameObject _uiAnimationContainerObject;

    /// <summary>
    /// Null while the serialized field is unset or after dispose; otherwise the wrapped value.
    /// </summary>
    public IFieldView fieldView => _fieldView?.value;

    public ISceneImage sceneBackground => _sceneBackground;

    /// <summary>
    /// Wrapped once, on first read; null while no container is set.
    /// </summary>
    public Zalrelor.Sherlock.Game.Component.IGameObject uiAnimationContainer =>
      _uiAnimationContainerObject ??
      (_uiAnimationContainer != null
        ? _uiAnimationContainerObject = new Zalrelor.Sherlock.Game.Component.UnityGameObject(_uiAnimationContainer)
        : null);

    public IGameTemplateProvider templateProvider => _templateProvider;

    public override string ToString() => "GameView{name=" + name + "}";

    /// <summary>
    /// Base disposal runs first, then the field view is disposed. Clearing the cache as well as the
    /// raw object makes uiAnimationContainer return null afterwards instead of a stale wrapper.
    /// </summary>
    protected override void DoManagedDispose()
    {
      base.DoManagedDispose();

      _fieldView?.Dispose();
      _fieldView = null;
      _sceneBackground = null;
      _uiAnimationContainer = null;
      _uiAnimationContainerObject = null;
      _templateProvider = null;
    }
  }
}
