/*
 * Builds newspaper models in two ways: from text that is already localized, where each of the four
 * strings must be non-empty, or from a data record whose title, article and author keys are turned
 * into text by the localization manager. Both paths construct the same model class. The dependency
 * container is kept only for that lookup and is cleared on managed dispose, so the data overload
 * cannot be used once the factory is disposed.
 */
using System;
using Zalrelor.Sherlock.Game.Component.DepencyInjection;
using Zalrelor.Sherlock.Game.Controller.Localization;
using Zalrelor.Sherlock.Game.Model.Newspaper;
using Zalrelor.UnityCoreLib.Core.Exception;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Chapter.Newspaper
{
    public class NewspaperFactory : Factory, INewspaperFactory
    {
        private IDependencyInjection _di;

        public NewspaperFactory([NotNull] IDependencyInjection di)
        {
            if (di == null) throw new ArgumentNullException(nameof(di));
            this._di = di;
        }

        public INewspaper CreateNewspaper(string uid,
            string localizedTitle,
            string localizedArticle,
            string localizedAuthorName)
        {
            // Arguments are checked in order: uid, title, article, then author. The first null or
            // empty one is the one reported in the exception.
            if (string.IsNullOrEmpty(uid)) throw new ArgumentNullOrEmptyException(nameof(uid), uid);

            if (string.IsNullOrEmpty(localizedTitle))
                throw new ArgumentNullOrEmptyException(nameof(localizedTitle), localizedTitle);
            if (string.IsNullOrEmpty(localizedArticle))
                throw new ArgumentNullOrEmptyException(nameof(localizedArticle), localizedArticle);
            if (string.IsNullOrEmpty(localizedAuthorName))
                throw new ArgumentNullOrEmptyException(nameof(localizedAuthorName), localizedAuthorName);

            return new global::Zalrelor.Sherlock.Game.Model.Newspaper.Newspaper(uid,
                localizedTitle,
                localizedArticle,
                localizedAuthorName);
        }

        /// <summary>
        /// Only the record itself is null-checked here. The uid and the strings returned by the
        /// lookups go to the model without the empty checks of the other overload.
        /// </summary>
        public INewspaper CreateNewspaper(NewspaperData data)
        {
            if (data == null) throw new ArgumentNullException(nameof(data));

            // The manager is resolved from the main container on every call rather than cached, so
            // each call uses whichever manager the container holds at that moment.
            var locManager = this._di.main.Resolve<ILocalizationManager>();
            return new global::Zalrelor.Sherlock.Game.Model.Newspaper.Newspaper(data.uid,
                locManager.GetString(data.localizedTitleKey),
                locManager.GetString(data.localizedArticleKey),
                locManager.GetString(data.localizedAuthorKey));
        }

        protected override void DoManagedDispose()
        {
            this._di = null;
        }
    }
}
