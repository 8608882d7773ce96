namespace Zalrelor.Sherlock.Game.Controller.Resource
{
    /// <summary>
    /// Коды ошибок при работе с ресурсами.
    /// </summary>
    public static class ResourceErrorCode
    {
        /// <summary>
        /// Домен.
        /// </summary>
        public static readonly string domain = "Zalrelor.Sherlock.Resource";

        /// <summary>
        /// Неизвестная ошибка.
        /// </summary>
        public const int UNKNOWN = 0;

        /// <summary>
        /// Ошибка при загрузке файла.
        /// </summary>
        public const int LOAD_FAILED = 1;

        /// <summary>
        /// Ошибка при разборе данных.
        /// </summary>
        public const int PARSE_FAILED = 2;

        /// <summary>
        /// Невалидный ресурс.
        /// </summary>
        public const int INVALID_RESOURCE = 3;

        /// <summary>
        /// Ошибка определения пути.
        /// </summary>
        public const int GET_PATH_FAILED = 4;

        /// <summary>
        /// Пустой контент.
        /// </summary>
        public const int EMPTY_CONTENT = 5;

        /// <summary>
        /// Файл не найден.
        /// </summary>
        public const int FILE_NOT_EXIST = 6;

        /// <summary>
        /// Не удалось удалить файл.
        /// </summary>
        public const int DELETE_FILE_FAILED = 7;
    }
}
