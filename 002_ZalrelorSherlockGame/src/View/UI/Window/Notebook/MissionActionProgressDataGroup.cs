/*
 * Pairs a data group that lists mission actions for a progress display with a serializable field
 * type that holds it through its interface.
 */
namespace Zalrelor.Sherlock.Game.View.UI.Window.Notebook
{
    using Zalrelor.Sherlock.Game.Component;
    using Zalrelor.Sherlock.Game.Model.Investigation;
    using Zalrelor.Sherlock.Game.View.Component.Data;
    using UnityEngine;

    public class MissionActionProgressDataGroup : DataGroup<IMissionAction>, IMissionActionProgressDataGroup
    {
    }

    [System.Serializable]
    public class MissionActionProgressDataGroupField : SerializableField<MissionActionProgressDataGroup, IMissionActionProgressDataGroup>
    {
    }
}
