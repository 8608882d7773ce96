/*
 * Data form of a returning-notification key point, exposed to MoonSharp Lua scripts through
 * MoonSharpUserData. It holds a ushort dependency and a non-empty array of notification data, and
 * each entry in that array carries localization keys.
 */
using Zalrelor.Sherlock.Game.Model.Data;
using Zalrelor.Sherlock.Support.Attribute;
using JetBrains.Annotations;
using MoonSharp.Interpreter;

namespace Zalrelor.Sherlock.Game.Model.ReturningNotification
{
    [MoonSharpUserData]
    public class ReturningNotificationsKeyPointData : IData
    {
        public ushort dependency { get; set; }

        /// <summary>
        /// Возвращаемые уведомления, зависимые от данного момента.
        /// </summary>
        [NotNull, NotEmpty]
        public ReturningNotificationData[] notifications { get; set; }
    }
}
