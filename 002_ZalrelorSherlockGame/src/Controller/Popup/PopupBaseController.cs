/*
 * Tracks which popups of one type are open and moves them between an active and an inactive parent
 * layer. Subclasses must call Setup first, since it stores the object manager and layers and
 * creates the list that Show, Hide and IsPopupOpened read. Show parents a popup to the active
 * layer and records it, while Hide parents it back to the inactive layer and forgets it. Each of
 * them throws when the popup is in the wrong state.
 */
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.View.UI;
using Zalrelor.Sherlock.Support.Attribute;
using JetBrains.Annotations;
using System;
using System.Collections.Generic;

namespace Zalrelor.Sherlock.Game.Controller.Popup
{
  public abstract class PopupBaseController<TPopup> : Controller, IPopupBaseController
    where TPopup : class, IUIComponent
  {
    protected IObjectManager _objectManager;
    [DisposeMode(DisposeModeType.Ignore)]
    protected List<TPopup> _openedPopups;
    protected IEntityBehaviour _activeLayer;
    protected IEntityBehaviour _inActiveLayer;

    protected void Setup(
      [NotNull] IObjectManager objectManager,
      [NotNull] IEntityBehaviour activeLayer,
      [NotNull] IEntityBehaviour inActiveLayer)
    {
      this._objectManager = objectManager ?? throw new ArgumentNullException(nameof(objectManager));
      this._activeLayer = activeLayer ?? throw new ArgumentNullException(nameof(activeLayer));
      this._inActiveLayer = inActiveLayer ?? throw new ArgumentNullException(nameof(inActiveLayer));

      _openedPopups = new List<TPopup>();
    }

    protected void Show([NotNull] TPopup popup)
    {
      if (popup == null) { throw new ArgumentNullException(nameof(popup)); }

      // The check runs before any reparenting, so a duplicate Show throws without changing the
      // hierarchy or the list.
      if (_openedPopups.Contains(popup))
      {
        throw new ArgumentException("Attempt to show the popup again!", nameof(popup));
      }

      _objectManager.SetParent(popup, _activeLayer);
      _openedPopups.Add(popup);
    }

    protected void Hide([NotNull] TPopup popup)
    {
      if (popup == null) { throw new ArgumentNullException(nameof(popup)); }

      // Hiding a popup that is not recorded as open throws before the popup is moved.
      if (!_openedPopups.Contains(popup))
      {
        throw new ArgumentException(
          "Attempt to close the window, that has not been shown yet!", nameof(popup));
      }

      _objectManager.SetParent(popup, _inActiveLayer);
      _openedPopups.Remove(popup);
    }

    protected bool IsPopupOpened([NotNull] TPopup popup)
    {
      if (popup == null) { throw new ArgumentNullException(nameof(popup)); }

      return _openedPopups.Contains(popup);
    }

    protected override void DoDispose()
    {
      base.DoDispose();

      this._objectManager = null;
      this._activeLayer = null;
      this._inActiveLayer = null;

      // The list is emptied but kept, and the popups themselves are not disposed here.
      _openedPopups?.Clear();
    }
  }
}
