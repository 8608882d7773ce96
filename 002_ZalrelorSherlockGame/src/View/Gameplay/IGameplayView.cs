namespace Zalrelor.Sherlock.Game.View.Gameplay
{
    /// <summary>
    /// Представление на игровом экране.
    /// </summary>
    public interface IGameplayView : IDisposableEntityBehaviour
    {
    }
}
