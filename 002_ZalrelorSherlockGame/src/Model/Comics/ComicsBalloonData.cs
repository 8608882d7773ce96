/*
 * Serializable balloon description with an area and a text key; ToString prints null when the key
 * is missing.
 */
using System;
using Zalrelor.Sherlock.Game.Model.Data;

namespace Zalrelor.Sherlock.Game.Model.Comics
{
	[Serializable]
	public class ComicsBalloonData : IData
	{
		public RectData rect;
		public string localizedTextKey;
		
		/// <inheritdoc />
		public override string ToString()
		{
			return $"{nameof(ComicsBalloonData)}{{{nameof(rect)}={rect}, {nameof(localizedTextKey)}={localizedTextKey ?? "null"}}}";
		}
	}
}
