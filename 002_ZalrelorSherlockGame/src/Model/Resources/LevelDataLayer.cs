/*
 * Level data layers; None is the zero value and Default is the only other.
 */
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Model.Resources
{
  public enum LevelDataLayer
  {
    None,
    Default
  }
}
