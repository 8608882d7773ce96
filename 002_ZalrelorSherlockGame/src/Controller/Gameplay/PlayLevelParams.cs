/*
 * Carries three flags describing how a level is to be played, with value equality and a hash code
 * built from the same three flags.
 */
using Zalrelor.Sherlock.Game.Model.Gameplay;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay {
  public struct PlayLevelParams {
    public readonly bool isReplay;
    public readonly bool autoStart;
    public readonly bool skipGoals;
    
    public PlayLevelParams(
        bool isReplay = false,
        bool autoStart = false,
        bool skipGoals = false) {
      this.isReplay = isReplay;
      this.autoStart = autoStart;
      this.skipGoals = skipGoals;
    }

    /// <summary>
    /// Compares all three flags. This typed overload is separate from object.Equals, which is not
    /// overridden here.
    /// </summary>
    public bool Equals(PlayLevelParams other) {
      return isReplay == other.isReplay
          && autoStart == other.autoStart
          && skipGoals == other.skipGoals;
    }

    public override int GetHashCode() {
      // unchecked lets the multiply-xor wrap on overflow. Since false hashes to 0 and true to 1,
      // all false gives 0. With only isReplay set it runs 1, then 397, then 157609.
      unchecked {
        var hashCode = isReplay.GetHashCode();
        hashCode = (hashCode * 397) ^ autoStart.GetHashCode();
        hashCode = (hashCode * 397) ^ skipGoals.GetHashCode();
        return hashCode;
      }
    }
  }
}
