/*
 * Describes a purchasable booster: a purchase item passed to the IconProduct base, plus the
 * booster type, a count, the level that unlocks it and a localized description. isAvailable is
 * computed on every read as player.level + 1 >= availabilityLevel, so it follows the player's
 * progress without any update call; with availabilityLevel 5, a player at level 4 already
 * qualifies, one at level 3 does not. The image resource is optional and may be assigned after
 * construction.
 */
using System;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Model.Player;
using Zalrelor.Sherlock.Game.Model.Product;
using Zalrelor.Sherlock.Game.Model.Purchase;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Core.Exception;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Model.Booster
{
    public class BoosterProduct : IconProduct, IBoosterProduct
    {
        private IPlayer _player;

        private BoosterType _type;
        private int _count;
        private int _availabilityLevel;
        private string _localizedDesс;
        private IResource<ISprite>? _imageRes;

        public BoosterProduct(
            [NotNull] IPurchaseItem item,
            [NotNull] IPlayer player,
            BoosterType type,
            int count,
            int availabilityLevel,
            [NotNull] [NotEmpty] string localizedDesс) : base(item)
        {
            // The base constructor has already received item by the time this check runs.
            if (item == null)
            {
                throw new ArgumentNullException(nameof(item));
            }

            if (player == null)
            {
                throw new ArgumentNullException(nameof(player));
            }

            // An empty description is rejected as well as a null one.
            if (string.IsNullOrEmpty(localizedDesс))
            {
                throw new ArgumentNullOrEmptyException(nameof(localizedDesс), localizedDesс);
            }

            _player = player;
            _type = type;
            _count = count;
            _availabilityLevel = availabilityLevel;
            _localizedDesс = localizedDesс;
        }

        /// <inhertitdoc></inhertitdoc>
        public int count => _count;

        /// <inhertitdoc></inhertitdoc>
        public BoosterType type => _type;

        /// <inhertitdoc></inhertitdoc>
        public bool isAvailable => _player.level + 1 >= availabilityLevel;

        /// <inhertitdoc></inhertitdoc>
        public int availabilityLevel => _availabilityLevel;

        /// <inhertitdoc></inhertitdoc>
        public string localizedDesc => _localizedDesс;

        /// <inhertitdoc></inhertitdoc>
        public IResource<ISprite>? imageRes 
        {
            get => _imageRes;
            set => _imageRes = value;
        }

        /// <inhertitdoc></inhertitdoc>
        public override string ToString()
        {
            return
                $"BoosterProduct{{purchaseItem={purchaseItem?.ToString() ?? "null"}, type={type}, count={count}, availabilityLevel={availabilityLevel}}}";
        }

        protected override void DoManagedDispose()
        {
            base.DoManagedDispose();
            
            // Once the player reference is dropped, isAvailable has nothing to read the level
            // from, so it must not be used after disposal.
            _player = null!;
            _count = 0;
            _availabilityLevel = 0;
            _type = BoosterType.None;
            _localizedDesс = null!;
        }
    }
}
