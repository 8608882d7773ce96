/*
 * Builds chapter and comics models, either from ready model objects or from loaded data records.
 * The data overload of CreateChapter resolves the character, location and newspaper factories and
 * the localization manager from the main container of _di. It converts each data array index by
 * index, turns text keys into localized strings and then hands everything to the validating
 * CreateChapter overload. CreateOriginComics builds origin pages out of balloons whose localized
 * text has the player's mouseName substituted in. Any method that resolves services needs _di, so
 * it must run before DoManagedDispose sets _di to null.
 */
using System;
using Zalrelor.Sherlock.Game.Component.DepencyInjection;
using Zalrelor.Sherlock.Game.Controller.Character;
using Zalrelor.Sherlock.Game.Controller.Location;
using Zalrelor.Sherlock.Game.Model.Chapter;
using Zalrelor.Sherlock.Game.Model.Character;
using Zalrelor.Sherlock.Game.Model.Comics;
using Zalrelor.Sherlock.Game.Model.Location;
using Zalrelor.Sherlock.Game.Model.Newspaper;
using Zalrelor.Sherlock.Game.Util;
using Zalrelor.Sherlock.Game.Model.Player;
using Zalrelor.UnityCoreLib.Core.Exception;
using Zalrelor.Sherlock.Game.Controller.Localization;
using Zalrelor.Sherlock.Game.Model.ReturningNotification;
using ReturningNotification = Zalrelor.Sherlock.Game.Model.ReturningNotification.ReturningNotification;
using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.Controller.Chapter.Newspaper;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Controller.Chapter
{
    public class ChapterFactory : Factory, IChapterFactory
    {
        /// <summary>
        /// Container used to resolve the factories and the localization manager each time a chapter
        /// or origin page is built from data.
        /// </summary>
        private IDependencyInjection _di;

        public ChapterFactory([NotNull] IDependencyInjection di)
        {
            if (di == null)
            {
                throw new ArgumentNullException(nameof(di));
            }

            this._di = di;
        }

        [NotNull]
        public IChapter CreateChapter(ushort season, ushort num, string localizedTitle, [NotNull] ICharacter[] characters, [NotNull] ILocation[] locations, [NotNull] IComics keyPointComics, INewspaper newspaper = null, ReturningNotificationsKeyPoint[] notifications = null)
        {
            // season is a ushort, so 0 is the only value this rejects; num is not range-checked
            // and may be 0.
            if (season == 0)
            {
                throw new ArgumentOutOfRangeException(nameof(season), season, "season must not be equal or less zhen zero.");
            }

            if (string.IsNullOrEmpty(localizedTitle))
            {
                throw new ArgumentNullOrEmptyException(nameof(localizedTitle), localizedTitle);
            }

            // Characters and locations must each hold at least one entry, while newspaper and
            // notifications are optional and passed on as given.
            if (characters == null || characters.Length == 0)
            {
                throw new ArgumentNullOrEmptyException(nameof(characters), characters);
            }

            if (locations == null || locations.Length == 0)
            {
                throw new ArgumentNullOrEmptyException(nameof(locations), locations);
            }

            return new Model.Chapter.Chapter(season, num, localizedTitle, characters, locations, keyPointComics, newspaper, notifications);
        }

        [NotNull]
        public IChapter CreateChapter([NotNull] ChapterData data)
        {
            if (data == null)
            {
                throw new ArgumentNullException(nameof(data));
            }
            
            // These checks only reject null arrays, so empty characters or locations arrays get
            // past them and are rejected by the other CreateChapter overload at the end.
            if (data.locations == null)
            {
                throw new ArgumentException("Locations can't be null.", nameof(data));
            }

            if (data.characters == null)
            {
                throw new ArgumentException("Characters can't be null.", nameof(data));
            }
            
            if (data.keyPointsComics == null)
            {
                throw new ArgumentException("Key points can't be null.", nameof(data));
            }
            
            // Services are resolved from the main container on every call rather than cached in
            // fields.
            IDependencyContrainer main = _di.main;

            var characterFac = main.Resolve<ICharacterFactory>();
            var charCount = data.characters.Length;
            var chars = new ICharacter[charCount];
            
            // Output order matches the data order one to one, so chars[i] is built from
            // data.characters[i].
            for (var i = 0; i < charCount; i++)
            {
                chars[i] = characterFac.CreateCharacter(data.characters[i]);
            }
            
            var locationFac = main.Resolve<ILocationFactory>();
            var locCount = data.locations.Length;
            var locs = new ILocation[locCount];
            
            for (var i = 0; i < locCount; i++)
            {
                locs[i] = locationFac.CreateLocation(data.locations[i]);
            }

            var newspaperFac = main.Resolve<INewspaperFactory>();
            // A chapter with no newspaper data gets a null newspaper, which EndChapterTask later
            // uses to decide whether a newspaper window is shown.
            INewspaper newspaper = data.newspaper != null ? newspaperFac.CreateNewspaper(data.newspaper) : null;

            var keyPointComicsPagesCount = data.keyPointsComics.pages.Length;
            var keyPointComicsPages = new IComicsPage[keyPointComicsPagesCount];
            var localizationManager = main.Resolve<ILocalizationManager>();
            
            // Each key point page keeps its number and dependencies and only has its description
            // localized, so three data pages give three KeyPointComicsPage objects in the same
            // order.
            for (var i = 0; i < keyPointComicsPagesCount; i++)
            {
                keyPointComicsPages[i] = this.CreateComicsPage(localizationManager, data.keyPointsComics.pages[i]);
            }

            // The key point comics takes the chapter's own season and num.
            IComics keyPointComics = this.CreateComics(data.season, data.num, keyPointComicsPages);
			
            var dataNotifications = data.notifications;
            // Stays null when the data has no notifications, and the chapter then receives null.
            ReturningNotificationsKeyPoint[] notifications = null;

            if (dataNotifications != null)
            {
                var n = dataNotifications.Length;
                notifications = new ReturningNotificationsKeyPoint[n];

                for (var i = 0; i < n; ++i)
                {
                    var sorurce = dataNotifications[i];
                    
                    // A null outer entry leaves a null slot, so notifications[i] always
                    // corresponds to dataNotifications[i].
                    if (sorurce != null)
                    {
                        var notSrcs = sorurce.notifications;
                        var notSrcsCount = notSrcs.Length;
                        var notSinglesData = new ReturningNotification[notSrcsCount];
                        
                        for (var subI = 0; subI < notSrcsCount; ++subI)
                        {
                            var notSrc = notSrcs[subI];
                            if (notSrc != null)
                            {
                                // Title and description are resolved through localization now, so
                                // the model holds final text, not keys.
                                // Null inner entries leave null slots, keeping indexes aligned
                                // with the source data.
                                notSinglesData[subI] = new ReturningNotification(localizationManager.GetString(notSrc.localizedTitleKey), localizationManager.GetString(notSrc.localizedDescKey));
                            }
                        }

                        // The dependency value is copied across as it stands; only the
                        // notification texts were changed above.
                        notifications[i] = new ReturningNotificationsKeyPoint(sorurce.dependency, notSinglesData);
                    }
                }
            }
            
            // The title key is localized here, and if that yields a null or empty string the other
            // overload throws ArgumentNullOrEmptyException.
            return this.CreateChapter(data.season, data.num, localizationManager.GetString(data.localizedTitleKey), chars, locs, keyPointComics, newspaper, notifications);
        }

        [NotNull]
        public IComicsBalloon CreateComicsBalloon(string localizedText, [NotNull] Rect rect)
        {
            return new ComicsBalloon(localizedText, rect);
        }

        [NotNull]
        public IOriginComicsPage CreateOriginComicsPage([NotNull] IComicsBalloon[] balloons)
        {
            return new OriginComicsPage(balloons);
        }

        [NotNull]
        public IComics CreateOriginComics(ushort season, ushort chapter, [NotNull] IComicsPage[] pages)
        {
            // Public entry to the private CreateComics, so origin comics and key point comics are
            // the same Comics model type.
            return this.CreateComics(season, chapter, pages);
        }
        
        [NotNull]
        public IComics CreateOriginComics([NotNull] IPlayer player, [NotNull] OriginComicsData data)
        {
            if (data == null)
            {
                throw new ArgumentNullException(nameof(data));
            }

            if (data.pages == null)
            {
                throw new ArgumentException("Balloons can't be null.", nameof(data));
            }

            var pageCount = data.pages.Length;
            var pages = new IComicsPage[pageCount];

            // Each page resolves its own localization manager and passes player on, so every
            // balloon gets the same mouseName.
            for (var i = 0; i < pageCount; i++)
            {
                pages[i] = this.CreateComicsPage(player, data.pages[i]);
            }

            return this.CreateOriginComics(data.season, data.chapter, pages);
        }

        protected override void DoManagedDispose()
        {
            this._di = null;
        }

        [NotNull]
        private IComics CreateComics(ushort season, ushort chapter, [NotNull] IComicsPage[] pages)
        {
            return new Model.Comics.Comics(season, chapter, pages);
        }

        private IComicsBalloon CreateComicsBalloon([NotNull] IPlayer player, [NotNull] ILocalizationManager localizationManager, [NotNull] ComicsBalloonData data)
        {
            if (data == null)
            {
                throw new ArgumentNullException(nameof(data));
            }

            if (localizationManager == null)
            {
                throw new ArgumentNullException(nameof(localizationManager));
            }
            
            if (player == null)
            {
                throw new ArgumentNullException(nameof(player));
            }

            // The localized text and the player's mouseName go through StringUtil.ReplaceMouseName
            // before the balloon is created.
            var text = StringUtil.ReplaceMouseName(localizationManager.GetString(data.localizedTextKey), player.mouseName);
            // The stored rect data is converted to a Unity Rect for the public
            // CreateComicsBalloon.
            return this.CreateComicsBalloon(text, data.rect.ToRect());
        }

        private IComicsPage CreateComicsPage([NotNull] ILocalizationManager localizationManager, [NotNull] KeyPointComicsPageData data)
        {
            if (data == null)
            {
                throw new ArgumentNullException(nameof(data));
            }
            
            if (localizationManager == null)
            {
                throw new ArgumentNullException(nameof(localizationManager));
            }

            return new KeyPointComicsPage(data.num, localizationManager.GetString(data.localizedDescKey), data.dependencies);
        }
        
        private IComicsPage CreateComicsPage([NotNull] IPlayer player, [NotNull] OriginComicsPageData data)
        {
            if (data == null)
            {
                throw new ArgumentNullException(nameof(data));
            }

            if (data.balloons == null)
            {
                throw new ArgumentException("Balloons can't be null.", nameof(data));
            }

            var balloonCount = data.balloons.Length;
            var balloons = new IComicsBalloon[balloonCount];
            // Resolved once per page and shared by all of that page's balloons.
            ILocalizationManager localizationManager = this._di.main.Resolve<ILocalizationManager>();
            
            for (var i = 0; i < balloonCount; i++)
            {
                balloons[i] = this.CreateComicsBalloon(player, localizationManager, data.balloons[i]);
            }

            return this.CreateOriginComicsPage(balloons);
        }
    }
}
