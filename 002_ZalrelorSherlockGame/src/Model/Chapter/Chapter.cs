/*
 * Holds one chapter of a season: its season and number, localized title, characters, locations,
 * key-points comics, and an optional newspaper and notifications. The constructor requires a
 * non-zero season, a non-empty title, non-empty character and location arrays and a comics object,
 * while the chapter number may be zero and the newspaper and notifications may be null. The cover
 * resource is a separate settable property. Disposal resets the fields, giving the arrays empty
 * replacements rather than null.
 */
using System;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Model.Character;
using Zalrelor.Sherlock.Game.Model.Comics;
using Zalrelor.Sherlock.Game.Model.Location;
using Zalrelor.Sherlock.Game.Model.Newspaper;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.Sherlock.Game.Model.ReturningNotification;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Core.Exception;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Model.Chapter
{
    public class Chapter : Model, IChapter
    {
        /// <summary>
        /// The constructor rejects zero, so a chapter that has not been disposed has season 1 or
        /// higher.
        /// </summary>
        private ushort _season;
        /// <summary>
        /// Not validated: number 0 is accepted.
        /// </summary>
        private ushort _num;
        private string _localizedTitle;

        [DisposeMode(DisposeModeType.Empty)]
        private ICharacter[] _characters;

        [DisposeMode(DisposeModeType.Empty)]
        private ILocation[] _locations;

        private INewspaper _newspaper;
        private IComics _keyPointsComics;
        /// <summary>
        /// Null when no notifications were passed; the getter returns it unchanged.
        /// </summary>
        private ReturningNotificationsKeyPoint[]? _notifications;

        public Chapter(
            ushort season,
            ushort num,
            [NotNull] string localizedTitle,
            [NotNull] ICharacter[] characters,
            [NotNull] ILocation[] locations,
            [NotNull] IComics keyPointsComics,
            INewspaper? newspaper = null,
            ReturningNotificationsKeyPoint[]? notifications = null)
        {
            // A ushort cannot be negative, so checking for zero alone covers the whole rejected
            // range.
            if (season == 0)
            {
                throw new ArgumentOutOfRangeException(
                    nameof(season),
                    season,
                    "season must not be equal or less then zero.");
            }

            if (string.IsNullOrEmpty(localizedTitle))
            {
                throw new ArgumentNullOrEmptyException(nameof(localizedTitle), localizedTitle);
            }

            // The arrays are stored by reference, not copied, so later changes the caller makes to
            // them show through the characters and locations properties.
            if (characters == null || characters.Length == 0)
            {
                throw new ArgumentNullOrEmptyException(nameof(characters), characters);
            }

            if (locations == null || locations.Length == 0)
            {
                throw new ArgumentNullOrEmptyException(nameof(locations), locations);
            }

            _season = season;
            _num = num;
            _localizedTitle = localizedTitle;
            _characters = characters;
            _locations = locations;
            // newspaper may be null here even though its getter is declared non-nullable.
            _newspaper = newspaper;
            // keyPointsComics is checked last, after the other fields have been assigned; a null
            // still makes the constructor throw.
            _keyPointsComics = keyPointsComics ?? throw new ArgumentNullException(nameof(keyPointsComics));
            _notifications = notifications;
        }


        /// <inhertitdoc></inhertitdoc>
        public ushort season => _season;

        /// <inhertitdoc></inhertitdoc>
        public ushort num => _num;

        /// <inhertitdoc></inhertitdoc>
        public string localizedTitle => _localizedTitle;

        /// <inhertitdoc></inhertitdoc>
        public ICharacter[] characters => _characters;

        /// <inhertitdoc></inhertitdoc>
        public ILocation[] locations => _locations;

        /// <inhertitdoc></inhertitdoc>
        public IResource<ISprite>? coverRes { get; set; }

        /// <inhertitdoc></inhertitdoc>
        public INewspaper newspaper => _newspaper;

        /// <inhertitdoc></inhertitdoc>
        public IComics keyPointsComics => _keyPointsComics;

        /// <inhertitdoc></inhertitdoc>
        public ReturningNotificationsKeyPoint[]? notifications => _notifications;

        /// <inhertitdoc></inhertitdoc>
        public override string ToString()
        {
            return 
                $"Chapter{{season={season}, num={num}, localizedTitle={localizedTitle ?? "null"}, characters={EnumerableToString(characters)}, locations={EnumerableToString(locations)}, notifications={EnumerableToString(notifications)}, newspaper={(newspaper?.ToString() ?? "null")}}}";
        }

        protected override void DoManagedDispose()
        {
            _localizedTitle = null!;
            _num = 0;
            _season = 0;
            // Empty arrays instead of null mean code reading characters or locations after
            // disposal sees zero items rather than a null.
            _characters = Array.Empty<ICharacter>();
            _locations = Array.Empty<ILocation>();
            _keyPointsComics = null!;
            
            _newspaper = null!;

            _notifications = null!;
        }
    }
}
