/*
 * Declares how chapter models and their comics are built.
 */
using Zalrelor.Sherlock.Game.Model.Chapter;
using Zalrelor.Sherlock.Game.Model.Character;
using Zalrelor.Sherlock.Game.Model.Comics;
using Zalrelor.Sherlock.Game.Model.Location;
using Zalrelor.Sherlock.Game.Model.Newspaper;
using Zalrelor.Sherlock.Game.Model.Player;
using Zalrelor.Sherlock.Game.Model.ReturningNotification;
using Zalrelor.Sherlock.Support.Attribute;
using JetBrains.Annotations;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Controller.Chapter
{
	/// <summary>
	/// A chapter comes either from explicit fields or from ChapterData. In the explicit form,
	/// characters and locations must be non-null and non-empty, and newspaper and notifications
	/// default to null. Comics are built bottom-up: text and a Rect make a balloon, balloons make
	/// an origin page, and pages make the comics.
	/// </summary>
	public interface IChapterFactory : IFactory
    {
        /// <summary>
        /// Создает главу.
        /// </summary>
		[NotNull]
		IChapter CreateChapter(ushort season, ushort num, [NotNull, NotEmpty] string localizedTitle, [NotNull, NotEmpty] ICharacter[] characters, [NotNull, NotEmpty] ILocation[] locations, [NotNull] IComics keyPointComics, INewspaper newspaper = null, ReturningNotificationsKeyPoint[] notifications = null);

		/// <summary>
		/// Создает главу из данных.
		/// </summary>
		[NotNull]
		IChapter CreateChapter([NotNull] ChapterData data);

		/// <summary>
		/// Создает реплику комикса.
		/// </summary>
		[NotNull]
		IComicsBalloon CreateComicsBalloon([NotNull, NotEmpty] string localizedText, Rect rect);

		/// <summary>
		/// Создает страницу комикса по пролагу главы.
		/// </summary>
		[NotNull]
		IOriginComicsPage CreateOriginComicsPage([NotNull] IComicsBalloon[] balloons);

		/// <summary>
		/// Создает комикс по пролагу главы.
		/// </summary>
		[NotNull]
		IComics CreateOriginComics(ushort season, ushort chapter, [NotNull] IComicsPage[] pages);

		/// <summary>
		/// Builds the origin comics from the player and OriginComicsData, rather than from an
		/// explicit season, chapter number and page array as the overload above does.
		/// </summary>
		[NotNull]
		IComics CreateOriginComics([NotNull] IPlayer player, [NotNull] OriginComicsData data);
	}
}
