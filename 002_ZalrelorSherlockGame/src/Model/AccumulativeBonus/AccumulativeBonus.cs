/*
 * Bonus model that accumulates lightning toward a fixed activation cost and reports its fill level
 * as progress. AddLightning raises the count and TryActivate spends one cost's worth once enough
 * has gathered. Both raise a progress change notification for bound views. The icon resource is a
 * settable property with its own notification.
 */
using System;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Data;
using Zalrelor.Sherlock.Game.Model.Resources;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Model.AccumulativeBonus
{
    public class AccumulativeBonus : Model, IAccumulativeBonus
    {
        private AccumulativeBonusData _data;
        
        private int _lightningCount;

        public AccumulativeBonus([NotNull] AccumulativeBonusData data)
        {
            if (data is null) throw new ArgumentNullException(nameof(data));
            
            // Undefined enum values and None are both rejected here.
            if (!Enum.IsDefined(typeof(AccumulativeBonusType), data.type) ||
                data.type == AccumulativeBonusType.None)
                throw new ArgumentException($"type: {data.type} bonus type is not supported", nameof(data));
            
            // A positive cost keeps the progress division defined and means activation needs at
            // least one lightning.
            if (data.activationCost <= 0) throw new ArgumentException("activationCost should be positive", nameof(data));

            _data = data;
            _lightningCount = 0;
        }

        /// <summary>
        /// Capped at 1: 7 lightning against a cost of 5 gives 1.4, which is reported as 1.
        /// </summary>
        public float progress => UnityEngine.Mathf.Min((float)_lightningCount / activationCost, 1);
        public AccumulativeBonusType type => _data.type;

        private IResource<Component.Manager.ISprite> _iconRes;
        public IResource<Component.Manager.ISprite> iconRes
        {
            get => _iconRes;
            set
            {
                // Raised on every assignment, even when the value is unchanged.
                _iconRes = value;
                RaisePropertyChanged(nameof(iconRes));
            }
        }

        private int activationCost => _data.activationCost;

        public void AddLightning(int count)
        {
            if (count <= 0) throw new ArgumentOutOfRangeException(nameof(count), count, $"{nameof(count)} should be positive");

            _lightningCount += count;
            // Notified even when progress is already capped at 1.
            RaisePropertyChanged(nameof(progress));
        }

        public bool TryActivate()
        {
             // One call spends only one cost and any surplus carries over, so 7 lightning at cost
             // 5 leaves 2 and a progress of 0.4.
             if (_lightningCount < activationCost) return false;
            
            _lightningCount -= activationCost;
            RaisePropertyChanged(nameof(progress));

            return true;
        }

        /// <summary>
        /// Checks _data for null, so it still prints after disposal has cleared it.
        /// </summary>
        public override string ToString() =>
            $"AccumulativeBonus{{" +
                (_data == null 
                    ? $"{nameof(_data)}=null"
                    : $"{nameof(type)}=" + type
                      + $", {nameof(activationCost)}=" + activationCost
                      + $", {nameof(_lightningCount)}=" + _lightningCount) +
            $"}}";

        protected override void DoManagedDispose()
        {
            _data = null;
            _iconRes = null;
        }
    }
}
