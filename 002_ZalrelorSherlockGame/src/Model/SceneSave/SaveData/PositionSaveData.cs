using System;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Model.SceneSave.SaveData
{
    /// <summary>
    /// A saved position, kept as plain fields so that it serializes as they are.
    /// </summary>
    [Serializable]
    public struct PositionSaveData
    {
        public float x;
        public float y;
        public float z;

        public PositionSaveData(Vector3 position)
        {
            x = position.x;
            y = position.y;
            z = position.z;
        }

        public Vector3 ToVector3() => new Vector3(x, y, z);

        /// <summary>
        /// Equal when every component differs by less than 1e-05, which absorbs float rounding
        /// after a save and load.
        /// </summary>
        public bool IsEquivalent(Vector3 position)
        {
            const float epsilon = 1e-05f;
            return Math.Abs(x - position.x) < epsilon
                   && Math.Abs(y - position.y) < epsilon
                   && Math.Abs(z - position.z) < epsilon;
        }

        public override string ToString() => $"PositionSaveData{{x={x}, y={y}, z={z}}}";
    }
}
