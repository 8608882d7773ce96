using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.Model.Investigation;
using Zalrelor.Sherlock.Game.View.UI.Interaction;

namespace Zalrelor.Sherlock.Game.View.UI.Hint.Mission
{
    /// <summary>
    /// View всплывающей подсказки о новой миссии на локации
    /// </summary>
    public interface IUINewMissionHint : IUIHint, IDisposableUIComponent, IAlphaObject
    {
        /// <summary>
        /// Отвечает за обработку клика по подсказке
        /// </summary>
        ITrigger clickTrigger { get; }

        /// <summary>
        /// Настраивает View в соответствии с новой миссией
        /// </summary>
        /// <param name="mission">Миссия</param>
        void Setup([NotNull] IMission mission);
    }
}
