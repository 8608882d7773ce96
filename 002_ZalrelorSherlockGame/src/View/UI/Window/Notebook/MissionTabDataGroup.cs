/*
 * Defines the data group that lists missions, each paired with an action context, and the
 * serializable field that exposes it through its interface.
 */
namespace Zalrelor.Sherlock.Game.View.UI.Window.Notebook
{
    using Zalrelor.Sherlock.Game.Component;
    using Zalrelor.Sherlock.Game.Controller.Investigation;
    using Zalrelor.Sherlock.Game.Model.Investigation;
    using Zalrelor.Sherlock.Game.View.Component.Data;
    using UnityEngine;

    public class MissionTabDataGroup : DataGroup<IMission, IMissionActionContext>, IMissionTabDataGroup
    {
    }

    [System.Serializable]
    public class MissionTabDataGroupField : SerializableField<MissionTabDataGroup, IMissionTabDataGroup>
    {
    }
}
