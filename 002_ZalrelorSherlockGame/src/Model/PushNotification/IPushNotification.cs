using System;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Model.Data;
using Zalrelor.UnityCoreLib.Core;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Model.PushNotification
{
    /// <summary>
    /// Оповещение.
    /// </summary>
    public interface IPushNotification : IModel, IStringRepresentable
    {
        /// <summary>
        /// Идентификатор типа.
        /// </summary>
        int id { get; }

        /// <summary>
        /// Заголовок оповещения.
        /// </summary>
        string title { get; }
        
        /// <summary>
        /// Тело текста оповещения.
        /// </summary>
        string text { get; }
        
        /// <summary>
        /// Время показа.
        /// </summary>
        DateTime timeShow { get; }
        
        /// <summary>
        /// Data - параметры запроса оповещения.
        /// </summary>
        Dictionary<string, string> userData { get; }
    }
}
