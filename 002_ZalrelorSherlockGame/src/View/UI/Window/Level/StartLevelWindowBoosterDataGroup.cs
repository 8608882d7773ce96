/*
 * Declares a data group of booster inventory items that also carries an IBoosterContext, for the
 * start level window, with a serializable field that exposes it by interface.
 */
using System;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Model.Booster;
using Zalrelor.Sherlock.Game.Model.Player.Inventory;
using Zalrelor.Sherlock.Game.View.Component.Data;
using Zalrelor.Sherlock.Game.View.UI.Gameplay;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Level
{
	public class StartLevelWindowBoosterDataGroup : DataGroup<IInventoryItem<BoosterType, IBoosterProduct>, IBoosterContext>, IStartLevelWindowBoosterDataGroup
	{
	}

	[Serializable]
	public class StartLevelWindowBoosterDataGroupField : SerializableField<StartLevelWindowBoosterDataGroup, IStartLevelWindowBoosterDataGroup>
	{
	}
}
