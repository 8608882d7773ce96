using Zalrelor.UnityCoreLib.Task;

namespace Zalrelor.Sherlock.Game.View.Animation
{
    /// <summary>
    /// Анимация: задача, которую запускают, прерывают и ждут как любую другую.
    /// </summary>
    public interface IAnimation : ITask<object>
    {
    }
}
