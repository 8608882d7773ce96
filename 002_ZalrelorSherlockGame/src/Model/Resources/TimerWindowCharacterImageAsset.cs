/*
 * Describes the timer window character image for a mission. Mission 3 is named
 * TimerWindowCharacter_3, and season and chapter default to 0.
 */
namespace Zalrelor.Sherlock.Game.Model.Resources
{
  public class TimerWindowCharacterImageAsset : Asset
  {
    public TimerWindowCharacterImageAsset(ushort missionNum, ushort season = 0, ushort chapter = 0)
      : base(AssetType.TimerWindowCharacterImage, "TimerWindowCharacter_" + missionNum, 
        AssetExtension.GetImageTimerWindowCharacterExtension(),
        season, chapter)
    { }
  }
}
