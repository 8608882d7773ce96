/*
 * Abstract base for animation tasks. It is a TaskBase whose errors use the animation error domain
 * and whose log output goes to the Animation log section. Concrete animations supply the actual
 * task work.
 */
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Controller.Animation;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.Localization;
using Zalrelor.Sherlock.Game.View.Animation.Spine;
using Zalrelor.Sherlock.Game.View.Iso;
using Zalrelor.UnityCoreLib.Core.Result;
using Zalrelor.UnityCoreLib.Core.Logger;
using UnityEngine;
using Zalrelor.UnityCoreLib.Task;
using Zalrelor.Sherlock.Game.Util;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.Controller;

namespace Zalrelor.Sherlock.Game.View.Animation
{
    public abstract class Animation : TaskBase, IAnimation
    {
        protected override string errorDomain => AnimationErrorCode.domain;

        protected override LogSection defaultLogSection => LogSection.Animation;
    }
}
