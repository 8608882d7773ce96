/*
 * Localized image asset that identifies one sprite inside a sprite sheet. The base asset is named
 * after the atlas and is typed UILocalizedImage with a png extension, and this class adds the
 * sprite name and atlas path. Both extra values take part in equality and hashing alongside the
 * inherited language and base data, so two sprites from the same atlas are distinct assets.
 */
using System;
using Zalrelor.Sherlock.Game.Controller.Localization;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Core.Exception;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Model.Resources
{
    public class SpiteInLocalizedSheetAsset : LocalizedAsset, ISpiteInLocalizedSheetAsset
    {
        private readonly string _atlasPath;
        private readonly string _spriteName;

        public SpiteInLocalizedSheetAsset(
            [NotNull] [NotEmpty] string spriteName, [NotNull] string atlasName, [NotNull] string atlasPath,
            Language language
            )
            : base(AssetType.UILocalizedImage, language, atlasName, "png")
        {
            // The sprite name must be non-empty as well as non-null, while the atlas path below is
            // only checked for null, so an empty path is accepted.
            if (string.IsNullOrEmpty(spriteName))
                throw new ArgumentNullOrEmptyException(nameof(spriteName), spriteName);

            if (atlasPath == null) throw new ArgumentNullException(nameof(atlasPath));

            _spriteName = spriteName;
            _atlasPath = atlasPath;
        }

        public string spriteName
        {
            get { return _spriteName; }
        }

        /// <summary>
        /// Exposes the atlas path given to the constructor, under a different name.
        /// </summary>
        public string atlasSubPath
        {
            get { return _atlasPath; }
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((SpiteInLocalizedSheetAsset)obj);
        }

        public override int GetHashCode()
        {
            // ReSharper disable NonReadonlyFieldInGetHashCode
            return ((base.GetHashCode() * 397) ^ (_atlasPath != null ? _atlasPath.GetHashCode() : 0)) *
                   397 ^ (_spriteName != null ? _spriteName.GetHashCode() : 0);
            // ReSharper restore NonReadonlyFieldInGetHashCode
        }

        private bool Equals(SpiteInLocalizedSheetAsset other)
        {
            return base.Equals(other) && string.Equals(_atlasPath, other._atlasPath) &&
                   string.Equals(_spriteName, other._spriteName);
        }
    }
}
