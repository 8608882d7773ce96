/*
 * Kinds of icon asset: community, booster and accumulative bonus.
 */
namespace Zalrelor.Sherlock.Game.Model.Resources
{
  public enum IconAssetType
  {
    Community,
    Booster,
    AccumulativeBonus
  }
}
