/*
 * Holds one comic for a season and chapter as an ordered array of pages, and makes itself the
 * parent of each page when it is built. The pages array is stored by reference, not copied. On
 * disposal the array is swapped for an empty one, so pages never reads as null.
 */
using System;
using Zalrelor.Sherlock.Game.Model.Data;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.Sherlock.Support.Extension;
using Zalrelor.UnityCoreLib.Core;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Model.Comics
{
	public class Comics: Model, IComics
	{
		private ushort _season;
		private ushort _chapter;
		[DisposeMode(DisposeModeType.Empty)]
		private IComicsPage[] _pages;

		public Comics(ushort season, ushort chapter, [NotNull] IComicsPage[] pages)
		{
			if (pages == null) throw new ArgumentNullException(nameof(pages));
			// Parent links are set before the array is stored, so each page can reach this comic
			// through its parent as soon as construction ends.
			for (int i = 0, count = pages.Length; i < count; i++) pages[i].parent = this;
			_pages = pages;
			_season = season;
			_chapter = chapter;
		}

		/// <inheritdoc />
		public ushort season => _season;

		/// <inheritdoc />
		public ushort chapter => _chapter;

		/// <inheritdoc />
		public IComicsPage[] pages => _pages;

		/// <inheritdoc />
		public override string ToString()
		{
			return $"{nameof(Comics)}{{{nameof(season)}={season}, {nameof(chapter)}={chapter}, " +
			       $"{nameof(pages)}={pages.GetStringRepresentation()}}}";
		}

		/// <inheritdoc />
		protected override void DoManagedDispose()
		{
			_pages = Array.Empty<IComicsPage>();
		}
	}
}
