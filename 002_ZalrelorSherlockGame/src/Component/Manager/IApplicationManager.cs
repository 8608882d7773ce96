using JetBrains.Annotations;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Component.Manager
{
    /// <summary>Менеджер приложения.</summary>
    public interface IApplicationManager
    {
        /// <summary>Путь до записи потоковых ресурсов.</summary>
        [NotNull]
        string streamingAssetsPath { get; }

        /// <summary>Путь до записи персистентных данных.</summary>
        [NotNull]
        string persistentDataPath { get; }

        /// <summary>Путь до записи временных данных.</summary>
        string temporaryDataPath { get; }

        /// <summary>Версия.</summary>
        [NotNull]
        string version { get; }
        
        /// <summary>Платформа.</summary>
        RuntimePlatform platform { get; }

        /// <summary>Язык системы.</summary>
        SystemLanguage systemLanguage { get; }

        /// <summary>Перейти по URL.</summary>
        /// <param name="url">URL.</param>
        void OpenUrl(string url);
        
        /// <summary>Фокус на отзыве в магазине.</summary>
        bool RequestStoreReview();
    }
}
