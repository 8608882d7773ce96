/*
 * Unity-serializable field type pairing the concrete CommunityTabDataGroup with its
 * ICommunityTabDataGroup interface.
 */
using System;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Settings
{
    [Serializable]
    public class CommunityTabDataGroupField :
        Zalrelor.Sherlock.Game.Component.SerializableField<CommunityTabDataGroup, ICommunityTabDataGroup>
    {
    }
}
