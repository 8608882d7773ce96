using Zalrelor.Sherlock.Game.Model.Data;

namespace Zalrelor.Sherlock.Game.Model.Community
{
	/// <summary>
	/// Данные инфо о сообществе.
	/// </summary>
	public class CommunityData : IData
	{
		/// <summary>
		/// <see cref="CommunityInfo.id"/>
		/// </summary>
		public int communityId { get; set; }

		/// <summary>
		/// <see cref="ICommunity.localizedTitle"/>.
		/// </summary>
		public string localizedTitle { get; set; }

		/// <summary>
		/// <see cref="ICommunity.localizedDesc"/>.
		/// </summary>
		public string localizedDesc { get; set; }

		/// <summary>
		/// <see cref="ICommunity.url"/>.
		/// </summary>
		public string url { get; set; }
	}
}
