/*
 * Serializable camera state made of a position and a zoom level, which can be compared for
 * equivalence.
 */
using System;

namespace Zalrelor.Sherlock.Game.Model.SceneSave.SaveData
{
    [Serializable]
    public class CameraSaveData : IEntrySaveData
    {
        public PositionSaveData position;
        public float zoom;

        public bool IsEquivalent(IEntrySaveData data)
        {
            // Zoom is compared within 1e-05 so that float rounding does not split equal states;
            // for example, 0.5 and 0.500001 differ by 0.000001 and count as equal.
            const float epsilon = 1e-05f;
            // A null argument or any other record type gives false.
            var c = data as CameraSaveData;
            return c != null && position.Equals(c.position) && Math.Abs(zoom - c.zoom) < epsilon;
        }

        public override string ToString() => $"CameraSaveData{{position={position}, zoom={zoom}}}";
    }
}
