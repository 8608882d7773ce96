/*
 * Declares paired getters and setters for sound, music and shown key point numbers, and is
 * disposable as a whole.
 */
using System;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Component.Manager
{
    /// <summary>Менеджер хранения локальных настроек в игре. Настройки сохраняются в PlayerPrefs.</summary>
    public interface ILocalSettingsManager : IDisposable
    {
        bool IsSoundEnabled();
        void SetSoundEnabled(bool value);
        bool IsMusicEnabled();
        void SetMusicEnabled(bool value);
        [NotNull]
        ushort[] ShowedKeyPoints();
        void SetShowedKeyPoints(ushort[] numPoints);
        /// <summary>
        /// Only this call marks its array argument not null; the setter's array carries no such
        /// mark.
        /// </summary>
        void AddShowedKeyPoints([NotNull] ushort[] numPoints);
    }
}
