/*
 * Specializes the generic data group for goals drawn with a goal renderer context, and adds a
 * serializable field exposing it through IGamePanelGoalDataGroup.
 */
using System;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Model.Goal;
using Zalrelor.Sherlock.Game.View.Component.Data;
using Zalrelor.Sherlock.Game.View.UI.Panel.Goal;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.View.UI.Panel.GameScreen.GamePanel
{
    public class GamePanelGoalDataGroup : DataGroup<IGoal, IGoalRendererContext>, IGamePanelGoalDataGroup
    {
        #region Overrides of Object

        /// <summary>
        /// Maps IBehaviour.name onto the inherited name property.
        /// </summary>
        string IBehaviour.name { get => base.name; set => base.name = value; }

        #endregion
    }

    [Serializable]
    public class GamePanelGoalDataGroupField :
        SerializableField<GamePanelGoalDataGroup, IGamePanelGoalDataGroup> {}
}
