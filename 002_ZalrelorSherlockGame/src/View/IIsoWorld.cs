/*
 * Converts between screen and iso coordinates, picks a direction between two points, and exposes
 * tile metrics and the IsoTools world.
 */
using Zalrelor.Sherlock.Game.View.Iso;
using IsoTools;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View
{
    public interface IIsoWorld
    {
        Vector3 ScreenToIso(Vector2 pos);
        Vector2 IsoToScreen(Vector3 isoPosition);
        IsoDirection GetDirection(Vector3 fromPoint, Vector3 toPoint);

        float tileSize        { get; }
        float tileRatio       { get; }
        IsoWorld world        { get; }
    }
}
