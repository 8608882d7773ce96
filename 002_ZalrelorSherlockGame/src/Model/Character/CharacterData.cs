/*
 * Script-visible plain data for a character, holding its uid and the key of its localized name;
 * MoonSharpUserData exposes it to Lua.
 */
using Zalrelor.Sherlock.Game.Model.Data;
using Zalrelor.Sherlock.Game.Model.Resources;
using MoonSharp.Interpreter;

namespace Zalrelor.Sherlock.Game.Model.Character
{
    [MoonSharpUserData]
    public class CharacterData : IData
    {
        public string uid { get; set; }

        public string localizedNameKey { get; set; }

        /// <inheritdoc />
        public override string ToString()
        {
            return $"CharacterData{{uid={uid}, localizedNameKey={localizedNameKey}}}";
        }
    }
}
