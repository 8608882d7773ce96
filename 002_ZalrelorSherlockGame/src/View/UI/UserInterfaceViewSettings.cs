/*
 * Two constants, 1920 wide by 1080 high, a 16:9 ratio.
 */
namespace Zalrelor.Sherlock.Game.View.UI
{
  public static class UserInterfaceViewSettings
  {
    public const int RESOLUTION_WIDTH = 1920;
    public const int RESOLUTION_HEIGHT = 1080;
  }
}
