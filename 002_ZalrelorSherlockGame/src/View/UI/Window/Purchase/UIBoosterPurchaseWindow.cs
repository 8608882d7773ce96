/*
 * Drives the store window for buying one booster product. Setup stores the product and fills the
 * header, description, icon, price and visual state from it, then hooks the buy button. The window
 * closes with Ok when buy is pressed and with Cancel when the close button is pressed. Closing
 * removes the hook and drops the product, and disposal releases every serialized display field.
 */
using System;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.View.UI.Button;
using Zalrelor.Sherlock.Game.View.UI.Image;
using Zalrelor.Sherlock.Game.View.UI.Text;
using Zalrelor.Sherlock.Game.Controller.Localization;
using Zalrelor.Sherlock.Game.Model.Booster;
using Zalrelor.Sherlock.Game.Model.Purchase;
using Zalrelor.Sherlock.Game.View.UI.Interaction;
using Zalrelor.Sherlock.Game.View.UI.Window.Alert;
using Zalrelor.Sherlock.Support.Attribute;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Purchase
{
  /// <summary>
  /// Окно покупки бустера.
  /// </summary>
  public class UIBoosterPurchaseWindow : UIStoreWindowBase<AlertOption>, IUIBoosterPurchaseWindow
  {
    [SerializeField] private UIButtonWithCostField _buyButton;
    [SerializeField] private UIImageField _icon;
    [DisposeMode(DisposeModeType.Required)][SerializeField] private UIWindowHeaderField _headerDisplay;
    [SerializeField] private UITextMeshProField _about;
    [SerializeField] private BoosterPurchaseWindowStateBehaviourField _stateBehaviour;
    
    /// <summary>
    /// Set by Setup and cleared in DoClearOnClosed. The products list is computed from it each time
    /// it is read.
    /// </summary>
    private IBoosterProduct _boosterProduct;
    
    public override SherlockWindow window => SherlockWindow.BoosterPurchase;

    public override IReadOnlyList<IProduct> products => GetProducts(_boosterProduct);
    
    public IUIButton buyButton => _buyButton?.value;

    /// <summary>
    /// Throws on a null product before touching any state. Each display is written only if its
    /// field and value exist, so unassigned ones are skipped. The price text comes from
    /// purchaseItem.price.value, and the state comes from the product's count.
    /// </summary>
    public void Setup(IBoosterProduct boosterProduct)
    {
      if (boosterProduct == null)
        throw new ArgumentNullException(nameof(boosterProduct));
      
      _boosterProduct = boosterProduct;
      
      _headerDisplay?.value?.Apply(it => it.title = LangUtil.GetBoosterName(boosterProduct.type).ToString());
      _about?.value?.Apply(it => it.text = boosterProduct.localizedDesc);
      _icon?.value?.Apply(it => it.resource = boosterProduct.imageRes);
      _buyButton?.value?.Apply(it => it.cost = boosterProduct.purchaseItem.price.value.ToString());
      // The buy callback added here is removed again in DoClearOnClosed.
      _buyButton?.value?.Apply(it => it.AddTriggerCallback(this.OnBuyButtonClicked));
      
      _stateBehaviour?.value?.SetState(boosterProduct.count);
    }

    public override string ToString()
    {
      return $"{nameof(UIBoosterPurchaseWindow)}" + "{" + $"name={name}" + '}';
    }

    protected override void DoClearOnClosed()
    {
      _buyButton?.value?.RemoveTriggerCallback(OnBuyButtonClicked);
      
      _boosterProduct = null;
    }

    protected override void DoManagedDispose()
    {
      _buyButton?.Dispose();
      _buyButton = null;
      
      _icon?.Dispose();
      _icon = null;
      
      _about?.Dispose();
      _about = null;
      
      _stateBehaviour?.Dispose();
      _stateBehaviour = null;
      
      _headerDisplay?.Dispose();
      _headerDisplay = null;
    }

    /// <summary>
    /// The close button reports Cancel and the buy button reports Ok, so the caller can tell which
    /// one ended the window.
    /// </summary>
    protected override void OnCloseButtonClicked(ITrigger trigger)
    {
      Close(AlertOption.Cancel);
    }

    private void OnBuyButtonClicked(ITrigger trigger)
    {
      Close(AlertOption.Ok);
    }
  }
}
