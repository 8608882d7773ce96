// Stand-in for IsoTools (isometric placement and sorting, rendering): an IsoWorld converts between
// iso and screen space, an IsoObject keeps its iso position and size and places its transform.
// Nothing is sorted or drawn.
using UnityEngine;

namespace IsoTools
{
    /// <summary>
    /// Iso x and y run along the two diagonals of a tile, iso z upwards: a step of 1 in x moves
    /// half a tile to the right and half a tile up on screen, a step in y half a tile to the left
    /// and up, a step in z tileHeight up.
    /// </summary>
    public class IsoWorld : MonoBehaviour
    {
        public float tileSize = 32f;
        public float tileRatio = 0.5f;
        public float tileHeight = 32f;
        public float stepDepth = 0.1f;

        public Vector2 IsoToScreen(Vector3 isoPosition)
        {
            return new Vector2(
                (isoPosition.x - isoPosition.y) * tileSize * 0.5f,
                (isoPosition.x + isoPosition.y) * tileSize * tileRatio * 0.5f + isoPosition.z * tileHeight);
        }

        /// <summary>The iso point at height 0 that shows at the screen point.</summary>
        public Vector3 ScreenToIso(Vector2 pos)
        {
            var alongX = pos.x / (tileSize * 0.5f);
            var alongY = pos.y / (tileSize * tileRatio * 0.5f);
            return new Vector3((alongY + alongX) * 0.5f, (alongY - alongX) * 0.5f, 0f);
        }
    }

    /// <summary>Setting the position places the transform at the matching screen point.</summary>
    public class IsoObject : MonoBehaviour
    {
        [SerializeField] private Vector3 _position;
        [SerializeField] private Vector3 _size = Vector3.one;

        public IsoTools.Internal.InternalState Internal { get; } = new IsoTools.Internal.InternalState();

        /// <summary>The world among the parents, else the first in the scene.</summary>
        public IsoWorld isoWorld
        {
            get
            {
                var world = GetComponentInParent<IsoWorld>();
                return world != null ? world : FindObjectOfType<IsoWorld>();
            }
        }

        public Vector3 position
        {
            get => _position;
            set
            {
                _position = value;
                var world = isoWorld;
                if (world != null)
                {
                    var screen = world.IsoToScreen(value);
                    transform.position = new Vector3(screen.x, screen.y, transform.position.z);
                }
            }
        }

        public Vector3 size
        {
            get => _size;
            set => _size = value;
        }
    }
}

namespace IsoTools.Internal
{
    /// <summary>What IsoTools keeps for its sorting; nothing is sorted here, so it is never dirty.</summary>
    public class InternalState
    {
        public bool Dirty => false;
    }

    public static class IsoUtils
    {
        public static Vector3 Vec3ChangeZ(Vector3 v, float z)
        {
            return new Vector3(v.x, v.y, z);
        }
    }
}
