/*
 * A string-representable model for a notification on returning, carrying a localized title and a
 * localized description as strings.
 */
using Zalrelor.UnityCoreLib.Core;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Model.ReturningNotification
{
  /// <summary>
  /// Данные уведомления при возвращении.
  /// </summary>
  public interface IReturningNotification : IModel, IStringRepresentable
  {
    string localizedTitle { get; }

    string localizedDesc { get; }
  }
}
