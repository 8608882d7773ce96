/*
 * Base MonoBehaviour view that exposes transform position and rotation and its GameObject's active
 * state through IView. SetActive changes the object and calls the ActiveDidChange hook only when
 * the self-active state really differs. Disposal reactivates the object, which fires the hook if
 * it was inactive, and stops its coroutines.
 */
using System.Diagnostics.CodeAnalysis;
using Entitas;
using Zalrelor.Sherlock.Game.Component;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View
{
    [DisallowMultipleComponent]
    public class View : DisposableEntityBehaviour, IView
    {
        /// <summary>
        /// Explicit implementation that maps IBehaviour.name straight onto the Unity object's name.
        /// </summary>
        string IBehaviour.name { get { return base.name; } set { base.name = value; } }

        public Vector3 position { get { return this.transform.position; } set { this.transform.position = value; } }
        /// <summary>
        /// Virtual so subclasses can map rotation onto something other than the root transform.
        /// </summary>
        public virtual Quaternion rotation { get { return this.transform.rotation; } set { this.transform.rotation = value; } }

        public bool isSelfActive { get { return gameObject.activeSelf; } }
        public bool isActiveInHierarchy { get { return gameObject.activeInHierarchy; } }

        public void SetActive(bool value)
        {
            // Checks activeSelf rather than activeInHierarchy, so a child under an inactive parent
            // still counts as active here.
            if (this.isSelfActive != value)
            {
                this.gameObject.SetActive(value);
                this.ActiveDidChange();
            }
        }

        public override string ToString()
        {
            return "View{name=" + this.name + "}";
        }

        protected virtual void ActiveDidChange()
        {
        }

        protected override void DoManagedDispose()
        {
            // Goes through SetActive, so the hook runs only if the object was inactive.
            SetActive(true);
            StopAllCoroutines();
        }
    }
}
