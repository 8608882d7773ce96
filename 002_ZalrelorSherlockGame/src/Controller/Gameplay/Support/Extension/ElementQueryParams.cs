/*
 * Holds flags for filtering element queries, which can be combined. For example, IgnoreCollected |
 * IgnoreDestroyed is 3, and None (0) filters nothing out.
 */
using System;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension
{
	//==========================
	// Перечисления
	//==========================
	[Flags]
	public enum ElementQueryParams
	{
		None = 0,

		IgnoreCollected = 1,
		IgnoreDestroyed = 2
	}
}
