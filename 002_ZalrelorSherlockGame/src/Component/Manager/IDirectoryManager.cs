using System.IO;
using Zalrelor.Sherlock.Support.Attribute;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Component.Manager
{
    /// <summary>Менеджер папок.</summary>
    public interface IDirectoryManager
    {
        /// <summary>
        /// Существует ли папка?
        /// </summary>
        /// <param name="path">Путь.</param>
        bool Exists(string path);

        /// <summary>
        /// Создает папку.
        /// </summary>
        /// <param name="path">Путь.</param>
        /// <returns>Информация о папке.</returns>
        DirectoryInfo CreateDirectory([NotNull] string path);

        /// <summary>
        /// Возвращает перечень папок в указанной папке.
        /// </summary>
        /// <param name="path">Путь.</param>
        /// <returns>Перечень папок.</returns>
        string[] GetDirectories([NotNull] [NotEmpty] string path);

        /// <summary>
        /// Возвращает перечень файлов в указанной папке.
        /// </summary>
        /// <param name="path">Путь.</param>
        /// <returns>Перечень файлов.</returns>
        string[] GetFiles([NotNull] [NotEmpty] string path);
    }
}
