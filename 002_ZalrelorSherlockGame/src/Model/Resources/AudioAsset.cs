/*
 * Describes an audio clip asset that is either a numbered soundtrack or a named sound effect. Each
 * public constructor turns its input into a name and chains to the protected constructor. The
 * protected constructor maps the Unity audio type to a file extension, marks whether the clip is a
 * soundtrack, and passes everything to Asset as an AudioClip.
 */
using System;
using System.ComponentModel;
using Zalrelor.Sherlock.Game.Controller.Audio;
using JetBrains.Annotations;
using AudioType = UnityEngine.AudioType;

namespace Zalrelor.Sherlock.Game.Model.Resources
{
	public class AudioAsset : Asset, IAudioAsset
	{
		private const string NAME_BY_LOCATION_TRACK_NUM = "SoundtrackLocation_{0}";
		private const string NAME_BY_GAME_TRACK_NUM = "SoundtrackGameplay_{0}";

		private readonly AudioType _audioType;
		private readonly bool _isSoundtrack;

		/// <summary>
		/// Track 2 with isLocation true gives "SoundtrackLocation_2"; with false it gives
		/// "SoundtrackGameplay_2". Track numbers below 1 throw.
		/// </summary>
		private static string GetNameByTrackNum(int trackNum, bool isLocation)
		{
			if (trackNum < 1)
			{
				throw new ArgumentOutOfRangeException(nameof(trackNum), "Must be more than zero");
			}

			return string.Format(isLocation ? NAME_BY_LOCATION_TRACK_NUM : NAME_BY_GAME_TRACK_NUM, trackNum);
		}

		private static string GetNameBySoundEffect(SoundEffect soundEffect)
		{
			if (soundEffect == Controller.Audio.SoundEffect.None)
			{
				throw new ArgumentException("Sound effect not supported.");
			}

			return soundEffect.ToString();
		}

		/// <summary>
		/// Only MPEG is mapped, to "mp3". Any other audio type leaves ext null and throws.
		/// </summary>
		private static string GetAssetExtensionByAudioType(AudioType value)
		{
			string ext = null;

			switch (value)
			{
				case AudioType.MPEG:
					ext = AssetExtension.MP3;
					break;
			}

			if (string.IsNullOrEmpty(ext))
			{
				throw new InvalidEnumArgumentException(nameof(value), (int)value, typeof(AudioType));
			}

			return ext;
		}

		public AudioAsset(SoundEffect soundEffect, AudioType audioType) : this(GetNameBySoundEffect(soundEffect), audioType, false)
		{
		}

		public AudioAsset(int trackNum, bool isLocation, AudioType audioType) : this(GetNameByTrackNum(trackNum, isLocation), audioType, true)
		{
		}

		/// <summary>
		/// Both helpers run as constructor arguments, so invalid input throws before Asset's own
		/// checks.
		/// </summary>
		protected AudioAsset([NotNull] string name, AudioType audioType, bool isSoundtrack) : base(AssetType.AudioClip, name, GetAssetExtensionByAudioType(audioType))
		{
			_audioType = audioType;
			_isSoundtrack = isSoundtrack;
		}

		public AudioType audioType
		{
			get { return _audioType; }
		}

		public bool isSoundtrack
		{
			get { return _isSoundtrack; }
		}
	}
}
