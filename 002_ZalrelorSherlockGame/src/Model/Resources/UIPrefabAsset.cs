/*
 * Describes a UI prefab by the given name, with the prefab extension.
 */
using Zalrelor.Sherlock.Support.Attribute;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Model.Resources
{
  public class UIPrefabAsset : Asset
  {
    public UIPrefabAsset([NotNull, NotEmpty] string hintName)
      : base(AssetType.UIPrefab, hintName, "prefab")
    {
    }
  }
}
