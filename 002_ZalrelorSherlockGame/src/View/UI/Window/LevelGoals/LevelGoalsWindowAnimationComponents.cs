/*
 * Holds the panel transform, the character transform and the character Spine animation handles for
 * the level-goals window, and exposes them through ILevelGoalsWindowAnimationComponents. The
 * properties unwrap each serialized wrapper with ?.. Dispose disposes and then nulls all three
 * wrappers, so later reads return null.
 */
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.Sherlock.Game.View.UI.Animation;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI.Window.LevelGoals
{
    [System.Serializable]
    public class LevelGoalsWindowAnimationComponents : ILevelGoalsWindowAnimationComponents
    {
        [SerializeField, DisposeMode(DisposeModeType.Required)] private UITransformComponentField _panelTransform = default;
        [SerializeField, DisposeMode(DisposeModeType.Required)] private UITransformComponentField _characterTransform = default;
        [SerializeField, DisposeMode(DisposeModeType.Required)] private UISpineAnimatedField _characterAnimation = default;

        public ITransformComponent panelTransform => _panelTransform?.value;
        public ITransformComponent characterTransform => _characterTransform?.value;
        public IUIAnimated characterAnimation => _characterAnimation?.value;

        /// <summary>
        /// A second call finds every field null and does nothing.
        /// </summary>
        public void Dispose()
        {
            _panelTransform?.Dispose();
            _panelTransform = null;

            _characterTransform?.Dispose();
            _characterTransform = null;

            _characterAnimation?.Dispose();
            _characterAnimation = null;
        }
    }
}
