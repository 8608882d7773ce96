/*
 * Script-visible data for a key-point comic: season, chapter and the page data array, exposed to
 * Lua through MoonSharpUserData.
 */
using Zalrelor.Sherlock.Game.Model.Data;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.Sherlock.Support.Extension;
using MoonSharp.Interpreter;

namespace Zalrelor.Sherlock.Game.Model.Comics
{
	[MoonSharpUserData]
	public class KeyPointsComicsData : IData
	{
		public ushort season { get; set; }
		public ushort chapter { get; set; }
		public KeyPointComicsPageData[] pages { get; set; }
	}
}
