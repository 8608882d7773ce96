/*
 * Serializable data for an origin comic: season, chapter and the data of its pages.
 */
using System;
using Zalrelor.Sherlock.Game.Model.Data;
using Zalrelor.Sherlock.Support.Extension;

namespace Zalrelor.Sherlock.Game.Model.Comics
{
	[Serializable]
	public class OriginComicsData : IData
	{
		public ushort season;
		public ushort chapter;
		/// <summary>
		/// New instances start with an empty pages array, so ToString and loops work before
		/// anything is assigned.
		/// </summary>
		public OriginComicsPageData[] pages = new OriginComicsPageData[0];

		/// <inheritdoc />
		public override string ToString()
		{
			return $"{nameof(OriginComicsData)}{{{nameof(season)}={season}, {nameof(chapter)}={chapter}, {nameof(pages)}={pages.GetStringRepresentation()}}}";
		}
	}
}
