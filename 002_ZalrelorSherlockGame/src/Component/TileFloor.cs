/*
 * Builds one mesh for an isometric floor from serialized tile layers and sprites, and gives it a
 * material that uses the sprites' shared texture. Start passes the serialized layers through the
 * layers setter, which calls Rebuild. Rebuild checks the sprites and layers, then CreateFloor
 * walks the first layer's cells. For each occupied cell, CreateTile and GetTile append four
 * vertices, two triangles and four UVs to lists that are shared across the whole pass. Those lists
 * are turned into a Mesh by the meshManager. The IsoWorld, layer and sprite wrappers are built
 * lazily and cached in fields, and DoManagedDispose clears all of them.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.View;
using Zalrelor.UnityCoreLib.Core.Logger;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Component
{
    /// <summary>
    /// Слой пола.
    /// </summary>
    [ExecuteInEditMode]
    [RequireComponent(typeof(MeshFilter))]
    [RequireComponent(typeof(MeshRenderer))]
    public class TileFloor : DisposableEntityBehaviour, ITileFloor
    {
        /// <summary>
        /// Размер тайла.
        /// </summary>
        private const float TileSize = 0.64f;

        /// <summary>
        /// Спрайты.
        /// </summary>
        [SerializeField]
        private Sprite[] _sprites;

        /// <summary>
        /// Слои.
        /// </summary>
        [SerializeField]
        [HideInInspector]
        private TileLayer[] _layers;

        /// <summary>
        /// Спрайты.
        /// </summary>
        private ISprite[] _tileSprites;

        /// <summary>
        /// Слои.
        /// </summary>
        private ITileLayer[] _tileLayers;

        /// <summary>
        /// Строитель мэшей.
        /// </summary>
        private IMeshManager _meshManager;

        /// <summary>
        /// Биндинг на <see cref="IsoWorld"/>.
        /// </summary>
        private IIsoWorld _isoWorld;

        /// <summary>
        /// Writes a warning tagged with the calling member's name, which the compiler fills in
        /// through CallerMemberName when the argument is omitted.
        /// </summary>
        static void LogWarn(string message,
            [CallerMemberName] string methodName = null)
        {
            ULog.Warn(ToLogMessage(message, methodName));
        }

        static string ToLogMessage(string message, [CallerMemberName] string methodName = null)
        {
            // A call from CreateTile produces a message of the form "TileFloor#CreateTile: ...".
            return "TileFloor#" + methodName + ": " + message;
        }

        /// <summary>
        /// Wraps the nearest IsoWorld found on this object or its parents, and caches the wrapper
        /// after the first successful lookup.
        /// </summary>
        public IIsoWorld isoWorld
        {
            get
            {
                if (_isoWorld == null)
                {
                    var unity = GetComponentInParent<global::IsoTools.IsoWorld>();
                    // If no parent IsoWorld exists, the field stays null and the lookup is retried
                    // on the next access; CreateFloor then logs a warning and builds nothing.
                    if (unity != null) _isoWorld = new UnityIsoWorld(unity);
                }

                return _isoWorld;
            }
        }

        /// <summary>
        /// Exposes the serialized layers as interface instances, and keeps the cached interface
        /// array and the serialized struct array in step.
        /// </summary>
        public ITileLayer[] layers
        {
            get
            {
                if (_tileLayers == null)
                {
                    var layers = _layers;
                    if (layers != null && layers.Length > 0)
                    {
                        var len = layers.Length;
                        var tileLayers = new ITileLayer[len];
                        for (var i = 0; i < len; i++)
                        {
                            // TileLayer is a struct, so each element is boxed as a copy. The
                            // copies share the tile array with the serialized structs, so cell
                            // writes are seen by both, but a Resize on a copy changes only that
                            // copy.
                            tileLayers[i] = layers[i];
                        }
                        // A missing or empty serialized array leaves the cache null, so the getter
                        // returns null and Rebuild reports an error.
                        _tileLayers = tileLayers;
                    }
                }

                return _tileLayers;
            }
            set
            {
                _tileLayers = value;

                if (value != null && value.Length > 0)
                {
                    int len = value.Length;
                    var layers = new TileLayer[len];
                    // Every element must be a boxed TileLayer; any other ITileLayer implementation
                    // throws InvalidCastException here.
                    for (var i = 0; i < len; i++)
                        layers[i] = (TileLayer)value[i];

                    _layers = layers;
                    // A non-empty array triggers an immediate rebuild. A null or empty value
                    // clears the serialized layers without rebuilding, while _tileLayers keeps the
                    // assigned value.
                    Rebuild();
                }
                else _layers = null;
            }
        }

        public ISprite[] tileSprites
        {
            get
            {
                // The wrappers are built once from the serialized sprites and then reused. A value
                // set through the setter replaces them, but CreateTile reads the sprites property,
                // which goes back to _sprites.
                if (_tileSprites == null && _sprites != null)
                {
                    var len = _sprites.Length;
                    _tileSprites = new ISprite[len];
                    while (len-- > 0)
                        _tileSprites[len] = new UnitySprite(_sprites[len]);
                }

                return _tileSprites;
            }
            set { _tileSprites = value; }
        }

        public IMeshManager meshManager
        {
            // Falls back to a UnityMeshManager on first use; the setter lets another builder be
            // supplied before the mesh is built.
            get { return _meshManager ?? (_meshManager = new UnityMeshManager()); }
            set { _meshManager = value; }
        }

        public IReadOnlyList<ISprite> sprites
        {
            get
            {
                // Each read makes a new array of new wrappers and keeps null slots as null so that
                // CreateTile can skip them; CreateTile reads this once per drawn tile.
                return _sprites == null
                    ? null
                    : Array.ConvertAll(_sprites,
                        s => s != null ? new UnitySprite(s) : null);
            }
        }

        public override string ToString()
        {
            return "TileFloor{}";
        }

        protected override void DoManagedDispose()
        {
            // Drops every serialized and cached reference, so any later access rebuilds the caches
            // from null fields.
            _layers = null;
            _sprites = null;

            _tileLayers = null;
            _tileSprites = null;

            _meshManager = null;
            _isoWorld = null;
        }

        private void Start()
        {
            // With no serialized layers, nothing is built and the existing mesh stays as it is.
            if (_layers != null && _layers.Length > 0)
            {
                var layers = new ITileLayer[_layers.Length];
                for (int i = 0, len = layers.Length; i < len; i++)
                    layers[i] = _layers[i];

                // The setter stores the array, copies it back into _layers and calls Rebuild, so
                // Rebuild runs inside the setter and again on the next line.
                this.layers = layers;
                Rebuild();
            }
        }

        /// <summary>
        /// Перестраивает слои.
        /// </summary>
        private void Rebuild()
        {
            var logger = ULog.GetLogger();
            // Each failed check logs and returns, leaving the previous mesh and material in place.
            if (tileSprites == null || tileSprites.Length == 0)
            {
                logger.Error("Sprites is null or empty.");
                return;
            }

            if (layers == null || layers.Length == 0)
            {
                logger.Error("Layers is null or empty.");
                return;
            }

            // проверяем, что все спрайты на одной текстуре.
            var sprite = tileSprites[0];
            // Every sprite is compared with the first one, because the whole floor is drawn with a
            // single material whose texture comes from tileSprites[0].
            for (int i = 1, len = tileSprites.Length; i < len; i++)
            {
                if (!sprite.IsTextureSharing(tileSprites[i]))
                {
                    logger.Error("Different textures aren't supported.");
                    return;
                }
            }

            var meshFilter = GetComponent<MeshFilter>();
            var renderer = GetComponent<MeshRenderer>();

            if (meshFilter != null && renderer != null)
            {
                var uvs = new List<Vector2>();
                var vertices = new List<Vector3>();
                var triangles = new List<int>();

                // Only the first layer becomes geometry. CreateFloor returns null when there is no
                // IsoWorld or the layer has zero size, and that null is still assigned.
                meshFilter.mesh = CreateFloor(layers[0], uvs, vertices, triangles);

                // A material is made only when the texture wrapper is a UnityTexture2D, and a new
                // material is created on every rebuild.
                if (tileSprites[0].texture is UnityTexture2D unityTexture2D)
                {
                    var material = new Material(Shader.Find("Sprites/Default"));
                    material.mainTexture = unityTexture2D.GetTexture();
                    renderer.material = material;
                }
            }
        }

        /// <summary>
        /// Создает пол.
        /// </summary>
        /// <param name="layer"></param>
        /// <param name="uvs"></param>
        /// <param name="vertices"></param>
        /// <param name="triangles"></param>
        /// <returns></returns>
        private Mesh CreateFloor(ITileLayer layer, List<Vector2> uvs, List<Vector3> vertices, List<int> triangles)
        {
            var isoWorld = this.isoWorld;
            if (isoWorld == null)
            {
                ULog.Warn("isoWorld is null");
                return null;
            }

            if (layer.width > 0 && layer.height > 0)
            {
                // Cells sit on a diamond grid at x = (tx - ty) * 0.64 and y = (tx + ty) * 0.64 *
                // tileRatio; with tileRatio 0.5, cell (2, 1) lands at (0.64, 0.96).
                var tileHeight = TileSize * isoWorld.tileRatio;
                for (ushort ty = 0, YL = layer.height; ty < YL; ty++)
                    for (ushort tx = 0, XL = layer.width; tx < XL; tx++)
                    {
                        layer.GetTileValue(tx, ty, out var sprite, out var flipX, out var flipY);
                        // GetTileValue returns -1 for an empty cell, so empty cells add no
                        // geometry.
                        if (sprite >= 0)
                        {
                            var x = (tx - ty) * TileSize;
                            var y = (ty + tx) * tileHeight;
                            CreateTile(new Vector3(x, y), sprite, flipX, flipY, uvs, vertices, triangles);
                        }
                    }

                // собираем меш
                return meshManager.Build(vertices.ToArray(), uvs.ToArray(), triangles.ToArray());
            }

            return null;
        }

        /// <summary>
        /// Создает тайл.
        /// </summary>
        /// <param name="position"></param>
        /// <param name="sprite"></param>
        /// <param name="flipX"></param>
        /// <param name="flipY"></param>
        /// <param name="uvs"></param>
        /// <param name="vertices"></param>
        /// <param name="triangles"></param>
        private void CreateTile(Vector3 position, int sprite, bool flipX, bool flipY,
            List<Vector2> uvs, List<Vector3> vertices, List<int> triangles)
        {
            var spriteList = sprites;
            // Indices beyond the sprite count and null sprite slots are logged and skipped instead
            // of throwing.
            var spr = spriteList != null && sprite < spriteList.Count ? spriteList[sprite] : null;
            if (spr == null)
            {
                LogWarn($"Sprite for position: {position} hasn't been found!");
                return;
            }

            // These are the left, top and right corners of a diamond 1.28 wide and 0.64 tall whose
            // bottom corner is at position; for (0, 0) they are (-0.64, 0.32), (0, 0.64) and
            // (0.64, 0.32).
            GetTile(new Vector3(position.x - TileSize, position.y + TileSize * 0.5f),
                new Vector3(position.x, position.y + TileSize),
                new Vector3(position.x + TileSize, position.y + TileSize * 0.5f),
                spr, flipX, flipY,
                uvs, vertices, triangles);
        }

        /// <summary>
        /// Создает тайл.
        /// </summary>
        /// <param name="vertex0"></param>
        /// <param name="vertex1"></param>
        /// <param name="vertex2"></param>
        /// <param name="sprite"></param>
        /// <param name="flipX"></param>
        /// <param name="flipY"></param>
        /// <param name="uvs"></param>
        /// <param name="vertices"></param>
        /// <param name="triangles"></param>
        private void GetTile(Vector3 vertex0, Vector3 vertex1, Vector3 vertex2, ISprite sprite, bool flipX, bool flipY,
            List<Vector2> uvs, List<Vector3> vertices, List<int> triangles)
        {
            // The bottom corner mirrors the top corner across vertex0's height; in the example, y
            // = 0.32 + 0.32 - 0.64 = 0, which gives (0, 0).
            var vertex3 = new Vector3(vertex1.x, vertex0.y + vertex0.y - vertex1.y);

            // защита от артефактов
            vertex0.x -= View.TileSize.TILE_HORIZONTAL_OVERLAP_OFFSET;
            // Each corner is pushed outward by the View.TileSize overlap constants, so
            // neighbouring diamonds overlap slightly.
            vertex1.y += View.TileSize.TILE_VERTICAL_OVERLAP_OFFSET;
            vertex2.x += View.TileSize.TILE_HORIZONTAL_OVERLAP_OFFSET;
            vertex3.y -= View.TileSize.TILE_VERTICAL_OVERLAP_OFFSET;

            // Indices are offset by the current vertex count so that the triangles left-top-right
            // and left-right-bottom refer to this tile's four vertices; vertices and uvs must grow
            // together for the indices to line up.
            var index = vertices.Count;
            vertices.AddRange(new[] {vertex0, vertex1, vertex2, vertex3});
            triangles.AddRange(new[]
            {
                index, index + 1, index + 2,
                index, index + 2, index + 3
            });

            var uv = GetUV(sprite);
            // The UVs are in the same left, top, right, bottom order as the vertices, so swapping
            // 0 and 2 mirrors horizontally and swapping 1 and 3 mirrors vertically.
            if (flipX)
                Swap(uv, 0, 2);

            if (flipY)
                Swap(uv, 1, 3);

            uvs.AddRange(uv);
        }

        /// <summary>
        /// Возвращает координаты текстуры.
        /// </summary>
        /// <param name="sprite"></param>
        /// <returns></returns>
        private Vector2[] GetUV(ISprite sprite)
        {
            // The diamond's corners are the midpoints of the unit square's edges, given in vertex
            // order: left, top, right, bottom.
            var uv = new[]
            {
                new Vector2(0, 0.5f),
                new Vector2(0.5f, 1),
                new Vector2(1, 0.5f),
                new Vector2(0.5f, 0)
            };
            return GetUV(uv, sprite);
        }

        /// <summary>
        /// Возвращает координаты текстуры.
        /// </summary>
        /// <param name="sprite"></param>
        /// <returns></returns>
        private Vector2[] GetUV(Vector2[] original, ISprite sprite)
        {
            var rect = sprite.rect;
            var texture = sprite.texture;
            var width = (float) texture.width;
            var height = (float) texture.height;
            // Maps unit-square points into the sprite's rectangle within its texture. For a 64x32
            // rect at (64, 0) in a 256x128 texture, left is 0.25, bottom is 0 and both spans are
            // 0.25, so (0, 0.5) becomes (0.25, 0.125).
            var left = rect.x / width;
            var bottom = rect.y / height;
            var uvWidth = rect.width / width;
            var uvHeight = rect.height / height;

            var newUV = new Vector2[original.Length];

            for (var i = 0; i < original.Length; i++)
                newUV[i] = new Vector2(left + uvWidth * original[i].x,
                    bottom + uvHeight * original[i].y);

            return newUV;
        }

        private void Swap<T>(T[] list, int a, int b)
        {
            var temp = list[a];
            list[a] = list[b];
            list[b] = temp;
        }
    }
}
