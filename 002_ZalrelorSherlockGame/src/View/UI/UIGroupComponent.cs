/*
 * Controls whether a UI subtree takes pointer input by using a CanvasGroup's blocksRaycasts flag.
 * The component is interactable while no CanvasGroup has been created.
 */
using Zalrelor.Sherlock.Game.Component;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI
{
    public abstract class UIGroupComponent : UIComponent, IUIGroupComponent
    {
        public bool interactable
        {
            get { return _canvasGroup == null || _canvasGroup.blocksRaycasts; }
            set 
            {
                // Setting the current value returns early. This means setting true never adds a
                // CanvasGroup.
                if (interactable == value)
                    return;

                // The CanvasGroup is added only when the value first changes, and it is reused
                // after that.
                if (_canvasGroup == null)
                    _canvasGroup = gameObject.AddComponent<CanvasGroup>();

                _canvasGroup.blocksRaycasts = value;
            }
        }

        private CanvasGroup _canvasGroup;
    }
}
