using Zalrelor.Sherlock.Game.Controller.Settings;
using Zalrelor.UnityCoreLib.Core.Logger;
using JetBrains.Annotations;
using System;
using System.Collections.Generic;
using Zalrelor.UnityCoreLib.Core.Exception;

namespace Zalrelor.Sherlock.Game.Component.Manager {
    /// <summary>
    /// Sound, music and shown point hints kept in player prefs, where 1 means on and 0 means off.
    /// </summary>
    public class LocalSettingsManager : ILocalSettingsManager, IDisposable {
        /// <summary>
        /// Ключ для настроек звуков.
        /// </summary>
        public const string KEY_SOUND = "sound";

        /// <summary>
        /// Ключ для настроек музыки.
        /// </summary>
        public const string KEY_MUSIC = "music";

        /// <summary>
        /// Ключ для подсказок по очкам.
        /// </summary>
        public const string KEY_POINTS = "points";

        /// <summary>
        /// Значение для настроек звуков по умолчанию.
        /// </summary>
        public const bool DEFAULT_SOUND_SETTING = true;

        /// <summary>
        /// Значение для настроек музыки по умолчанию.
        /// </summary>
        public const bool DEFAULT_MUSIC_SETTING = true;

        /// <summary>
        /// Провайдер для работы с настройками.
        /// </summary>
        private IPlayerPrefs _playerPrefs;

        public LocalSettingsManager([NotNull] IPlayerPrefs playerPrefs) {
            if (playerPrefs == null) {
                throw new ArgumentNullException(nameof(playerPrefs));
            }

            _playerPrefs = playerPrefs;
        }

        /// <summary>
        /// Получает значение настроек звука.
        /// </summary>
        public bool IsSoundEnabled() {
            // A missing key falls back to the default; any stored value other than 1 reads as off.
            return _playerPrefs.HasKey(KEY_SOUND) ?
                _playerPrefs.GetInt(KEY_SOUND) == 1 : DEFAULT_SOUND_SETTING;
        }

        /// <summary>
        /// Устанавливает значение настроек звука.
        /// </summary>
        public void SetSoundEnabled(bool value) {
            // Each setter saves at once, so the value survives a sudden quit.
            _playerPrefs.SetInt(KEY_SOUND, value ? 1 : 0);
            _playerPrefs.Save();
        }

        /// <summary>
        /// Получает значение настроек музыки.
        /// </summary>
        public bool IsMusicEnabled() {
            return _playerPrefs.HasKey(KEY_MUSIC) ?
                _playerPrefs.GetInt(KEY_MUSIC) == 1 : DEFAULT_MUSIC_SETTING;
        }

        /// <summary>
        /// Устанавливает значение настроек музыки.
        /// </summary>
        public void SetMusicEnabled(bool value) {
            _playerPrefs.SetInt(KEY_MUSIC, value ? 1 : 0);
            _playerPrefs.Save();
        }

        /// <summary>
        /// Получает значения для подсказок по очкам.
        /// </summary>
        public ushort[] ShowedKeyPoints() {
            // Points are stored as one comma-joined string, e.g. "3,7,12".
            var value = _playerPrefs.HasKey(KEY_POINTS) ? _playerPrefs.GetString(KEY_POINTS) : null;

            ushort[] showedKeyPoints = null;
            try {
                // Any value that fails to parse is logged and read as an empty list, so a broken
                // entry never throws to the caller.
                showedKeyPoints = value != null ? Array.ConvertAll(value.Split(','), ushort.Parse) : new ushort[0];
            } catch (Exception e) {
                ULog.Error(e.Message);
            }
            return showedKeyPoints ?? new ushort[0];
        }

        /// <summary>
        /// A null array deletes the key, which reads back as an empty list.
        /// </summary>
        public void SetShowedKeyPoints(ushort[] numPoints) {
            if (numPoints == null) {
                _playerPrefs.DeleteKey(KEY_POINTS);
            } else {
                _playerPrefs.SetString(KEY_POINTS, string.Join<ushort>(",", numPoints));
            }
            _playerPrefs.Save();
        }

        /// <summary>
        /// Увеличивает количество показанных значений для подсказок по очкам.
        /// </summary>
        public void AddShowedKeyPoints(ushort[] numPoints) {
            // Null or empty input throws; duplicates, both against stored points and within the
            // input, are skipped.
            if (numPoints == null || numPoints.Length == 0) {
                throw new ArgumentNullOrEmptyException(nameof(numPoints), numPoints);
            }

            var showedKeyPoints = new List<ushort>(ShowedKeyPoints());
            for (int i = 0, len = numPoints.Length; i < len; i++) {
                var point = numPoints[i];
                if (!showedKeyPoints.Contains(point)) {
                    showedKeyPoints.Add(point);
                }
            }

            SetShowedKeyPoints(showedKeyPoints.ToArray());
        }

        /// <summary>
        /// Освобождает ссылку на провайдер настроек.
        /// </summary>
        public void Dispose() {
            _playerPrefs = null;
        }
    }
}
