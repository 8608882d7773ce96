using System;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Component.Manager
{
    /// <summary>Аудиоклип.</summary>
    public interface IAudioClip : IDisposable
    {
        /// <summary>Идентификатор.</summary>
        int id { get; }

        /// <summary>Имя.</summary>
        string name { get; }
        
        /// <summary>
        /// Возвращает аудиоклип.
        /// </summary>
        /// <returns>Аудиоклип.</returns>
        AudioClip GetAudioClip();
    }
}
