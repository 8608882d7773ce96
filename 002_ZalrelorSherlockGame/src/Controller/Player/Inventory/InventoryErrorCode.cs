/*
 * Error domain string and numeric codes for inventory tasks; the booster checkout and kit-loading
 * tasks report under this domain.
 */
using Zalrelor.UnityCoreLib.Core.Error;

namespace Zalrelor.Sherlock.Game.Controller.Player.Inventory
{
	public class InventoryErrorCode
	{
		public static readonly string domain = "Zalrelor.Sherlock.Player.Inventory";
		
		public const int UNKNOWN = 0;
		public const int INCORRECT_GAME_STATE = 1;
	}
}
