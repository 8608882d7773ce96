using System;
using Zalrelor.Sherlock.Game.Model.AccumulativeBonus;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Data
{
    /// <summary>
    /// A stored accumulative bonus: its type and the lightning it needs to be activated.
    /// </summary>
    [Serializable]
    public class AccumulativeBonusData
    {
        public AccumulativeBonusType type;

        public int activationCost;
    }
}
