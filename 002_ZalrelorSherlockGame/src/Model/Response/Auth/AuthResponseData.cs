/*
 * Carries the authentication response: the player record, inventory items, whether the user is
 * new, and completed tutorial entries, as public fields.
 */
using Zalrelor.Sherlock.Game.Model.Data;
using Zalrelor.Sherlock.Game.Model.Player;
using Zalrelor.Sherlock.Game.Model.Player.Inventory;
using Zalrelor.Sherlock.Game.Model.Player.Tutorial;
using System.Collections.Generic;

namespace Zalrelor.Sherlock.Game.Model.Response.Auth
{
	public class AuthResponseData : IData
	{
		public PlayerData player;
		public IList<InventoryItemData> inventory;

		public bool isNewUser;
		public IList<TutorialCompleteData> tutorial;
	}
}
