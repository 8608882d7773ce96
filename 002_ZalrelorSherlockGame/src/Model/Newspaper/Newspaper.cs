/*
 * Represents one newspaper article. Its uid, title, text and author name are fixed at construction
 * and must all be non-empty. The logo and article images are optional resources assigned through
 * the property setters. ToString lists every field and writes null for an image that was never
 * set. Disposal drops all six references.
 */
using JetBrains.Annotations;

using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.Sherlock.Support.Attribute;

namespace Zalrelor.Sherlock.Game.Model.Newspaper
{
	/// <summary>
	/// Модель одной статьи газеты.
	/// </summary>
	public class Newspaper : Model, INewspaper
	{
		private string _uid;
		private string _localizedTitle;
		private string _localizedArticle;
		private string _localizedAuthorName;
		private IResource<ISprite> _logoImageRes;
		private IResource<ISprite> _articleImageRes;

		/// <inheritdoc />
		public string uid { get { return _uid; } }

		/// <inheritdoc />
		public string localizedTitle { get { return _localizedTitle; } }

		/// <inheritdoc />
		public string localizedArticle { get { return _localizedArticle; } }

		/// <inheritdoc />
		public string localizedAuthorName { get { return _localizedAuthorName; } }

		/// <inheritdoc />
		public IResource<ISprite> logoImageRes { get { return _logoImageRes; } set { _logoImageRes = value; } }

		/// <inheritdoc />
		public IResource<ISprite> articleImageRes { get { return _articleImageRes; } set { _articleImageRes = value; } }

		/// <inheritdoc />
		public Newspaper(
			[NotNull, NotEmpty] string uid,
			[NotNull, NotEmpty] string localizedTitle,
			[NotNull, NotEmpty] string localizedArticle,
			[NotNull, NotEmpty] string localizedAuthorName)
		{
			// The arguments are checked in declaration order, so when several are bad the
			// exception names the first. For example, an empty uid together with an empty title
			// reports uid.
			if (string.IsNullOrEmpty(uid))
			{
				throw new Zalrelor.UnityCoreLib.Core.Exception.ArgumentNullOrEmptyException("uid", uid);
			}
			
			if (string.IsNullOrEmpty(localizedTitle))
			{
				throw new Zalrelor.UnityCoreLib.Core.Exception.ArgumentNullOrEmptyException("localizedTitle", localizedTitle);
			}

			if (string.IsNullOrEmpty(localizedArticle))
			{
				throw new Zalrelor.UnityCoreLib.Core.Exception.ArgumentNullOrEmptyException("localizedArticle", localizedArticle);
			}

			if (string.IsNullOrEmpty(localizedAuthorName))
			{
				throw new Zalrelor.UnityCoreLib.Core.Exception.ArgumentNullOrEmptyException("localizedAuthorName", localizedAuthorName);
			}

			_uid = uid;
			_localizedTitle = localizedTitle;
			_localizedArticle = localizedArticle;
			_localizedAuthorName = localizedAuthorName;
		}
		
		/// <inheritdoc />
		public override string ToString()
		{
			// The full article text is included, so the length of this string grows with the
			// article.
			return "Newspaper{"
				+ "uid=" + uid
				+ ", localizedTitle=" + localizedTitle
				+ ", localizedArticle=" + localizedArticle
				+ ", localizedAuthorName=" + localizedAuthorName
				+ ", logoImageRes=" + (logoImageRes?.ToString() ?? "null")
				+ ", articleImageRes=" + (articleImageRes?.ToString() ?? "null")
				+ "}";
		}

		/// <inheritdoc />
		protected override void DoManagedDispose()
		{
			_uid = null;
			_localizedTitle = null;
			_localizedArticle = null;
			_localizedAuthorName = null;
			
			// This method only drops the references to the image resources and calls nothing on
			// them.
			_logoImageRes = null;
			_articleImageRes = null;
		}
	}
}
