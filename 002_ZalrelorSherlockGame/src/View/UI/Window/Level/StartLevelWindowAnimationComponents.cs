/*
 * Holds the inspector-assigned character, cloud, heart and content handles that the start-level
 * window animates, and exposes them through IStartLevelWindowAnimationComponents. Each property
 * reads its wrapper's value through ?.. Dispose disposes and then nulls all six wrappers, so
 * afterwards every property returns null and a repeated Dispose call does nothing.
 */
using System;
using Zalrelor.Sherlock.Game.View.UI.Animation;
using Zalrelor.Sherlock.Support.Attribute;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Level
{
    [Serializable]
    public class StartLevelWindowAnimationComponents : IStartLevelWindowAnimationComponents
    {
        [SerializeField, DisposeMode(DisposeModeType.Required)] private UITransformComponentField _characterTransform = default;
        [SerializeField, DisposeMode(DisposeModeType.Required)] private UISpineAnimatedField _characterAnimation = default;
        [SerializeField, DisposeMode(DisposeModeType.Required)] private UISpineAnimatedField _cloudAnimation = default;
        [SerializeField, DisposeMode(DisposeModeType.Required)] private UISpineAnimatedField _unlimHeartAnimation = default;
        [SerializeField, DisposeMode(DisposeModeType.Required)] private UISpineAnimatedField _brokenHeartAnimation = default;
        [SerializeField, DisposeMode(DisposeModeType.Required)] private UITransformComponentField _contentTransform = default;

        /// <summary>
        /// These return null, rather than throwing, whenever a wrapper is missing or has been
        /// disposed.
        /// </summary>
        public ITransformComponent characterTransform => _characterTransform?.value;
        public IUIAnimated characterAnimation => _characterAnimation?.value;
        public IUIAnimated cloudAnimation => _cloudAnimation?.value;
        public IUIAnimated unlimHeartAnimation => _unlimHeartAnimation?.value;
        public IUIAnimated brokenHeartAnimation => _brokenHeartAnimation?.value;
        public ITransformComponent contentTransform => _contentTransform?.value;

        /// <summary>
        /// Each wrapper is disposed before its field is cleared. Some lines use this. and some do
        /// not, which makes no difference because all six are instance fields of this object.
        /// </summary>
        public void Dispose()
        {
            this._characterTransform?.Dispose();
            this._characterTransform = null;

            this._characterAnimation?.Dispose();
            this._characterAnimation = null;

            this._cloudAnimation?.Dispose();
            this._cloudAnimation = null;

            _unlimHeartAnimation?.Dispose();
            _unlimHeartAnimation = null;

            _brokenHeartAnimation?.Dispose();
            _brokenHeartAnimation = null;

            this._contentTransform?.Dispose();
            this._contentTransform = null;
        }
    }
}
