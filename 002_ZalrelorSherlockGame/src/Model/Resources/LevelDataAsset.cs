/*
 * Describes one level-data file by layer and level number and builds its asset name from them.
 */
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Model.Resources
{
  public class LevelDataAsset : Asset, ILevelDataAsset
  {
    private readonly LevelDataLayer _layer;
    private readonly int _level;

    public int level => _level;
    public LevelDataLayer layer => _layer;

    private static int GetLayerIndex(LevelDataLayer layer)
    {
      // Layer value 0 is rejected and the rest shift down by one. For example, layer value 2 with
      // level 15 gives Level_1_15.
      if ((int) layer == 0)
        throw new System.ArgumentOutOfRangeException("layer");

      return (int) layer - 1;
    }

    public LevelDataAsset(LevelDataLayer layer, int level)
        : base(AssetType.LevelData, "Level_" + GetLayerIndex(layer) + "_" + level,
            AssetExtension.GetLevelDataExtension())
    {
      _layer = layer;
      _level = level;
    }
  }
}
