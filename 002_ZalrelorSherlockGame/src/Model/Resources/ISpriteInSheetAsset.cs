using Zalrelor.UnityCoreLib.Core;

namespace Zalrelor.Sherlock.Game.Model.Resources
{
  /// <summary>
  /// Sprite located by name inside a sprite sheet (atlas).
  /// </summary>
  public interface ISpriteInSheetAsset : IAsset, IStringRepresentable
  {
    /// <summary>
    /// Имя спрайта в атласе.
    /// </summary>
    string spriteName { get; }
  }
}
