/*
 * Defines bit flags that name logging areas, so that several areas can be combined in one ulong
 * mask.
 */
using System;

namespace Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging
{
    /// <summary>
    /// Each member is a distinct power of two, from 2^0 (Application) to 2^43 (Hint). Members
    /// therefore combine with bitwise OR and are tested with AND or HasFlag. For example, Audio |
    /// Camera = 2 + 8 = 10.
    /// </summary>
    [Flags]
	public enum LogSection : ulong
	{
        None = 0ul,

        Application = 1ul,
        Audio = 2ul,
        Bank = 4ul,
        Camera = 8ul,
        Chapter = 16ul,
        Character = 32ul,
        Dialog = 64ul,
        EmbeddedScript = 128ul,
        Facebook = 256ul,
        Gameplay = 512ul,
        InApp = 1024ul,
        Input = 2048ul,
        Investigation = 4096ul,
        Localization = 8192ul,
        Location = 16384ul,
        LocationLifeSimulation = 32768ul,
        Notebook = 65536ul,
        Options = 131072ul,
        Player = 262144ul,
        Prefab = 524288ul,
        Prize = 1048576ul,
        Product = 2097152ul,
        Purchase = 4194304ul,
        /// <summary>
        /// Пуш-уведомления.
        /// </summary>
        Push = 8388608ul,
        Resources = 16777216ul,
        Settings = 33554432ul,
        SQLite = 67108864ul,
        Time = 134217728ul,
        Video = 268435456ul,
        View = 536870912ul,
        Scene = 1073741824ul,
        /// <summary>
        /// SceneSave is 2^31, which is beyond a signed 32-bit int. From UI (2^32) on, values exceed
        /// 32 bits entirely, so they need the ulong base type.
        /// </summary>
        SceneSave = 2147483648ul,
        UI = 4294967296ul,
        Window = 8589934592ul,
        Diagnostic = 17179869184ul,
        Animation = 34359738368ul,
        ChapterExt = 68719476736ul,
        InvestigationExt = 137438953472ul,
        WindowExt = 274877906944ul,
        RemoteModel = 549755813888ul,
        Service = 1099511627776ul,
        Analytics = 2199023255552ul,

        Tutorial = 4398046511104ul,
        /// <summary>
        /// Hint takes bit 43. A new section must use the next free bit, 2^44 = 17592186044416, to
        /// keep the flags disjoint.
        /// </summary>
        Hint = 8796093022208ul,
    }
}
