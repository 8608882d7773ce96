/*
 * Model that ties a non-empty group of returning notifications to a ushort dependency value. The
 * constructor stores the caller's array by reference, so later changes to that array show through
 * notifications. Disposal resets dependency to 0 and drops the array, after which notifications
 * returns null.
 */
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.Sherlock.Support.Extension;
using JetBrains.Annotations;
using Zalrelor.UnityCoreLib.Core.Exception;

namespace Zalrelor.Sherlock.Game.Model.ReturningNotification
{
    public class ReturningNotificationsKeyPoint : Model, IReturningNotificationsKeyPoint
    {
        #region Constructors

        public ReturningNotificationsKeyPoint(ushort dependency, [NotNull] ReturningNotification[] notifications)
        {
            // A zero-length array is rejected the same way as null and throws the same exception
            // type.
            if (notifications == null || notifications.Length == 0)
            {
                throw new ArgumentNullOrEmptyException(nameof(notifications), notifications);
            }

            _dependency = dependency;
            _notifications = notifications;
        }

        #endregion Constructors

        #region Properties

        private ushort _dependency;

        public ushort dependency => _dependency;

        private ReturningNotification[] _notifications;

        public ReturningNotification[] notifications => _notifications;

        #endregion Properties

        /// <summary>
        /// The array is formatted through GetStringRepresentation, so its items appear in the
        /// output.
        /// </summary>
        public override string ToString() => $"ReturningNotification{{dependency={dependency}, notifications={notifications.GetStringRepresentation()}}}";

        #region Dispose

        protected override void DoManagedDispose()
        {
            _dependency = 0;
            _notifications = null;
        }

        #endregion Dispose
    }
}
