/*
 * Describes an asset tied to a mission number held as a ushort.
 */
using Zalrelor.UnityCoreLib;
using Zalrelor.UnityCoreLib.Core;

namespace Zalrelor.Sherlock.Game.Model.Resources
{
  public interface IMissionIconAsset : IAsset, IStringRepresentable
  {
    ushort mission { get; }
  }
}
