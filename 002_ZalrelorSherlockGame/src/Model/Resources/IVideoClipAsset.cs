/*
 * A localized video clip asset with a resolution and a flag for temporary download.
 */
using Zalrelor.Sherlock.Game.Controller.Video;
using Zalrelor.UnityCoreLib.Core;

namespace Zalrelor.Sherlock.Game.Model.Resources
{
  public interface IVideoClipAsset : ILocalizedAsset
  {
    VideoResolution resolution { get; }

    bool isTemporaryDownloaded { get; }
  }
}
