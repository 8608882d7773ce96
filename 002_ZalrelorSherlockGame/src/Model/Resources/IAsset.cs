/*
 * Base description of a game asset: its AssetType, name, extension, season and chapter numbers,
 * and an optional character uid.
 */
using Zalrelor.UnityCoreLib.Core;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Model.Resources
{
    public interface IAsset : IStringRepresentable
    {
        AssetType type { get; }
        string name { get; }
        string ext { get; }
        
        ushort season { get; }
        ushort chapter { get; }
        
        [CanBeNull]
        string characterUid { get; }
        
        string GetFullName();
    }
}
