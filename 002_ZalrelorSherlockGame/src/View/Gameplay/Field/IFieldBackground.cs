using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component;
using Zalrelor.Sherlock.Game.View.Component.Data;
using JetBrains.Annotations;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.Gameplay.Field
{
  /// <summary>
  /// Board background laid out from the board's cell range, with gaps.
  /// </summary>
  public interface IFieldBackground : IDisposableEntityBehaviour, IDisplayBehaviour
  {
    /// <summary>
    /// The spaces list must not be null.
    /// </summary>
    void SetData(Position startCell, Position endCell, [NotNull]IList<Position> spaces);

    /// <summary>
    /// Получить подсвеченную область.
    /// <para>Возвращаемые координаты являются координатами сущности фона, без учёта смещения рендереров родительской сущности.</para>
    /// </summary>
    /// <returns>Подсвеченная область.</returns>
    Rect GetHighlightRect();
  }
}
