/*
 * Builds a textured quad for a vertical isometric wall along the longer horizontal axis of its
 * IsoObject, and configures a wall shader with the sprite's location in its atlas, a slant offset
 * and an optional hole. Start builds the wall at once or defers it to a coroutine until the
 * IsoObject is no longer dirty. The static _worldIsReady flag is shared by every wall: once any
 * wall has rebuilt, the others stop waiting. Rebuild() resolves the IsoWorld and IsoObject, and
 * Rebuild(Vector3) combines the object's size with GetSize and GetUV to make the mesh.
 */
using System.Collections;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using IsoTools;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Component
{
    [ExecuteInEditMode]
    [RequireComponent(typeof(MeshFilter))]
    [RequireComponent(typeof(MeshRenderer))]
    public class TileWall : View.DisposableEntityBehaviour
    {
        /// <summary>
        /// Shader property IDs are looked up once and shared by all instances.
        /// </summary>
        private static readonly int _isForward = Shader.PropertyToID("_IsForward");
        private static readonly int _fragment = Shader.PropertyToID("_Fragment");
        private static readonly int _offsetY = Shader.PropertyToID("_OffsetY");
        private static readonly int _isoAngle = Shader.PropertyToID("_IsoAngle");
        private static readonly int _hole = Shader.PropertyToID("_Hole");

        /// <summary>
        /// This flag is shared by all walls and is never reset, so it is set from the first Rebuild
        /// call onward.
        /// </summary>
        private static bool _worldIsReady;

        public const float THICKNESS = 0.1f;


        [SerializeField] private Sprite _sprite;

        [SerializeField] private IsoWorld _world;

        [SerializeField] private IsoObject _isoObject;

        [SerializeField] private Rect _holeRect;

        public Sprite sprite
        {
            get { return _sprite; }

            set { _sprite = value; }
        }

        private void Start()
        {
            // Uses the serialized reference when it is assigned, otherwise the component on this
            // object.
            _isoObject = _isoObject ? _isoObject : GetComponent<IsoObject>();
            if (_isoObject != null)
            {
                // While the IsoObject is dirty and no wall has rebuilt yet, the build is deferred.
                if (_isoObject.Internal.Dirty && !_worldIsReady)
                {
                    StartCoroutine(RebuildCoroutine());
                }
                else
                {
                    Rebuild();
                }
            }
            else if (!_isoObject)
                LogError("IsoObject not found!");
        }

        private IEnumerator RebuildCoroutine()
        {
            while (true)
            {
                if (_isoObject != null)
                {
                    // Checks once per frame and rebuilds a single time once the object is clean or
                    // another wall has rebuilt.
                    if (_isoObject.Internal.Dirty && !_worldIsReady)
                    {
                        yield return null;
                        continue;
                    }

                    Rebuild();
                    break;
                }

                if (_isoObject)
                    LogError("IsoObject not found!", "RebuildCoroutine");

                yield return null;
            }
        }

        private void Rebuild()
        {
            // The flag is set before any checks, so even a failed attempt releases the other
            // walls.
            _worldIsReady = true;
            _world = _world ? _world : FindObjectOfType<IsoWorld>();
            _isoObject = _isoObject ? _isoObject : GetComponent<IsoObject>();
            if (_sprite != null && _world != null && _isoObject != null)
                Rebuild(_isoObject.size);
            else
            {
                if (_sprite == null) LogError("Sprite not defined!");
                if (_world == null) LogError("IsoWorld not found!");
                if (!_isoObject) LogError("IsoObject not found!");
            }
        }

        public void Rebuild(Vector3 isoObjectSize)
        {
            var world = _world;

            Vector3[] vertices;
            // The wall runs along iso Y when the object is deeper than it is wide, and along iso X
            // otherwise.
            bool isForward = isoObjectSize.y > isoObjectSize.x;
            Vector3 size = GetSize();
            // The wall's length comes from the IsoObject, and its height (size.z) comes from the
            // sprite through GetSize.
            size.x = isForward ? isoObjectSize.y : isoObjectSize.x;
            // Corners are top-start, top-end, bottom-start and bottom-end in screen space, the
            // same order as the UV arrays.
            if (isForward)
                vertices = new Vector3[]
                {
                    world.IsoToScreen(new Vector3(0, size.x, size.z)),
                    world.IsoToScreen(new Vector3(0, 0, size.z)),
                    world.IsoToScreen(new Vector3(0, size.x, 0)),
                    world.IsoToScreen(new Vector3(0, 0, 0))
                };
            else
                vertices = new Vector3[]
                {
                    world.IsoToScreen(new Vector3(0, 0, size.z)),
                    world.IsoToScreen(new Vector3(size.x, 0, size.z)),
                    world.IsoToScreen(new Vector3(0, 0, 0)),
                    world.IsoToScreen(new Vector3(size.x, 0, 0))
                };

            // The two triangles split the quad along the top-end to bottom-start diagonal.
            var triangles = new[]
            {
                0, 1, 2,
                3, 2, 1
            };

            var pixelsPerUnit = _sprite.pixelsPerUnit;


            var textureRect = _sprite.rect;

            float isoAngle = 26.5f;
            var tang = Mathf.Tan(isoAngle * Mathf.Deg2Rad);
            // This is the vertical rise, in pixels, across the sprite width at 26.5 degrees; a 128
            // px wide sprite gives about 128 * 0.4986 ≈ 63.8 px.
            var offset = textureRect.width * tang;


            var uv = GetUV(_sprite);
            // These are the sprite's height and width as fractions of the whole texture.
            var heightUV = uv[0].y - uv[2].y;
            var widthUV = uv[1].x - uv[0].x;
            var tileSize = world.tileSize;
            // The u coordinate counts how many sprite widths fit along the wall. With a 128 px
            // sprite, 64 pixels per unit and tileSize 1, one sprite covers 2 tiles, so a wall 4
            // long gets u up to 2.
            var uv2 = new[]
            {
                new Vector2(0, 1 - offset / textureRect.height),
                new Vector2(size.x / (textureRect.width / (tileSize * pixelsPerUnit)), 1 - offset / textureRect.height),
                new Vector2(0, 0),
                new Vector2(size.x / (textureRect.width / (tileSize * pixelsPerUnit)), 0)
            };

            var mesh = new Mesh()
            {
                vertices = vertices,
                triangles = triangles,
                uv = uv2
            };

            mesh.RecalculateBounds();
            mesh.RecalculateNormals();
            mesh.RecalculateTangents();

            var meshFilter = GetComponent<MeshFilter>();
            var meshRenderer = GetComponent<MeshRenderer>();

            // An existing shared material is edited in place, so every renderer sharing it gets
            // this wall's texture and parameters; a new material is made only when none is set.
            var material = meshRenderer.sharedMaterial;

            if (material == null)
            {
                material = new Material(Shader.Find("Sherlock/TileWall"));
            }

            material.mainTexture = _sprite.texture;
            // Passes the sprite's atlas rectangle as width, height, left and bottom.
            material.SetVector(_fragment, new Vector4(widthUV, heightUV, uv[0].x, uv[2].y));
            material.SetFloat(_isForward, isForward ? 1 : 0);
            // The rise is converted to atlas UV height and is negated for walls that run along X.
            material.SetFloat(_offsetY, offset * (heightUV / textureRect.height) * ((isForward) ? 1 : -1));
            material.SetFloat(_isoAngle, isoAngle);

            Vector4 hole;
            // Example: a hole rect of (1, 0, 2, 3) becomes (0.61, 0, 1.22, 3 * tileHeight). An
            // empty rect sends a zero vector.
            if (_holeRect.width > 0 && _holeRect.height > 0)
            {
                var unit = 0.61f; // 0.01 * 61 (one tile = 61px)
                var tileHeight = world.tileHeight;
                hole = new Vector4(_holeRect.x * unit, _holeRect.y * tileHeight, _holeRect.width * unit,
                    _holeRect.height * tileHeight);
            }
            else
            {
                hole = new Vector4(0, 0, 0, 0);
            }

            material.SetVector(_hole, hole);

            meshRenderer.sharedMaterial = material;

            meshFilter.sharedMesh = mesh;
        }


        /// <summary>
        /// Gives the sprite's size in tiles. Example: a 128x256 px sprite at 64 pixels per unit
        /// with tileSize 1 gives x = 2, y = 4 and z = 4 - 2 * tan(26.5°) ≈ 3.0, the height that
        /// remains after the slant.
        /// </summary>
        public Vector3 GetSize()
        {
            if (_world == null)
            {
                _world = FindObjectOfType<IsoWorld>();
                if (_world == null)
                {
                    LogError("IsoWorld not found!");
                    // Logs and returns a zero vector when there is no IsoWorld in the scene.
                    return Vector3.zero;
                }
            }

            var textureRect = _sprite.textureRect;
            var pixelsPerUnit = _sprite.pixelsPerUnit;
            var tileWidth = _world.tileSize;

            float isoAngle = 26.5f;
            var size = new Vector3(textureRect.width / (tileWidth * pixelsPerUnit),
                textureRect.height / (tileWidth * pixelsPerUnit));

            size.z = size.y - size.x * Mathf.Tan(isoAngle * Mathf.Deg2Rad);
            return size;
        }

        protected override void DoManagedDispose()
        {
            _sprite = null;
            _world = null;
            _isoObject = null;
        }

        private Vector2[] GetUV(Sprite currentSprite)
        {
            // Corners in mesh vertex order: top-left, top-right, bottom-left, bottom-right.
            var uv = new[]
            {
                new Vector2(0, 1),
                new Vector2(1, 1),
                new Vector2(0, 0),
                new Vector2(1, 0),
            };
            var currentRect = currentSprite.rect;
            var currentTexture = currentSprite.texture;
            float width = currentTexture.width;
            float height = currentTexture.height;
            float currentLeft = currentRect.x / width;
            float currentBottom = currentRect.y / height;
            var currentWidth = currentRect.width / width;
            var currentHeight = currentRect.height / height;
            var currentSpriteUV = new Vector2[4];
            for (int i = 0, l = uv.Length; i < l; i++)
            {
                // Scales each unit corner into the sprite's rectangle, normalised by the texture
                // size.
                currentSpriteUV[i].x = uv[i].x * currentWidth + currentLeft;
                currentSpriteUV[i].y = uv[i].y * currentHeight + currentBottom;
            }

            return currentSpriteUV;
        }

        private void LogError(string message, [System.Runtime.CompilerServices.CallerMemberName] string callerName = null)
        {
            // Tags the message with the class name and the calling member.
            LogUtil.Error(message, "TileWall", callerName);
        }
    }
}
