/*
 * Extends the iso character view with a variant name that may be null.
 */
using Zalrelor.UnityCoreLib;
using Zalrelor.Sherlock.Game.View.Animation;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.View.Character
{
  public interface IIsoCharacter2DView : IIsoCharacterView
  {
    [CanBeNull]
    string variantName { get; }
  }
}
