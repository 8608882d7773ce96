/*
 * A sprite-in-sheet asset that is also localized and carries an atlas sub-path.
 */
using Zalrelor.UnityCoreLib.Core;

namespace Zalrelor.Sherlock.Game.Model.Resources
{
  public interface ISpiteInLocalizedSheetAsset : ISpriteInSheetAsset, ILocalizedAsset
  {
    string atlasSubPath { get; }
  }
}
