using System;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Model.SceneSave.SaveData
{
    /// <summary>
    /// A saved rotation, kept as the plain quaternion components so that it serializes as they
    /// are.
    /// </summary>
    [Serializable]
    public struct RotationSaveData
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public RotationSaveData(Quaternion rotation)
        {
            x = rotation.x;
            y = rotation.y;
            z = rotation.z;
            w = rotation.w;
        }

        /// <summary>
        /// Equal when every component differs by less than 1e-05, which absorbs float rounding
        /// after a save and load.
        /// </summary>
        public bool IsEquivalent(RotationSaveData rotation)
        {
            const float epsilon = 1e-05f;
            return Math.Abs(x - rotation.x) < epsilon
                   && Math.Abs(y - rotation.y) < epsilon
                   && Math.Abs(z - rotation.z) < epsilon
                   && Math.Abs(w - rotation.w) < epsilon;
        }

        public override string ToString() => $"RotationSaveData{{x={x}, y={y}, z={z}, w={w}}}";
    }
}
