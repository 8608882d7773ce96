using System;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Data
{
    /// <summary>
    /// A level as it is stored: the field size, the elements placed on it, the goals, the number of
    /// moves, and the optional colour probabilities and accumulative bonus.
    /// </summary>
    [Serializable]
    public class LevelData
    {
        public int level;

        public int revision;

        public int movesCount;

        public int fieldWidth;

        public int fieldHeight;

        [CanBeNull]
        public ElementData[] elements;

        [CanBeNull]
        public GoalData[] goals;

        /// <summary>
        /// Weights of the crystal colours; null gives every colour the same chance.
        /// </summary>
        [CanBeNull]
        public int[] colorProbabilitySet;

        [CanBeNull]
        public AccumulativeBonusData accumulativeBonus;
    }
}
