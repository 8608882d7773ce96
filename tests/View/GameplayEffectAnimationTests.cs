/*
 * Two tests drive gameplay animation code through objects built with Stand, which records each
 * call and answers from a per-method table. The first wraps a GameplayEffectAnimation in a
 * ParallelAnimation with a wait for its "Ready" event. It then fires the captured spine event and
 * completion callback by hand to check when the combined result arrives and when the pooled view
 * is released. The second plays "Walk" on a SpineDirector, then switches its skeleton variant
 * mid-play, and expects the pending callback to get an error.
 */
using System;
using System.Linq;
using Sherlock.Tests.Gameplay;
using Spine.Unity;
using UnityEngine;
using Xunit;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Component.Gameplay.Elements;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Controller.Gameplay;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation;
using Zalrelor.Sherlock.Game.Controller.Localization;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.Sherlock.Game.View.Animation;
using Zalrelor.Sherlock.Game.View.Animation.Spine;
using Zalrelor.Sherlock.Game.View.Gameplay.Animation;
using Zalrelor.Sherlock.Game.View.Iso;
using Zalrelor.UnityCoreLib.Core.Result;
using Zalrelor.UnityCoreLib.Task;

namespace Sherlock.Tests.View
{
    public class GameplayEffectAnimationTests
    {
        [Fact]
        public void EffectPassesItsEventsOnAndGivesItsViewBack()
        {
            // The effect view from the pool: the test raises its spine events and ends its clip.
            Action<string> listener = null;
            DidComplete played = null;
            var animatedView = Stand<IGameplayAnimatedView>.New();
            var animatedViewStand = Stand<IGameplayAnimatedView>.Of(animatedView);
            // The effect hands its event listener to the view; keeping it lets the test raise
            // spine events such as "Ready" itself.
            animatedViewStand.answers["AddEventListener"] = args => { listener = (Action<string>)args[0]; return null; };
            // The second Play argument is the clip's completion callback; calling it later ends
            // the clip as if the animation had finished.
            animatedViewStand.answers["Play"] = args => { played = args[1] as DidComplete; return null; };
            var effectView = Stand<IGameObject<IGameplayAnimatedView>>.New(("get_component", animatedView),
                ("GetComponents", new IAnimationToSoundEffectCoupling[0]));
            var viewFactory = Stand<IGameplayViewFactory>.New(("GetAnimationView", effectView));
            var viewFactoryCalls = Stand<IGameplayViewFactory>.Of(viewFactory).calls;

            var effect = new GameplayEffectAnimation(Stand<IObjectManager>.New(), viewFactory,
                Stand<IGameplaySoundFactory>.New(), Stand<IGameObject>.New(),
                Asset.GameplayAnimation(AnimationId.ComboGrid), AnimationId.ComboGrid, "ComboGridEffect", Vector3.zero);
            // As the factory joins them: the bonus may appear once the effect sends "Ready".
            var ready = new WaitForEventAnimation(effect, "Ready");
            // The combined result stays null until both parts finish, so firing "Ready" alone must
            // not complete it.
            var both = new ParallelAnimation(effect, ready);
            ITaskResult<ITask<object>, object> result = null;
            both.Execute(r => result = r);

            Assert.Equal("ComboGridEffect", animatedViewStand.calls.Single(c => c.name == "Play").args[0]);
            listener("Ready");
            Assert.Null(result);
            // After "Ready" the clip is still playing, so the view must not yet be back in the
            // pool.
            Assert.DoesNotContain(viewFactoryCalls, c => c.name == nameof(IGameplayViewFactory.ReleaseAnimationView));

            // Ending the clip finishes the effect, which completes the parallel animation and
            // releases the view passed out by GetAnimationView.
            played(new Result());

            Assert.NotNull(result);
            Assert.Null(result.error);
            Assert.Same(effectView,
                viewFactoryCalls.Single(c => c.name == nameof(IGameplayViewFactory.ReleaseAnimationView)).args[0]);
        }

        [Fact]
        public void PlayWaitingForItsEndIsToldWhenTheSkeletonVariantChanges()
        {
            // One skeleton per variant, each with a one-second "Walk".
            ISpineSkeletonAnimation Skeleton()
            {
                var data = new SkeletonDataAsset
                {
                    animations = new[] { new SkeletonDataAsset.AnimationInfo { name = "Walk", duration = 1 } }
                };
                var skeleton = SkeletonAnimation.AddToGameObject(new GameObject("Skeleton"), data);
                return new SpineSkeletonAnimation(skeleton, skeleton, new SpineSkeletonAnimationWrapper(skeleton), false, false);
            }

            var plain = Skeleton();
            var red = Skeleton();
            var provider = Stand<ISpineSkeletonProvider>.New(("GetCurrentSkeletonAnimation", null));
            // A null third argument returns the plain skeleton and any other value the red one, so
            // setting a variant swaps skeletons.
            Stand<ISpineSkeletonProvider>.Of(provider).answers["GetSkeletonAnimation"] = args => args[2] == null ? plain : red;
            var director = new SpineDirector(provider);
            IResult<string> result = null;
            // A manager is created only when none exists, so one set earlier in the same process
            // is kept.
            if (LocalizationManager.instance == null) LocalizationManager.SetLocalizationManager(new LocalizationManager());

            director.Play("Walk", IsoDirection.None, r => result = r);
            // The variant changes while the one-second "Walk" is still pending, so its callback
            // must already hold an error.
            director.currentSkeletonVariant = "Red";

            Assert.NotNull(result);
            Assert.NotNull(result.error);
        }
    }
}
