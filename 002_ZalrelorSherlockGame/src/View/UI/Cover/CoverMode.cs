namespace Zalrelor.Sherlock.Game.View.UI.Cover
{
		/// <summary>
		/// Cover display modes, with None as the default.
		/// </summary>
		public enum CoverMode
		{
				None = 0,
				/// <summary>
				/// Обычное сверкрытие.
				/// </summary>
				Hide = 1,

				/// <summary>
				/// Обычное отображение.
				/// </summary>
				Show = 2,

				/// <summary>
				/// Полное покрытие.
				/// </summary>
				Cover = 3,

				/// <summary>
				/// Частичное покрытие.
				/// </summary>
				Partial = 4
		}
}
