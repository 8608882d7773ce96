/*
 * Resolution values equal the frame height in pixels, for example HD is 720; None is 0.
 */
namespace Zalrelor.Sherlock.Game.Controller.Video
{
	public enum VideoResolution
	{
		None = 0,
		SD = 480,
		HD = 720,
		FullHD = 1080
	}
}
