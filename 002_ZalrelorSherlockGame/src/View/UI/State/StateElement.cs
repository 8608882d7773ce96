/*
 * Shows or hides its GameObject by testing a state flag against a serialized but inspector-hidden
 * bitmask, and it also runs in edit mode.
 */
using Entitas.Unity;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI.State
{
    [ExecuteInEditMode]
    public class StateElement : DisposableEntityBehaviour, IStateElement
    {
        [SerializeField, HideInInspector]
        private uint
            _stateMask;

        public uint stateMask
        {
            get { return this._stateMask; }
            set { this._stateMask = value; }
        }

        public bool isSelfActive { get { return this.gameObject.activeSelf; } }
        public bool isActiveInHierarchy => this.gameObject.activeInHierarchy;

        #region IBehaviour
        string IBehaviour.name { get { return this.name; } set { this.name = value; } }
        #endregion

        public virtual void SetState (uint stateFlag)
        {
            // Active only when every bit of stateFlag is in the mask: mask 0b0110 with flag 0b0100
            // shows, with flag 0b1100 hides, and a flag of 0 always shows.
            this.SetActive((this.stateMask & stateFlag) == stateFlag);
        }

        public void SetActive (bool value)
        {
            this.gameObject.SetActive(value);
        }

        protected override void DoManagedDispose()
        {
        }
    }
}
