namespace Zalrelor.Sherlock.Game.Component.Manager
{
    /// <summary>Менеджер файлов.</summary>
    public interface IFileManager
    {
        /// <summary>
        /// Существует ли файл?
        /// </summary>
        /// <param name="path">Путь.</param>
        bool Exists(string path);
        
        /// <summary>
        /// Удаляет файл, если такой существует.
        /// </summary>
        /// <param name="path">Путь.</param>
        void Delete(string path);
    }
}
