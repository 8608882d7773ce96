/*
 * Presents the investigation reward window. It exposes its glow, present, title, prize and
 * close-label parts, the rays colour and the reward layout as interfaces for outside code to
 * animate. Setup fills its prize list from a read-only list. Nothing is cleared when the window
 * closes; on dispose each held field is disposed and released.
 */
namespace Zalrelor.Sherlock.Game.View.UI.Window.Prize
{
    using System;
    using System.Collections.Generic;
    using Zalrelor.Sherlock.Game.Model.Prize;
    using Zalrelor.Sherlock.Game.View.UI.Animation;
    using UnityEngine;
    using Zalrelor.Sherlock.Game.View.UI.Layout;

    public class UIInvestigationRewardWindow : UIWindow<object>, IUIInvestigationRewardWindow
    {
        [SerializeField]
        PrizeDataGroupField _dataGroupView;

        [SerializeField]
        UISpineAnimatedField _glowAnimation;

        [SerializeField]
        UISpineAnimatedField _presentAnimation;

        [SerializeField]
        UITransformComponentField _titleTransform;

        [SerializeField]
        UITransformComponentField _prizesTransform;

        [SerializeField]
        UITransformComponentField _closeLabelTransform;

        [SerializeField]
        UISpineAnimatedColorField _glowColor;

        [SerializeField]
        UIHorizontalLayoutGroupField _rewardLayoutGroup;

        /// <summary>
        /// Identifies this window as InvestigationReward among the window kinds.
        /// </summary>
        public override SherlockWindow window => SherlockWindow.InvestigationReward;

        /// <summary>
        /// Each accessor returns null when its field was never set.
        /// </summary>
        public IUIAnimated glowAnimation => _glowAnimation?.value;

        public IUIAnimated presentAnimation => _presentAnimation?.value;

        public ITransformComponent titleAnimated => _titleTransform?.value;

        public ITransformComponent prizesAnimated => _prizesTransform?.value;

        public ITransformComponent closeLabelAnimated => _closeLabelTransform?.value;

        public IUISpineAnimatedColor raysColor => _glowColor?.value;

        public IUILayoutGroup rewardLayoutGroup => _rewardLayoutGroup?.value;

        public void Setup(IReadOnlyList<IPrize> dataProvider)
        {
            // A null list throws; an empty list is passed on to the data group unchanged.
            if (dataProvider == null)
                throw new ArgumentNullException(nameof(dataProvider));

            // Without a prize data group the list is accepted but not shown.
            _dataGroupView?.value?.SetDataProvider(dataProvider);
        }

        /// <inheritdoc/>
        public override string ToString()
        {
            return $"{nameof(UIInvestigationRewardWindow)}{{name={name}}}";
        }

        /// <summary>
        /// Closing leaves the prize list and the animated parts as they are.
        /// </summary>
        protected override void DoClearOnClosed() { }

        /// <summary>
        /// Every serialized field is disposed and then set to null, so the accessors return null
        /// afterwards.
        /// </summary>
        protected override void DoManagedDispose()
        {
            _dataGroupView?.Dispose();
            _dataGroupView = null;

            _glowAnimation?.Dispose();
            _glowAnimation = null;

            _presentAnimation?.Dispose();
            _presentAnimation = null;

            _titleTransform?.Dispose();
            _titleTransform = null;

            _prizesTransform?.Dispose();
            _prizesTransform = null;

            _closeLabelTransform?.Dispose();
            _closeLabelTransform = null;

            _rewardLayoutGroup?.Dispose();
            _rewardLayoutGroup = null;

            _glowColor?.Dispose();
            _glowColor = null;
        }
    }
}
