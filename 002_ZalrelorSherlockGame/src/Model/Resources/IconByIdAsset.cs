/*
 * Icon asset identified by a numeric id, whose asset name is just the id's decimal text with no
 * size or suffix, and whose equality and hashing add the id to the icon type and size already
 * compared by its base.
 */
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Model.Resources
{
    public class IconByIdAsset : IconAsset, IIconByIdAsset
    {
        private readonly int _iconId;

        /// <summary>
        /// Example: id 42 yields the name "42".
        /// </summary>
        public IconByIdAsset(IconAssetType iconType, int iconId) :
            base(iconType, iconId.ToString(), ImageSize.None, false)
        {
            _iconId = iconId;
        }

        public int iconId => _iconId;

        public override bool Equals(object obj) 
        {
            if (obj != null) 
            {
                if (ReferenceEquals(this, obj))
                    return true;

                if (obj.GetType() != GetType())
                    return false;

                return Equals((IconByIdAsset) obj);
            }

            return false;
        }

        public override int GetHashCode() 
        {
            unchecked 
            {
                var hashCode = base.GetHashCode();
                hashCode = hashCode * 397 ^ _iconId;
                return hashCode;
            }
        }

        public override string ToString() =>
            $"Asset{{type={type}, name={name}, ext={ext}, iconType={iconType}, iconSize={iconSize}, iconId={iconId}, season={season}, chapter={chapter}, characterUid={characterUid ?? "null"}}}";

        /// <summary>
        /// base.Equals(other) binds to the protected IconAsset overload, so the base fields, icon
        /// type and size are compared before the id.
        /// </summary>
        protected bool Equals(IconByIdAsset other) => 
            base.Equals(other) && _iconId == other._iconId;
    }
}
