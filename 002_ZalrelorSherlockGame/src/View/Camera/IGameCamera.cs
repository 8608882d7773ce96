namespace Zalrelor.Sherlock.Game.View.Camera
{
    /// <summary>
    /// Камера игрового экрана.
    /// </summary>
    public interface IGameCamera : ICameraDisplay
    {
    }
}
