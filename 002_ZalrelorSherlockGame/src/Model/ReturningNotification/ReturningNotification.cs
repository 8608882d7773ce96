/*
 * Model of a returning notification that holds an already localized title and description. The
 * constructor rejects null or empty text for either one, so a constructed instance always has
 * both. Nothing can set the text after construction. Disposal nulls both strings, and after that
 * both properties return null.
 */
using JetBrains.Annotations;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Core.Exception;

namespace Zalrelor.Sherlock.Game.Model.ReturningNotification
{
    public class ReturningNotification : Model, IReturningNotification
    {
        #region Constructors

        public ReturningNotification([NotNull, NotEmpty]string localizedTitle, [NotNull, NotEmpty]string localizedDesc)
        {
            // The checks run in parameter order, so when both arguments are invalid the exception
            // names the title.
            if (string.IsNullOrEmpty(localizedTitle))
            {
                throw new ArgumentNullOrEmptyException(nameof(localizedTitle), localizedTitle);
            }

            if (string.IsNullOrEmpty(localizedDesc))
            {
                throw new ArgumentNullOrEmptyException(nameof(localizedDesc), localizedDesc);
            }

            _localizedTitle = localizedTitle;
            _localizedDesc = localizedDesc;
        }

        #endregion Constructors

        #region Properties

        private string _localizedTitle;
        /// <summary>
        /// Локализованный заголовок уведомления.
        /// </summary>
        public string localizedTitle => _localizedTitle;

        private string _localizedDesc;
        /// <summary>
        /// Локализованное описание уведомления.
        /// </summary>
        public string localizedDesc => _localizedDesc;

        #endregion Properties

        /// <summary>
        /// The type name comes from GetType, so a subclass prints its own name.
        /// </summary>
        public override string ToString() => $"{GetType().Name}{{localizedTitle={localizedTitle}, localizedDesc={localizedDesc}}}";

        #region Dispose

        protected override void DoManagedDispose()
        {
            _localizedTitle = null;
            _localizedDesc = null;
        }

        #endregion Dispose
    }
}
