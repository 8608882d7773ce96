/*
 * Disposable bundle of the panel and character transforms plus the character animation that the
 * level goals window animates.
 */
using System;
using Zalrelor.Sherlock.Game.View.UI.Animation;

namespace Zalrelor.Sherlock.Game.View.UI.Window.LevelGoals
{
    /// <summary>
    /// Компоненты аниматора.
    /// </summary>
    public interface ILevelGoalsWindowAnimationComponents : IDisposable
    {
        ITransformComponent panelTransform { get; }
        ITransformComponent characterTransform { get; }
        IUIAnimated characterAnimation { get; }
    }
}
