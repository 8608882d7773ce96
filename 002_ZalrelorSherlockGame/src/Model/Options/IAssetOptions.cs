namespace Zalrelor.Sherlock.Game.Model.Options
{
    /// <summary>
    /// Параметры ресурсов.
    /// </summary>
    public interface IAssetOptions
    {
        /// <summary>
        /// Base address that asset paths are resolved against.
        /// </summary>
        string assetsBaseUrl { get; }
    }
}
