/*
 * Store window that lists coin packs. Setup hands a renderer factory and a product list to the
 * coin pack data group, which builds the rows, and the purchase context is forwarded to the same
 * group. The list is exposed as products until the window closes. Disposal detaches the factory
 * and provider from the group before releasing it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using JetBrains.Annotations;
using Zalrelor.UnityCoreLib.Core.Result;
using Zalrelor.UnityCoreLib.Core.Logger;
using Zalrelor.Sherlock.Game.Controller.Purchase;
using Zalrelor.Sherlock.Game.Model.Bank;
using Zalrelor.Sherlock.Game.View.Component.Data;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Model;
using Zalrelor.Sherlock.Game.Model.Product;
using Zalrelor.Sherlock.Game.Model.Purchase;
using Zalrelor.Sherlock.Game.Util;
using Zalrelor.Sherlock.Game.View.UI.Button;
using Zalrelor.Sherlock.Game.View.UI.Text;
using Zalrelor.Sherlock.Game.View.UI.Interaction;
using Zalrelor.Sherlock.Support.Attribute;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Bank
{
    public class UIBankWindow :
        UIStoreWindowBase<object>,
        IUIBankWindow
    {
        [SerializeField]
        private CoinPackDataGroupField _coinPackDataGroup;

        /// <summary>
        /// Must be set through dataRendererFactory before Setup, which throws otherwise.
        /// </summary>
        private IDataRendererFactory<ICoinPackProduct> _rendererFactory;
        [CanBeNull]
        private IModelList<ICoinPackProduct> _dataProvider;

        public override SherlockWindow window => SherlockWindow.Bank;
        /// <summary>
        /// Null before Setup and after the window closes.
        /// </summary>
        public override IReadOnlyList<IProduct> products => _dataProvider;

        public ICoinPackDataGroup coinPackDataGroup
        {
            get => _coinPackDataGroup?.value;
            set
            {
                if (_coinPackDataGroup == null) _coinPackDataGroup = new CoinPackDataGroupField();
                else throw new InvalidOperationException("Coin pack data group display already set");
                _coinPackDataGroup.value = value;
            }
        }

        public IDataRendererFactory<ICoinPackProduct> dataRendererFactory
        {
            get => _rendererFactory;
            set => _rendererFactory = value;
        }

        /// <summary>
        /// Write-only; passes the context straight to the group and does nothing if no group is
        /// set.
        /// </summary>
        public IPurchaseDataContext context
        {
            set => coinPackDataGroup?.SetContext(value);
        }

        public void Setup(IModelList<ICoinPackProduct> dataProvider)
        {
            // The factory is checked first, so a failed call leaves the provider and group
            // untouched.
            var rendererFactory = _rendererFactory;
            if (rendererFactory == null)
                throw new InvalidOperationException("Data renderer factory is not set");

            // The provider is stored even when no group exists, so products still reflects it.
            _dataProvider = dataProvider;
            var group = this.coinPackDataGroup;
            if (group != null)
            {
                group.SetDataRendererFactory(rendererFactory);
                group.SetDataProvider(dataProvider);
            }
        }

        public override string ToString() => "UIBankWindow{name=" + this.name + "}";

        protected override void DoClearOnClosed()
        {
            _dataProvider = null;
        }

        protected override void DoManagedDispose()
        {
            var group = this.coinPackDataGroup;
            if (group != null)
            {
                // Factory and provider are detached from the group before its field is disposed,
                // since the getter returns null afterwards.
                group.SetDataRendererFactory(null);
                group.SetDataProvider(null);
            }

            _coinPackDataGroup?.Dispose();
            _coinPackDataGroup = null;

            _rendererFactory = null;
        }
    }
}
