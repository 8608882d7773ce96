/*
 * Localized video asset with an mp4 extension that adds a resolution and a temporary-download flag
 * to the base language data. The resolution and the language both feed the built name through
 * AddExtraSuffixToName. The flag only affects equality and hashing, so two clips can share a name
 * yet compare unequal.
 */
using System;
using System.ComponentModel;
using System.Text;
using Zalrelor.Sherlock.Game.Controller.Localization;
using Zalrelor.Sherlock.Game.Controller.Video;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Model.Resources
{
    public class VideoClipAsset : LocalizedAsset, IVideoClipAsset
    {
        private readonly VideoResolution _resolution;
        private readonly bool _isTemporaryDownloaded;
        
        public VideoClipAsset(Language language, [NotNull] string name, VideoResolution resolution, bool isTemporaryDownloaded)
            : base(AssetType.VideoClip, language, name, "mp4")
        {
            // None is a declared member, so Enum.IsDefined alone would accept it; it is
            // rejected explicitly.
            if (resolution == VideoResolution.None || !Enum.IsDefined(typeof(VideoResolution), resolution))
                throw new InvalidEnumArgumentException(nameof(resolution));

            _resolution = resolution;
            _isTemporaryDownloaded = isTemporaryDownloaded;
        }

        public VideoResolution resolution
        {
            get { return _resolution; }
        }

        public bool isTemporaryDownloaded
        {
            get { return _isTemporaryDownloaded; }
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((VideoClipAsset)obj);
        }

        /// <summary>
        /// The hash mixes the base hash, the resolution and the flag with the same multiply-by-397
        /// scheme as the other asset types, so it covers the same fields that Equals compares.
        /// </summary>
        public override int GetHashCode()
        {
            // ReSharper disable NonReadonlyFieldInGetHashCode
            return ((base.GetHashCode() * 397) ^ (int)_resolution) * 397 ^ _isTemporaryDownloaded.GetHashCode();
            // ReSharper restore NonReadonlyFieldInGetHashCode
        }

        /// <summary>
        /// The resolution suffix is appended before the language suffix from the base. For example,
        /// a non-FullHD resolution whose numeric value is 720, with a non-Ru language, gives the
        /// name plus "_720p" plus "_" and the language code. FullHD with Ru adds nothing.
        /// </summary>
        protected override void AddExtraSuffixToName(StringBuilder stringBuilder)
        {
            if (_resolution != VideoResolution.FullHD)
            {
                stringBuilder.Append("_");
                stringBuilder.Append((int)_resolution);
                stringBuilder.Append("p");
            }

            base.AddExtraSuffixToName(stringBuilder);
        }

        private bool Equals(VideoClipAsset other)
        {
            return base.Equals(other) && _resolution == other._resolution &&
                   _isTemporaryDownloaded == other._isTemporaryDownloaded;
        }
    }
}
