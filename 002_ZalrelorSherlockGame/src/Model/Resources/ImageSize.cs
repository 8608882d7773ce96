/*
 * Image size choices, ordered by underlying value from None (0) to Large (4).
 */
namespace Zalrelor.Sherlock.Game.Model.Resources
{
  public enum ImageSize
  {
    None,
    Small,
    Medium,
    Big,
    Large
  }
}
