namespace Zalrelor.Sherlock.Game.Controller.Chapter {
    /// <summary>
    /// Коды ошибок для модуля главы.
    /// </summary>
    public static class ChapterErrorCode {
        /// <summary>
        /// Неизвестная ошибка.
        /// </summary>
        public const int UNKNOWN = 0;

        /// <summary>
        /// Domain ошибок.
        /// </summary>
        public static readonly string domain = "Zalrelor.Sherlock.Chapter";

        /// <summary>
        /// Не удалось загрузить скрипт расследования.
        /// </summary>
        public const int CANT_LOAD_INVESTIGATION_SCRIPT = 1;

        /// <summary>
        /// Не удалось загрузить данные локализации.
        /// </summary>
        public const int CANT_LOAD_LOCALIZATION = 2;
        
        /// <summary>
        /// Не удалось восстановить расследование.
        /// </summary>
        public const int CANT_RESTORE_INVESTIGATION = 3;
        
        /// <summary>
        /// Текущая локация не определена.
        /// </summary>
        public const int CURRENT_LOCATION_IS_NOT_DEFINED = 4;

        /// <summary>
        /// Не удалось переключиться на текущую локацию.
        /// </summary>
        public const int CANT_CHANGE_LOCATION = 5;
        
        /// <summary>
        /// Не удалось восстановить сцену.
        /// </summary>
        public const int CANT_RESTORE_SCENE = 6;

        /// <summary>
        /// Не удалось получить информацию о следующей главе.
        /// </summary>
        public const int NEXT_CHAPTER_REQUEST_FAILED = 7;
        
        /// <summary>
        /// Текущая глава не определена.
        /// </summary>
        public const int CURRENT_CHAPTER_IS_NOT_DEFINED = 8;

        /// <summary>
        /// Не удалось перейти на следующую главу.
        /// </summary>
        public const int NEXT_CHAPTER_CHANGE_FAILED = 9;

        /// <summary>
        /// Ошибка при чтении информации о главах из ES.
        /// </summary>
        public const int GET_CHAPTER_DATA_FROM_ES = 10;

        /// <summary>
        /// Неверная информация о главах.
        /// </summary>
        public const int INVALID_CHAPTER_DATA = 11;

        /// <summary>
        /// Ошибка при чтении информации о расследованиях из ES.
        /// </summary>
        public const int GET_INVESTIGATION_DATA_FROM_ES = 12;

        /// <summary>
        /// Неверная информация о расследованиях
        /// </summary>
        public const int INVALID_INVESTIGATION_DATA = 13;

		/// <summary>
		/// Не указан UID газеты.
		/// </summary>
		public const int NEWSPAPER_IS_NOT_DEFINED = 14;

		/// <summary>
		/// Не удалось загрузить данные расследования.
		/// </summary>
		public const int CANT_LOAD_ORIGIN = 15;

		/// <summary>
		/// Не удалось показать экран запуска расследования.
		/// </summary>
		public const int SHOW_INVESTIGATION_LAUNCH_SCREEN_FAILED = 16;

		/// <summary>
		/// Не удалось загрузить данные расследования.
		/// </summary>
		public const int ORIGIN_DATA_LOAD_FAILED = 17;

		/// <summary>
		/// Данные  расследования отсутствуют.
		/// </summary>
		public const int ORIGIN_DATA_IS_EMPTY = 18;

		/// <summary>
		/// Не удалось распарсить данные расследования.
		/// </summary>
		public const int ORIGIN_DATA_PARSE_FAILED = 19;

		/// <summary>
		/// Не удалось загрузить локализацию расследования.
		/// </summary>
		public const int ORIGIN_LOCALIZATION_LOAD_FAILED = 20;

		/// <summary>
		/// Некорректные данные расследования.
		/// </summary>
		public const int ORIGIN_DATA_IS_INVALID = 21;

		/// <summary>
		/// Не удалось загрузить главу.
		/// </summary>
		public const int CHAPTER_LOAD_FAILED = 22;

		/// <summary>
		/// Не удалось запустить расследование.
		/// </summary>
		public const int RUN_INVESTIGATION_FAILED = 23;

		/// <summary>
		/// Codes continue the sequence without gaps; new codes should take the next free number so
		/// existing values keep their meaning.
		/// </summary>
		public const int CHANGE_PLAYER_CHARACTER_FAILED = 24;

		public const int CANT_LOAD_RESOURCES = 25;

		public const int PREPARE_LOAD_FAILED = 26;

		public const int INVESTIGATION_SCRIPT_INIT_FAILED = 27;
    }
}
