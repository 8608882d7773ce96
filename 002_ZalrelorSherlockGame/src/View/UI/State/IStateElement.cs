namespace Zalrelor.Sherlock.Game.View.UI.State
{
    /// <summary>
    /// Элемент, переключающийся в зависимости от состояния UI-компонента.
    /// </summary>
    public interface IStateElement : IDisplayBehaviour
    {
        /// <summary> Битовая маска для состояний 
        /// UI-компонента, в которых элемент будет отображаться. </summary>
        uint stateMask { get; }

        /// <summary>
        /// Проверяет, нужно ли отображать данный состояние элемента 
        /// при текущем состоянии UI-компонента.
        /// </summary>
        /// <param name="stateFlag">Битовый флаг состояния UI-компонента.</param>
        void SetState(uint stateFlag);
    }
}
