/*
 * Image that takes either a nullable sprite resource or a nullable sprite directly.
 */
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Model.Resources;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.View.UI
{
  public interface IImage
  {
    [CanBeNull]
    IResource<ISprite> resource { get; set; }

    void SetSprite([CanBeNull] ISprite value);
  }
}
