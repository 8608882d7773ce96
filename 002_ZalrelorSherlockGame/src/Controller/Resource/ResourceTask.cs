/*
 * Base task types for resource work: they report errors under the resource error code domain and
 * log in the Resources section. The non-generic variant fixes the result type to object.
 */
using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Data;
using Zalrelor.Sherlock.Game.Controller.Video;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.UnityCoreLib.Task;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Controller.Resource
{
    public abstract class ResourceTask<TResultData> : TaskBase<TResultData>
    {
        protected override string errorDomain
        {
            get { return ResourceErrorCode.domain; }
        }

        protected override LogSection defaultLogSection
        {
            get { return LogSection.Resources; }
        }
    }

    public abstract class ResourceTask : ResourceTask<object> { }
}
