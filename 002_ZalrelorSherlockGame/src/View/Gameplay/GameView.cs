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
  /// <summary>
  /// Kind of curve template looked up by IGameTemplateProvider.GetCurve.
  /// </summary>
  public enum CurveTemplateType
  {
    None = 0,
    Block = 1,
    Radial = 2
  }

  public static class GameplayViewSettings
  {
    /// <summary>
    /// Cell size in world units, used as the grid step on the board.
    /// </summary>
    public const float CELL_SIZE = 1.12f;
  }

  public interface IGameTemplateProvider
  {
    /// <summary>
    /// Fills the caller-supplied list rather than returning a new one; the list must not be null.
    /// </summary>
    void GetCurve(CurveTemplateType type, int index, [NotNull] System.Collections.Generic.List<Zalrelor.Sherlock.Game.Component.BezierCurves.IBezierCurve> list);
    [CanBeNull]
    Zalrelor.Sherlock.Game.Component.BezierCurves.IBezierCurve GetCasketCurve(float angleDegrees);

    IEasingComponent GetBonusMoveEasing();
    [CanBeNull]
    IEasingComponent GetCasketMoveEasing();
  }

  /// <summary>
  /// Root view of a puzzle level: board, background, animation layer and templates.
  /// </summary>
  public interface IGameView : IView
  {
    IFieldView fieldView { get; }

    ISceneImage sceneBackground { get; }
    Zalrelor.Sherlock.Game.Component.IGameObject uiAnimationContainer { get; }

    IGameTemplateProvider templateProvider { get; }
  }
}
