namespace Zalrelor.Sherlock.Support.Attribute
{
    /// <summary>
    /// How an empty list left after a dispose function is judged. Required (0) is the default
    /// value.
    /// </summary>
    public enum DisposeModeType
    {
        /// <summary>
        /// Будет вызов исключения, если функция не у всех элементов вызовет Dispose.
        /// </summary>
        Required = 0,

        /// <summary>
        /// Пустой список может быть в случае, когда функция у всех элементов вызовет Dispose.
        /// </summary>
        Empty = 1,

        /// <summary>
        /// Будет проигнорирован вывод функции и пустой список будет считаться нормальным результатом.
        /// </summary>
        Ignore = 2       
    }
}
