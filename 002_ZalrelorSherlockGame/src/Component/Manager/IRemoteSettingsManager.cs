using System;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Core.Result;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Component.Manager
{
    /// <summary>Менеджер удалённых настроек игры. Позволяет работать с данными, которые обновляются с сервера.</summary>
    public interface IRemoteSettingsManager: IDisposable
    {
        /// <summary>Перезагружает данные с сервера.</summary>
        void ForceUpdate();

        /// <summary>Возвращает значение float. Если нет такого ключа, вернет defaultValue.</summary>
        /// <param name="key">Ключ.</param>
        /// <param name="defaultValue">Значение, если нет такого ключа.</param>
        /// <returns>Значение.</returns>
        float GetFloat([NotNull] [NotEmpty] string key, float defaultValue = 0f);

        /// <summary>Возвращает значение int. Если нет такого ключа, вернет defaultValue.</summary>
        /// <param name="key">Ключ.</param>
        /// <param name="defaultValue">Значение, если нет такого ключа.</param>
        /// <returns>Значение.</returns>
        int GetInt([NotNull] [NotEmpty] string key, int defaultValue = 0);

        /// <summary>Возвращает значение long. Если нет такого ключа, вернет defaultValue.</summary>
        /// <param name="key">Ключ.</param>
        /// <param name="defaultValue">Значение, если нет такого ключа.</param>
        /// <returns>Значение.</returns>
        long GetLong([NotNull] [NotEmpty] string key, long defaultValue = 0);

        /// <summary>Возвращает значение string. Если нет такого ключа, вернет defaultValue.</summary>
        /// <param name="key">Ключ.</param>
        /// <param name="defaultValue">Значение, если нет такого ключа.</param>
        /// <returns>Значение.</returns>
        string GetString([NotNull] [NotEmpty] string key, string defaultValue = "");

        /// <summary>Возвращает значение bool. Если нет такого ключа, вернет defaultValue.</summary>
        /// <param name="key">Ключ.</param>
        /// <param name="defaultValue">Значение, если нет такого ключа.</param>
        /// <returns>Значение.</returns>
        bool GetBool([NotNull] [NotEmpty] string key, bool defaultValue = false);

        /// <summary>Есть ли такой ключ?</summary>
        /// <param name="key">Ключ.</param>
        /// <returns>Есть ли такой ключ?</returns>
        bool HasKey([NotNull] [NotEmpty] string key);

        /// <summary>Возвращается все ключи.</summary>
        /// <returns>Все ключи.</returns>
        string[] GetKeys();

        /// <summary>Возвращает количество настроек.</summary>
        /// <returns>Количество настроек.</returns>
        int GetCount();

        /// <summary>Последние настройки были загружены с сервера? Если нет - значит это локально закешированная версия.</summary>
        /// <returns>true, если настройки были загружены с сервера.</returns>
        bool WasLastUpdatedFromServer();
        
        /// <summary>Добавляет новый обработчик завершения загрузки.</summary>
        /// <param name="handler">Обработчик.</param>
        void AddOnComplete([NotNull] DidComplete<bool> handler);

        /// <summary>Удаляет обработчик завершения загрузки.</summary>
        /// <param name="handler">Обработчик.</param>
        void RemoveOnComplete([NotNull] DidComplete<bool> handler);

        /// <summary>Добавляет новый обработчик загрузки данных, будет вызван после того, как пришли новые данные, при этом onComplete уже отработал.</summary>
        /// <param name="handler">Обработчик.</param>
        void AddOnUpdate([NotNull] Action handler);

        /// <summary>Удаляет обработчик загрузки данных, будет вызван после того, как пришли новые данные, при этом onComplete уже отработал.</summary>
        /// <param name="handler">Обработчик.</param>
        void RemoveOnUpdate([NotNull] Action handler);
    }
}
