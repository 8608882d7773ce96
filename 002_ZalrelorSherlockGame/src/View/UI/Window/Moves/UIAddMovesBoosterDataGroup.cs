/*
 * Specializes the generic data group for AddMovesKitIcon items behind IUIAddMovesBoosterDataGroup,
 * plus a serializable field wrapper that UIAddMovesWindow uses for both its single-icon and
 * multi-icon groups.
 */
using System;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.View.Component.Data;
using Zalrelor.Sherlock.Game.View.UI.Window.Moves;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Moves
{
    public class UIAddMovesBoosterDataGroup : DataGroup<AddMovesKitIcon>, IUIAddMovesBoosterDataGroup
    {
        string IBehaviour.name
        {
            get { return base.name; }
            set { base.name = value; }
        }
    }

    [Serializable]
    public class UIAddMovesBoosterDataGroupField : SerializableField<UIAddMovesBoosterDataGroup, IUIAddMovesBoosterDataGroup>
    {
    }
}
