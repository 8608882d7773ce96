using System.Diagnostics.CodeAnalysis;
using System.IO;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Component.Manager {
    /// <summary>
    /// Менеджер приложения.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class UnityApplicationManager : IApplicationManager {
        /// <summary>
        /// Путь к предустановленным ассетам.
        /// </summary>
        public string streamingAssetsPath => Application.streamingAssetsPath;

        /// <summary>
        /// Путь к файлам приложения.
        /// </summary>
        public string persistentDataPath => Application.persistentDataPath;

        /// <summary>
        /// A Temp folder under the persistent data path; the folder is not created here.
        /// </summary>
        public string temporaryDataPath => Path.Combine(Application.persistentDataPath, "Temp");
        
        /// <summary>
        /// Версия приложения.
        /// </summary>
        public string version => Application.version;

        /// <summary>
        /// Текущая платформа.
        /// </summary>
        public RuntimePlatform platform => Application.platform;

        /// <summary>
        /// Системный язык.
        /// </summary>
        public SystemLanguage systemLanguage => Application.systemLanguage;
        
        /// <summary>
        /// Открыть ссылку.
        /// </summary>
        /// <param name="url">ссылка</param>
        public void OpenUrl(string url) {
            Application.OpenURL(url);
        }

        /// <inheritdoc />
        public bool RequestStoreReview() {
            // Always reports that no store review was requested.
            return false;
        }
    }
}
