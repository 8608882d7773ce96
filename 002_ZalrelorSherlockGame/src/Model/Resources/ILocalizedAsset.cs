/*
 * Describes an asset tied to one language that can also render itself as a string.
 */
using Zalrelor.Sherlock.Game.Controller.Localization;
using Zalrelor.UnityCoreLib.Core;

namespace Zalrelor.Sherlock.Game.Model.Resources
{
  public interface ILocalizedAsset : IAsset, IStringRepresentable
  {
    /// <summary>
    /// Язык.
    /// </summary>
    Language language { get; }
  }
}
