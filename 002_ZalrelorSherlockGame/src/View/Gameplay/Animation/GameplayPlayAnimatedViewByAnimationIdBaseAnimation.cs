/*
 * Base for animations that play an animated view chosen by an AnimationId. It turns the id and an
 * optional variation into the animation name passed to the base play animation. Each constructor
 * rejects None or undefined ids and keeps the id, and where given the variation, for use after
 * construction. When the base picks no sound, the id is used to look up a matching sound on the
 * animated object. The id and variation are also written into error text, and both are reset on
 * dispose.
 */
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Controller.Audio;
using Zalrelor.Sherlock.Game.Controller.Gameplay;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation;
using Zalrelor.Sherlock.Support.Attribute;
using JetBrains.Annotations;
using System;
using System.ComponentModel;

namespace Zalrelor.Sherlock.Game.View.Gameplay.Animation
{
    public abstract class GameplayPlayAnimatedViewByAnimationIdBaseAnimation : GameplayPlayAnimatedViewAnimation
    {
        private AnimationId _animationId;
        /// <summary>
        /// -1 means "no variation": no suffix is added to the derived name.
        /// </summary>
        private int _variation;

        /// <summary>
        /// Static because the second constructor calls it in its initializer, before an instance
        /// exists. Only negative values other than -1 are skipped as well; 0 still adds a suffix.
        /// Example: SuperComboAppear with variation 2 gives "SuperComboAppear_2", and with
        /// variation -1 gives "SuperComboAppear".
        /// </summary>
        private static string GetAnimationName(AnimationId animationId, int variation)
        {
            var animationName = animationId.ToString();
            if (variation > -1)
                animationName += $"_{variation}";
            return animationName;
        }

        /// <summary>
        /// The given name is played as is; the variation is only stored, for error text.
        /// </summary>
        public GameplayPlayAnimatedViewByAnimationIdBaseAnimation(
            [NotNull] IObjectManager objectManager,
            [NotNull] IGameplaySoundFactory gameplaySoundFactory,
            [NotNull] IGameplayViewFactory gameplayViewFactory,
            AnimationId animationId,
            string animationName,
            int variation = -1,
            string layer = null,
            int? sortingOrder = 0,
            bool ignoreMixing = true)
                : base(objectManager, gameplaySoundFactory, gameplayViewFactory,
                    animationName, layer, sortingOrder, ignoreMixing, false)
        {
            // Runs after the base constructor has already taken the name. It rejects None and any
            // integer cast to AnimationId that is not a declared member.
            if (animationId == AnimationId.None || !Enum.IsDefined(typeof(AnimationId), animationId))
                throw new InvalidEnumArgumentException(
                    nameof(animationId), (int)animationId, typeof(AnimationId));

            _animationId = animationId;
            _variation = variation;
        }

        /// <summary>
        /// Derives the name from the id and variation, then delegates all checks to the first
        /// constructor.
        /// </summary>
        public GameplayPlayAnimatedViewByAnimationIdBaseAnimation(
            [NotNull] IObjectManager objectManager,
            [NotNull] IGameplaySoundFactory gameplaySoundFactory,
            [NotNull] IGameplayViewFactory gameplayViewFactory,
            AnimationId animationId,
            int variation = -1,
            string layer = null,
            int? sortingOrder = 0,
            bool ignoreMixing = true)
                : this(objectManager, gameplaySoundFactory, gameplayViewFactory,
                    animationId, GetAnimationName(animationId, variation), variation,
                    layer, sortingOrder, ignoreMixing)
        {
        }

        /// <summary>
        /// No variation is taken here, so _variation keeps its default of 0 rather than -1.
        /// </summary>
        public GameplayPlayAnimatedViewByAnimationIdBaseAnimation(
            [NotNull] IObjectManager objectManager,
            [NotNull] IGameplaySoundFactory gameplaySoundFactory,
            [NotNull] IGameplayViewFactory gameplayViewFactory,
            AnimationId animationId,
            [NotNull] [NotEmpty] string animationName,
            string layer = null,
            int? sortingOrder = 0,
            bool ignoreMixing = true)
                : base(objectManager, gameplaySoundFactory, gameplayViewFactory,
                    animationName, layer, sortingOrder, ignoreMixing, false)
        {
            if (animationId == AnimationId.None || !Enum.IsDefined(typeof(AnimationId), animationId))
                throw new InvalidEnumArgumentException(
                    nameof(animationId), (int)animationId, typeof(AnimationId));

            _animationId = animationId;
        }

        /// <summary>
        /// The base choice wins. The id-based lookup runs only when the base returns None and the
        /// animated object still exists. That lookup also replaces soundEffectParams.
        /// </summary>
        protected override SoundEffect GetSoundEffect(
            out SoundEffectParams soundEffectParams)
        {
            var soundEffect = base.GetSoundEffect(out soundEffectParams);

            // Производим попытку подобрать звук, соотвествующий AnimationId
            if (soundEffect == SoundEffect.None && !_animatedObject.IsGameObjectDestroyed())
                soundEffect = _animatedObject.GetCorrespondingSoundEffect(
                    _animationId, out soundEffectParams);

            return soundEffect;
        }

        /// <summary>
        /// Example: "Play animation &lt;SuperComboAppear, 2&gt; on animated view &lt;null&gt; at
        /// &lt;...&gt; failed due to ..." when no view is set.
        /// </summary>
        protected override string GetErrorDesc(string reason) => $"Play animation " +
            $"<{_animationId}, {_variation}> on animated view " +
            $"<{_animatedView?.name ?? "null"}> at <{layer}> failed due to {reason}.";

        /// <summary>
        /// The base is disposed first, then the id and variation go back to their empty values.
        /// </summary>
        protected override void DoManagedDispose()
        {
            base.DoManagedDispose();

            _animationId = AnimationId.None;
            _variation = 0;
        }
    }
}
