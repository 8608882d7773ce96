/*
 * Serializable field type holding a CoinPackDataGroup exposed as ICoinPackDataGroup.
 */
using System;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Bank
{
    [Serializable]
    public class CoinPackDataGroupField :
        Zalrelor.Sherlock.Game.Component.SerializableField<CoinPackDataGroup, ICoinPackDataGroup>
    {
    }
}
