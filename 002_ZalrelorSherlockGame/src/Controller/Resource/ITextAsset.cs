/*
 * Exposes an asset's contents as a text string.
 */
namespace Zalrelor.Sherlock.Game.Controller.Resource
{
    public interface ITextAsset
    {
        string text { get; }
    }
}
