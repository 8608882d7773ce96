/*
 * Name constants for a temporary root folder and a video folder.
 */
namespace Zalrelor.Sherlock.Game.Model.Resources
{
  public static class TempDir
  {
    public const string ROOT = "Temp";

    public const string VIDEO = "Video";
  }
}
