/*
 * Plain chapter description built from keys rather than final text: the title is a localization
 * key, and characters, locations, newspaper, key-points comics and notifications are nested data
 * objects. The MoonSharpUserData attribute exposes the type to Lua scripts run through MoonSharp.
 */
using Zalrelor.Sherlock.Game.Model.Character;
using Zalrelor.Sherlock.Game.Model.Data;
using Zalrelor.Sherlock.Game.Model.Location;
using Zalrelor.Sherlock.Game.Model.Newspaper;
using Zalrelor.Sherlock.Game.Model.ReturningNotification;
using Zalrelor.Sherlock.Support.Extension;
using MoonSharp.Interpreter;
using Zalrelor.Sherlock.Game.Model.Comics;

namespace Zalrelor.Sherlock.Game.Model.Chapter
{
    [MoonSharpUserData]
    public class ChapterData : IData
    {
        public ushort season { get; set; }

        public ushort num { get; set; }

        public string localizedTitleKey { get; set; }

        public CharacterData[] characters { get; set; }

        public LocationData[] locations { get; set; }
        
        public NewspaperData newspaper { get; set; }
        
        public KeyPointsComicsData keyPointsComics { get; set; }

        public ReturningNotificationsKeyPointData[] notifications { get; set; }
        
        /// <inheritdoc />
        public override string ToString()
        {
            // Arrays are formatted through GetStringRepresentation, the newspaper through its own
            // ToString.
            return
                $"ChapterData{{season={season}, num={num}, localizedTitleKey={localizedTitleKey}, characters={characters.GetStringRepresentation()}, locations={locations.GetStringRepresentation()}, notifications={notifications.GetStringRepresentation()}, newspaper={newspaper}}}";
        }
    }
}
