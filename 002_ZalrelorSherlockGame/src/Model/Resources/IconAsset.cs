/*
 * Describes an icon asset whose name is built from a base name, an optional size and an optional
 * "Icon" suffix, and whose equality and hash extend the base asset's with icon type and size.
 * Equals(object) requires the exact same runtime type before comparing fields, so an instance
 * never equals an instance of a subclass.
 */
using System.Text;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Model.Resources
{
    public class IconAsset : Asset, IIconAsset
    {
        private readonly IconAssetType _iconType;
        private readonly ImageSize _size;

        private static string GetIconName(string baseName, ImageSize size, bool useIconSuffix)
        {
            // Example: "Badge" with ImageSize.None and the suffix gives "BadgeIcon"; a size other
            // than None inserts the enum member's name before the suffix.
            var builder = new StringBuilder(baseName);
            if (size != ImageSize.None)
                builder.Append(size);

            if (useIconSuffix)
                builder.Append("Icon");

            return builder.ToString();
        }

        public IconAsset(IconAssetType iconType, [NotNull] string baseName, ImageSize size = ImageSize.None, bool useIconSuffix = true)
            : base(AssetType.Icon, GetIconName(baseName, size, useIconSuffix), AssetExtension.GetIconExtension())
        {
            _iconType = iconType;
            _size = size;
        }

        public IconAssetType iconType => _iconType;
        public ImageSize iconSize => _size;

        public override bool Equals(object obj) 
        {
            if (obj != null) 
            {
                if (ReferenceEquals(this, obj))
                    return true;

                if (obj.GetType() != GetType())
                    return false;

                return Equals((IconAsset) obj);
            }

            return false;
        }
        
        public override int GetHashCode() 
        {
            // Overflow wraps here, so large base hashes cannot throw.
            unchecked 
            {
                var hashCode = base.GetHashCode();
                hashCode = hashCode * 397 ^ (int) _iconType;
                hashCode = hashCode * 397 ^ (int) _size;
                return hashCode;
            }
        }
        
        public override string ToString() => 
            $"Asset{{type={type}, name={name}, ext={ext}, iconType={iconType}, iconSize={iconSize}, season={season}, chapter={chapter}, characterUid={characterUid ?? "null"}}}";

        protected bool Equals(IconAsset other) 
        {
            // Casting to object routes to the base Equals(object) override; icon type and size
            // must then also match.
            return base.Equals((object) other) && _iconType == other._iconType && _size == other._size;
        }
    }
}
