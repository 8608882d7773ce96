/*
 * Script-visible data for a key-point page: MoonSharpUserData lets Lua read and write num, the
 * description key and the dependencies.
 */
using Zalrelor.Sherlock.Game.Model.Data;
using Zalrelor.Sherlock.Support.Attribute;
using MoonSharp.Interpreter;

namespace Zalrelor.Sherlock.Game.Model.Comics
{
	[MoonSharpUserData]
	public class KeyPointComicsPageData : IData
	{
		public ushort num { get; set; }
		public string localizedDescKey { get; set; }
		public ushort[] dependencies { get; set; }
	}
}
