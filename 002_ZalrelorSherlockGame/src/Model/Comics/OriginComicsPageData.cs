using System;
using Zalrelor.UnityCoreLib.Core;
using Zalrelor.Sherlock.Game.Model.Data;

namespace Zalrelor.Sherlock.Game.Model.Comics
{
	/// <summary>
	/// Serialized settings for one page, one entry per balloon.
	/// </summary>
	[Serializable]
	public partial class OriginComicsPageData : IData
	{
		/// <summary>
		/// Области для тексовых выносок.
		/// </summary>
		public OriginComicsPageBalloonSettings[] balloonSettings = new OriginComicsPageBalloonSettings[0];
	}

	[Serializable]
	public class OriginComicsPageBalloonSettings
	{
		/// <summary>
		/// Область, занимаемая на странице изображения.
		/// </summary>
		public RectData rect;

		/// <summary>
		/// Ключ выноски.
		/// </summary>
		public string balloonKey;

		public override string ToString()
		{
			return $"{nameof(OriginComicsPageBalloonSettings)}{{{nameof(rect)}={rect}, " +
			       $"{nameof(balloonKey)}={balloonKey ?? CoreResources.ARGUMENT_NULL_SHORT}}}";
		}
	}
}
