/*
 * Asset for a mission icon. Its name is built from the mission number, so mission 3 gives
 * "Mission_3", and the icon extension, season and chapter are passed to the base. The mission
 * number also takes part in equality and hashing.
 */
namespace Zalrelor.Sherlock.Game.Model.Resources
{
    public class MissionIconAsset : Asset, IMissionIconAsset
    {
        private readonly ushort _mission;

        public MissionIconAsset(ushort mission, ushort season, ushort chapter)
            : base(AssetType.MissionIcon, "Mission_" + mission, AssetExtension.GetIconExtension(), season,
                chapter)
        {
            _mission = mission;
        }

        public ushort mission
        {
            get { return _mission; }
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((MissionIconAsset)obj);
        }

        public override int GetHashCode()
        {
            // ReSharper disable NonReadonlyFieldInGetHashCode
            return (base.GetHashCode() * 397) ^ _mission.GetHashCode();
            // ReSharper restore NonReadonlyFieldInGetHashCode
        }

        /// <summary>
        /// Protected so derived types can reuse the comparison; it is reached from Equals(object)
        /// only after the exact type has matched.
        /// </summary>
        protected bool Equals(MissionIconAsset other)
        {
            return base.Equals(other) && _mission == other._mission;
        }
    }
}
