/*
 * Shows a store window selling an extended kit of moves, together with the level's goals and the
 * kit's booster and bonus icons. Setup builds one AddMovesKitIcon per booster and bonus type. It
 * then picks a layout by that count: no icons, a single-icon group or a multi-icon group, each
 * selected through the state behaviour. It also fills the goals group and the buy button price.
 * AddMovesKitIcon is the small model each icon renderer receives.
 */
using System;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Model;
using Zalrelor.Sherlock.Game.Model.Goal;
using Zalrelor.Sherlock.Game.Model.KitOfMovesExtended;
using Zalrelor.Sherlock.Game.Model.Purchase;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.Sherlock.Game.View.Component.Data;
using Zalrelor.Sherlock.Game.View.UI.Button;
using Zalrelor.Sherlock.Game.View.UI.State;
using Zalrelor.Sherlock.Game.View.UI.Window.Level;
using Zalrelor.Sherlock.Game.View.UI.Window.Moves;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Core.Exception;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Moves
{
    public class UIAddMovesWindow : UIStoreWindowBase<object>, IUIAddMovesWindow
    {
        public override SherlockWindow window
        {
            get { return SherlockWindow.AddMoves; }
        }

        public override IReadOnlyList<IProduct> products
        {
            get
            {
                return GetProducts(_product);
            }
        }

        public IUIButtonWithCost buyButton
        {
            get { return _buyButton?.value; }
        }

        public void Setup(IKitOfMovesExtendedProduct product, IReadOnlyList<IGoal> goals)
        {
            if (product == null)
                throw new ArgumentNullException("product");

            // An empty goal list is rejected as well as null, so the goals group is always given
            // at least one goal.
            if (goals == null || goals.Count == 0)
                throw new ArgumentNullOrEmptyException("goals", goals);

            _product = product;

            // The icon count is the sum of both type arrays, with a missing array counting as
            // zero. For example, 2 booster types and 1 bonus type give 3 icons, which the loop
            // reads from product.icons[0] to product.icons[2], so icons must hold at least that
            // many entries.
            var boostersCount = product.listBoosterTypes?.Length ?? 0;
            boostersCount += product.listBonusTypes?.Length ?? 0;

            var boosterIconModels = new AddMovesKitIcon[boostersCount];
            if (boostersCount > 0)
            {
                for (var i = 0; i < boostersCount; i++)
                {
                    boosterIconModels[i] = new AddMovesKitIcon(product.icons[i]);
                }
            }

            // Layout by count: 0 selects the booster-free state and 1 fills the single group. Any
            // count of 2 or more fills the multi group under the TwoBoosters state, so 3 icons
            // also land there. The group that is not chosen receives no data.
            switch (boostersCount)
            {
                case 0:
                    _stateBehaviour?.value?.SetState(AddMovesWindowState.WithoutBoosters);
                    break;
                case 1:
                    _oneBoosterGroup?.value?.SetDataProvider(boosterIconModels);
                    _stateBehaviour?.value?.SetState(AddMovesWindowState.OneBooster);
                    break;
                default:
                    _multiplyBoostersGroup?.value?.SetDataProvider(boosterIconModels);
                    _stateBehaviour?.value?.SetState(AddMovesWindowState.TwoBoosters);
                    break;
            }

            _goalsDataGroup?.value?.SetDataProvider(goals);

            if (_buyButton?.value != null)
            {
                _buyButton.value.price = product.purchaseItem.price;
            }
        }

        public override string ToString()
        {
            return "UIAddMovesWindow{name=" + name + "}";
        }

        /// <summary>
        /// Only the product is dropped here; the groups' data providers are left as Setup set them.
        /// </summary>
        protected override void DoClearOnClosed()
        {
            _product = null;
        }

        protected override void DoManagedDispose()
        {
            _buyButton?.Dispose();
            _buyButton = null;

            _oneBoosterGroup?.Dispose();
            _oneBoosterGroup = null;

            _multiplyBoostersGroup?.Dispose();
            _multiplyBoostersGroup = null;

            _stateBehaviour?.Dispose();
            _stateBehaviour = null;

            _goalsDataGroup?.Dispose();
            _goalsDataGroup = null;
        }

        [SerializeField]
        private UIButtonWithCostField _buyButton;

        [SerializeField]
        private StartLevelWindowGoalDataGroupField _goalsDataGroup;

        [SerializeField]
        private UIAddMovesBoosterDataGroupField _oneBoosterGroup;

        [SerializeField]
        private UIAddMovesBoosterDataGroupField _multiplyBoostersGroup;

        [SerializeField]
        private AddMovesWindowStateBehaviourField _stateBehaviour;

        private IKitOfMovesExtendedProduct _product;

        string IBehaviour.name
        {
            get { return base.name; }
            set { base.name = value; }
        }
    }

    /// <summary>
    /// Model holding one sprite resource for a booster or bonus icon. The resource is set at
    /// construction and can be swapped through the property.
    /// </summary>
    public class AddMovesKitIcon : Model.Model, IIconModel
    {
        private IResource<ISprite> _iconRes;

        public AddMovesKitIcon(IResource<ISprite> resource)
        {
            _iconRes = resource;
        }

        public IResource<ISprite> iconRes
        {
            get { return _iconRes; }
            set { _iconRes = value; }
        }

        public override string ToString()
        {
            return "AddMovesKitIcon{" + "}";
        }

        /// <summary>
        /// Drops the reference only; the resource itself is not disposed here.
        /// </summary>
        protected override void DoManagedDispose()
        {
            _iconRes = null;
        }
    }
}
