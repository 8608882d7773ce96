/*
 * Models a community entry with a numeric id, a title, a description and a url, all three strings
 * required to be non-empty. An icon resource is assigned after construction. The id is readonly
 * and keeps its value after disposal, while disposal nulls the three strings and the icon.
 */
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Core;
using Zalrelor.UnityCoreLib.Core.Exception;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Model.Community
{
	/// <summary>
	/// Реализация <see cref="ICommunity"/>.
	/// </summary>
	public class Community : Model, ICommunity
	{
		private readonly int _communityId;
		private string _localizedTitle;
		private string _localizedDesc;
		private string _url;

		/// <param name="communityId"><see cref="CommunityInfo.id"/>.</param>
		/// <param name="localizedTitle"><see cref="ICommunity.localizedTitle"/>.</param>
		/// <param name="localizedDesc"><see cref="ICommunity.localizedDesc"/>.</param>
		/// <param name="url"><see cref="ICommunity.url"/>.</param>
		/// <exception cref="ArgumentNullOrEmptyException"/>
		public Community(int communityId, 
			[NotNull, NotEmpty] string localizedTitle, 
			[NotNull, NotEmpty] string localizedDesc,
			[NotNull, NotEmpty] string url)
		{
			// The strings are checked in order, so the first null or empty one among title,
			// description and url is the parameter named in the exception.
			if (string.IsNullOrEmpty(localizedTitle)) throw new ArgumentNullOrEmptyException(nameof(localizedTitle), localizedTitle);
			if (string.IsNullOrEmpty(localizedDesc)) throw new ArgumentNullOrEmptyException(nameof(localizedDesc), localizedDesc);
			if (string.IsNullOrEmpty(url)) throw new ArgumentNullOrEmptyException(nameof(url), url);
			
			_communityId = communityId;
			_localizedTitle = localizedTitle;
			_localizedDesc = localizedDesc;
			_url = url;
		}

		/// <inheritdoc />
		public int communityId => _communityId;

		/// <inheritdoc />
		public string localizedTitle => _localizedTitle;

		/// <inheritdoc />
		public string localizedDesc => _localizedDesc;

		/// <inheritdoc />
		public string url => _url;

		/// <inheritdoc />
		public IResource<ISprite> iconRes { get; set; }

		/// <inheritdoc />
		public override string ToString()
		{
			// Unlike most models here, no field values are printed, only the type name with empty
			// braces.
			return $"{nameof(Community)}{{}}";
		}

		/// <inheritdoc />
		protected override void DoManagedDispose()
		{
			_localizedDesc = null;
			_localizedTitle = null;
			_url = null;
			
			// iconRes has no backing field, so it is cleared through its own setter.
			iconRes = null;
		}
	}
}
