/*
 * Declares two ways to build a newspaper model: from uid, title, article and author strings, which
 * must all be non-empty, or from NewspaperData.
 */
using Zalrelor.Sherlock.Game.Model.Newspaper;
using Zalrelor.Sherlock.Support.Attribute;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Chapter.Newspaper
{
	public interface INewspaperFactory : IFactory
	{
		INewspaper CreateNewspaper([NotNull, NotEmpty] string uid,
			[NotNull, NotEmpty] string localizedTitle,
			[NotNull, NotEmpty] string localizedArticle,
			[NotNull, NotEmpty] string localizedAuthorName);

		[NotNull]
		INewspaper CreateNewspaper([NotNull] NewspaperData data);
	}
}
