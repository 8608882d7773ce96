using System;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Component.Physics;
using Zalrelor.Sherlock.Game.View.UI.Interaction;
using Zalrelor.UnityCoreLib.Core.Logger;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI.Raycast
{
    public class UIRaycastInterceptingArea : ClickableArea, IUIRaycastInterceptingArea
    {
        public ICollider2D targetCollider { get; set; }
        
        public bool isEnabled
        {
            get => enabled;
            set => enabled = value;
        }

        /// <summary>
        /// Returns true only when the ray does not hit the target collider, so touches over that
        /// collider pass through this area and all others are blocked.
        /// </summary>
        public bool IsRaycastLocationValid(Vector2 sp, UnityEngine.Camera eventCamera)
        {
            var col = targetCollider?.GetCollider();
            // Without a collider nothing is blocked here: the check returns false and a warning is
            // logged.
            if (col == null)
            {
                ULog.Warn("targetCollider is not set!");
                return false;
            }

            var hit = Physics2D.GetRayIntersection(RectTransformUtility.ScreenPointToRay(eventCamera, sp));
            return !(hit.collider == col);
        }
    }
    
    [Serializable]
    public class UIRaycastInterceptingAreaField : SerializableField<UIRaycastInterceptingArea, IUIRaycastInterceptingArea>
    {
    }
}
