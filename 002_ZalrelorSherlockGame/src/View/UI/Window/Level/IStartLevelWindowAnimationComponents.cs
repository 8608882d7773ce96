/*
 * Disposable bundle of the character, cloud, heart and content transforms or animations for the
 * start-level window; no member is marked nullable.
 */
using System;
using Zalrelor.Sherlock.Game.View.UI.Animation;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Level
{
    /// <summary>
    /// Компоненты аниматора.
    /// </summary>
    public interface IStartLevelWindowAnimationComponents : IDisposable
    {
        ITransformComponent characterTransform { get; }

        IUIAnimated characterAnimation { get; }

        IUIAnimated cloudAnimation { get; }

        IUIAnimated unlimHeartAnimation { get; }

        IUIAnimated brokenHeartAnimation { get; }

        ITransformComponent contentTransform { get; }
    }
}
