/*
 * Holds one text balloon of an origin comic page: the text shown and the rectangle it covers on
 * the page. Its parent is the origin page, which OriginComicsPage assigns when it receives the
 * balloon array.
 */
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Core;
using Zalrelor.UnityCoreLib.Core.Exception;
using JetBrains.Annotations;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Model.Comics
{
	public class ComicsBalloon : Model<IOriginComicsPage>, IComicsBalloon
	{
		private Rect _rect;
		private string _localizedText;

		/// <param name="localizedText">Текст выноски.</param>
		/// <param name="rect">Область выноски на странице.</param>
		/// <exception cref="ArgumentNullOrEmptyException"></exception>
		public ComicsBalloon([NotNull, NotEmpty] string localizedText, Rect rect)
		{
			// Null and empty text are both rejected, so localizedText stays non-empty until
			// disposal.
			if (string.IsNullOrEmpty(localizedText)) throw new ArgumentNullOrEmptyException(nameof(localizedText), localizedText);
			_localizedText = localizedText;
			_rect = rect;
		}

		/// <inheritdoc />
		public Rect rect => _rect;

		/// <inheritdoc />
		public string localizedText => _localizedText;
		
		/// <inheritdoc />
		public override string ToString()
		{
			return $"{nameof(ComicsBalloon)}{{{nameof(rect)}={rect}, {nameof(localizedText)}={localizedText}}}";
		}

		/// <inheritdoc />
		protected override void DoManagedDispose()
		{
			// After disposal rect reads as Rect.zero and localizedText as null.
			_rect = Rect.zero;
			_localizedText = null;
		}
	}
}
