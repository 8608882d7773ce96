/*
 * Binds the generic DataGroup to comics balloons as IComicsBalloonTextDataGroup, with a
 * serializable field wrapper so it can be assigned in the inspector.
 */
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Model.Comics;
using Zalrelor.Sherlock.Game.View.Component.Data;
using Zalrelor.UnityCoreLib.Core;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI.Comics.Origin
{
    public class ComicsBalloonTextDataGroup : DataGroup<IComicsBalloon>, IComicsBalloonTextDataGroup
    {
    }

    [System.Serializable]
    public class ComicsBalloonTextDataGroupField : SerializableField<ComicsBalloonTextDataGroup, IComicsBalloonTextDataGroup>
    {
    }
}
