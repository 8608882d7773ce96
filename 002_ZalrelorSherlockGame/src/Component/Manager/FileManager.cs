/*
 * Wraps System.IO.File existence checks and deletion behind IFileManager, passing each path
 * straight to File with no validation of its own.
 */
using System.Diagnostics.CodeAnalysis;
using System.IO;

namespace Zalrelor.Sherlock.Game.Component.Manager {
    /// <summary>
    /// Менеджер для файлов.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class FileManager : IFileManager {
        public bool Exists(string path) {
            return File.Exists(path);
        }

        public void Delete(string path) {
            File.Delete(path);
        }
    }
}
