/*
 * Wraps a Unity AudioClip as an IAudioClip that exposes the clip's instance id, its name and the
 * clip itself. Disposal only drops the stored reference and does not destroy the Unity clip.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zalrelor.Sherlock.Game.Controller.Audio;
using Zalrelor.UnityCoreLib.Core;
using JetBrains.Annotations;
using NotNullAttribute = JetBrains.Annotations.NotNullAttribute;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Component.Manager {
    [ExcludeFromCodeCoverage]
    public class UnityAudioClip : Disposable, IAudioClip {
        private AudioClip _audioClip;

        public UnityAudioClip([NotNull] AudioClip audioClip) {
            // Unity objects overload ==, so this check also rejects a clip that has already been
            // destroyed.
            if (audioClip == null) {
                throw new ArgumentNullException(nameof(audioClip));
            }

            _audioClip = audioClip;
        }

        public int id => _audioClip.GetInstanceID();

        public string name => _audioClip.name;

        public AudioClip GetAudioClip() {
            return _audioClip;
        }

        protected override void DoManagedDispose() {
            _audioClip = null;
        }
    }
}
