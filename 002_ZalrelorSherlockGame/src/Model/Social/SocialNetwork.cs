/*
 * Social networks known to the game: None or Facebook.
 */
namespace Zalrelor.Sherlock.Game.Model.Social
{
  public enum SocialNetwork
  {
    None,
    Facebook
  }
}
