using Zalrelor.Sherlock.Game.Model.Data;
using Zalrelor.Sherlock.Support.Attribute;
using JetBrains.Annotations;
using MoonSharp.Interpreter;

namespace Zalrelor.Sherlock.Game.Model.ReturningNotification
{
    /// <summary>
    /// Exposed to MoonSharp scripts. It holds localization keys, not the texts themselves.
    /// </summary>
    [MoonSharpUserData]
    public class ReturningNotificationData : IData
    {
        /// <summary>
        /// Ключ локализации заголовка уведомления.
        /// </summary>
        [NotNull, NotEmpty]
        public string localizedTitleKey { get; set; }

        /// <summary>
        /// Ключ локализации сообщения уведомления.
        /// </summary>
        [NotNull, NotEmpty]
        public string localizedDescKey { get; set; }
    }
}
