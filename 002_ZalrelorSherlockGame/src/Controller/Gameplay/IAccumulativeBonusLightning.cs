namespace Zalrelor.Sherlock.Game.Controller.Gameplay
{
    /// <summary>
    /// Лайтинга для заряда накопительного бонуса.
    /// </summary>
    public interface IAccumulativeBonusLightning
    {
        /// <summary>
        /// Hides the head part of the lightning used for charging the accumulative bonus.
        /// </summary>
        void HideHead();
    }
}
