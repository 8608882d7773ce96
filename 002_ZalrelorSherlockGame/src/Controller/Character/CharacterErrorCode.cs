namespace Zalrelor.Sherlock.Game.Controller.Character {
    /// <summary>
    /// Коды ошибок для модуля персонажа.
    /// </summary>
    public static class CharacterErrorCode {
        /// <summary>
        /// Неизвестная ошибка.
        /// </summary>
        public const int UNKNOWN = 0;

        /// <summary>
        /// Domain ошибок.
        /// </summary>
        public static readonly string domain = "Zalrelor.Sherlock.Character";

        /// <summary>
        /// Сцена не найдена.
        /// </summary>
        public const int SCENE_VIEW_NOT_FOUND = 1;

        /// <summary>
        /// Представление персонажа не найдено.
        /// </summary>
        public const int CHARACTER_VIEW_NOT_FOUND = 2;

        /// <summary>
        /// Точка не найдена.
        /// </summary>
        public const int POINT_NOT_FOUND = 3;

		/// <summary>
		/// Точка и представление персонажа не найдены.
		/// </summary>
		public const int CHARACTER_VIEW_AND_POINT_NOT_FOUND = 4;

		/// <summary>
		/// Путь для точки не найден.
		/// </summary>
		public const int PATH_NOT_FOUND = 5;

		/// <summary>
		/// Не валидный множитель скорости.
		/// </summary>
		public const int INVALID_SPEED_MULTIPLY = 6;

		/// <summary>
		/// Персонаж не найден.
		/// </summary>
		public const int CHARACTER_NOT_FOUND = 7;
    }
}
