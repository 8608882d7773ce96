/*
 * Wraps System.IO.Directory behind IDirectoryManager so callers can check, create and list
 * directories through an interface.
 */
using System.Diagnostics.CodeAnalysis;
using Zalrelor.UnityCoreLib.Core.Exception;
using System.IO;

namespace Zalrelor.Sherlock.Game.Component.Manager {
    /// <summary>
    /// Менеджер для директорий.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class DirectoryManager : IDirectoryManager {
        public bool Exists(string path) {
            return Directory.Exists(path);
        }

        public DirectoryInfo CreateDirectory(string path) {
            return Directory.CreateDirectory(path);
        }
        
        public string[] GetDirectories(string path) {
            // A null or empty path is rejected here with the library's own exception before
            // Directory.GetDirectories sees it. Exists and CreateDirectory pass their input
            // through unchecked.
            if (string.IsNullOrEmpty(path)) {
                throw new ArgumentNullOrEmptyException(nameof(path), path);
            }

            return Directory.GetDirectories(path);
        }

        public string[] GetFiles(string path) {
            if (string.IsNullOrEmpty(path)) {
                throw new ArgumentNullOrEmptyException(nameof(path), path);
            }

            return Directory.GetFiles(path);
        }
    }
}
