/*
 * Cover component that shows or hides itself by activating its game object. Setting mode moves it
 * under one of its two anchors. Anchors come from serialized fields or from a single SetupAnchors
 * call.
 */
using System;
using Zalrelor.Sherlock.Game.View.UI.Animation;
using JetBrains.Annotations;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI.Cover
{
    [UsedImplicitly]
    public class UICover : UIComponent, IUICover
    {
        [SerializeField]
        private Transform _subAnchor;

        [SerializeField]
        private Transform _topAnchor;

        [SerializeField]
        private CoverMode _mode;

        [SerializeField]
        private UITransformComponentField _transformComponent;

        public Transform subAnchor => _subAnchor;
        public Transform topAnchor => _topAnchor;

        /// <summary>
        /// Reparenting happens only through this setter, so a mode loaded from serialized data
        /// doesn't move the object until mode is set again.
        /// </summary>
        public CoverMode mode
        {
            get => _mode;

            set
            {
                _mode = value;
                UpdateHierarchyPosition();
            }
        }
        
        /// <summary>
        /// Reads the serialized field without a null check, so it throws NullReferenceException if
        /// that field is unassigned.
        /// </summary>
        public ITransformComponent transformComponent => _transformComponent.value;
        
        public UICover() : base()
        {
        }

        public void Show()
        {
            SetActive(true);
        }

        public void Hide()
        {
            SetActive(false);
        }

        /// <summary>
        /// Throws if either anchor is already set, whether by serialized data or an earlier call.
        /// Null arguments are accepted and leave that anchor open for a later call.
        /// </summary>
        public void SetupAnchors(Transform sAnchor, Transform tAnchor)
        {
            if (_subAnchor != null)
            {
                throw new InvalidOperationException("Anchor is seted yet!");
            }

            if (_topAnchor != null)
            {
                throw new InvalidOperationException("Anchor is seted yet!");
            }

            _topAnchor = tAnchor;
            _subAnchor = sAnchor;
        }

        protected override void DoManagedDispose()
        {
            _subAnchor = null;
            _topAnchor = null;
            _transformComponent?.Dispose();
            _transformComponent = null;
        }

        /// <summary>
        /// Show and Cover share the top anchor. Any other mode gives null, which leaves the parent
        /// unchanged.
        /// </summary>
        private Transform GetParentByState(CoverMode state)
        {
            switch (state)
            {
                case CoverMode.Show:
                case CoverMode.Cover:
                    return _topAnchor;
                case CoverMode.Partial:
                    return _subAnchor;
                default:
                    return null;
            }
        }

        private void UpdateHierarchyPosition()
        {
            var parent = GetParentByState(_mode);
            // Skips when there is no target or the object is already under it. One-argument
            // SetParent keeps the world position.
            if (parent != null && gameObject.transform.parent != parent)
            {
                gameObject.transform.SetParent(parent);
            }
        }
    }
}
