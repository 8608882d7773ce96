using System;

namespace Zalrelor.Sherlock.Game.Model.ReturningNotification
{
  /// <summary>
  /// Информация о ключевой точке уведомлений.
  /// </summary>
  public interface IReturningNotificationsKeyPoint
  {
    /// <summary>
    /// Номер уведомления, по которому происходит привязка текущего уведомления.
    /// </summary>
    UInt16 dependency { get; }

    /// <summary>
    /// Список уведомлений.
    /// </summary>
    ReturningNotification[] notifications { get; }
  }
}
