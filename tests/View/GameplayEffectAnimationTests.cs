using System;
using System.Linq;
using Sherlock.Tests.Gameplay;
using UnityEngine;
using Xunit;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Component.Gameplay.Elements;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Controller.Gameplay;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.Sherlock.Game.View.Animation;
using Zalrelor.Sherlock.Game.View.Gameplay.Animation;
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
            animatedViewStand.answers["AddEventListener"] = args => { listener = (Action<string>)args[0]; return null; };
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
            var both = new ParallelAnimation(effect, ready);
            ITaskResult<ITask<object>, object> result = null;
            both.Execute(r => result = r);

            Assert.Equal("ComboGridEffect", animatedViewStand.calls.Single(c => c.name == "Play").args[0]);
            listener("Ready");
            Assert.Null(result);
            Assert.DoesNotContain(viewFactoryCalls, c => c.name == nameof(IGameplayViewFactory.ReleaseAnimationView));

            played(new Result());

            Assert.NotNull(result);
            Assert.Null(result.error);
            Assert.Same(effectView,
                viewFactoryCalls.Single(c => c.name == nameof(IGameplayViewFactory.ReleaseAnimationView)).args[0]);
        }
    }
}
