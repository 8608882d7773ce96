/*
 * Maps a non-null asset to a non-null path string.
 */
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Model.Resources
{
  public interface IPathResolver
  {
    [NotNull]
    string GetPath([NotNull] IAsset asset);
  }
}
