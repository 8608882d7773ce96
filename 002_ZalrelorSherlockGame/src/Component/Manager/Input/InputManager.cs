/*
 * Checks each frame whether the pointer is over a 2D collider that carries a given component.
 * While the left mouse button is held, it casts a zero-length 2D ray at the main camera's world
 * point under the cursor. If the collider hit has the component, it returns the hit point;
 * otherwise it returns zero and false.
 */
using JetBrains.Annotations;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Component.Manager.Input
{
    public class InputManager : MonoBehaviour, IInputManager
    {
        public bool GetPointerClick<TComponent>(out Vector3 position) where TComponent : UnityEngine.Component
        {
            if (UnityEngine.Input.GetMouseButton(0))
            {
                var cam = UnityEngine.Camera.main;
                if (cam != null)
                {
                    // A zero direction tests only the point under the cursor; 100 is the distance
                    // limit passed to Physics2D.
                    var hit = Physics2D.Raycast(cam.ScreenToWorldPoint(UnityEngine.Input.mousePosition),
                        Vector2.zero, 100);
                    var col = hit.collider;
                    if (col != null && col.GetComponent<TComponent>() != null)
                    {
                        position = hit.point;
                        Zalrelor.UnityCoreLib.Core.Logger.ULog.Warn("Hit at position: " + position);
                        return true;
                    }
                }
            }

            position = Vector3.zero;
            return false;
        }

        private void Update()
        {
            // The result is discarded, so this call's only effect is the warning log on a hit.
            GetPointerClick<BoxCollider2D>(out _);
        }
    }
}
