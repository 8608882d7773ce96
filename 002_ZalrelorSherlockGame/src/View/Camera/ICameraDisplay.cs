namespace Zalrelor.Sherlock.Game.View.Camera
{
    /// <summary>
    /// Камера на сцене, которую можно включать и выключать.
    /// </summary>
    public interface ICameraDisplay : ICamera, IDisplayBehaviour
    {
    }
}
