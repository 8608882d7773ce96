/*
 * Specializes the generic data group for booster inventory items drawn with a booster context. It
 * also adds a serializable field that exposes the component through IGamePanelBoosterDataGroup.
 */
using System;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Model.Booster;
using Zalrelor.Sherlock.Game.Model.Player.Inventory;
using Zalrelor.Sherlock.Game.View.Component.Data;
using Zalrelor.Sherlock.Game.View.UI.Gameplay;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.View.UI.Panel.GameScreen.GamePanel
{
    public class GamePanelBoosterDataGroup : DataGroup<IInventoryItem<BoosterType, IBoosterProduct>, IBoosterContext>, IGamePanelBoosterDataGroup
    {
        #region Overrides of Object

        /// <summary>
        /// Routes the interface's name to the inherited name, so both read and write one value.
        /// </summary>
        string IBehaviour.name { get => base.name; set => base.name = value; }

        #endregion
    }

    [Serializable]
    public class GamePanelBoosterDataGroupField :
        SerializableField<GamePanelBoosterDataGroup, IGamePanelBoosterDataGroup> {}
}
