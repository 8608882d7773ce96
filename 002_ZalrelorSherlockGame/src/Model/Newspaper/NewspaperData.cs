using Zalrelor.Sherlock.Game.Model.Data;
using MoonSharp.Interpreter;

namespace Zalrelor.Sherlock.Game.Model.Newspaper
{
	/// <summary>
	/// Данные статьи газеты.
	/// </summary>
	[MoonSharpUserData]
	public class NewspaperData : IData
	{
		/// <summary>
		/// Уникальный идентификатор.
		/// </summary>
		public string uid { get; set; }

		/// <summary>
		/// Ключ локализованного названия.
		/// </summary>
		public string localizedTitleKey { get; set; }

		/// <summary>
		/// Ключ локализованного текста статьи.
		/// </summary>
		public string localizedArticleKey { get; set; }

		/// <summary>
		/// Ключ локализованного имени автора.
		/// </summary>
		public string localizedAuthorKey { get; set; }

		/// <inheritdoc />
		public override string ToString()
		{
			// String concatenation turns a null key into an empty string, so this never throws on
			// partly filled data.
			return "NewspaperData{"
				+ "uid=" + uid
				+ ", localizedTitleKey=" + localizedTitleKey
				+ ", localizedArticleKey=" + localizedArticleKey
				+ ",localizedAuthorKey=" + localizedAuthorKey
				+ "}";
		}
	}
}
