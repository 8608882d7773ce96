using System;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component;
using Zalrelor.Sherlock.Game.Model.Gameplay;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Data
{
    /// <summary>
    /// A stored goal; a color other than None makes it a goal for elements of that colour.
    /// </summary>
    [Serializable]
    public class GoalData
    {
        public GoalType goalType;

        public ElementType elementType;

        public ElementColor color;

        public int count;
    }
}
