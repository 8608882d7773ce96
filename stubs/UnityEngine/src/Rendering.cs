// Stands in for the Unity engine (renderers, textures, sprites, materials, meshes, cameras, canvases): a plain replacement that lets the project's code run outside Unity.
// Nothing is drawn: these are holders of the values the code sets and reads.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Texture : Object
    {
        internal int widthValue = 1;
        internal int heightValue = 1;

        public virtual int width
        {
            get => widthValue;
            set => widthValue = value;
        }

        public virtual int height
        {
            get => heightValue;
            set => heightValue = value;
        }
    }

    /// <summary>A texture: its size, read from a PNG header when it is loaded from bytes (else kept).</summary>
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            widthValue = width;
            heightValue = height;
        }

        internal void LoadImage(byte[] data)
        {
            // Only a PNG's size is read, from the big-endian width and height in its header;
            // pixels are never decoded, and other data leaves the size unchanged. Unity's public
            // LoadImage decodes PNG or JPG into the texture and returns whether it succeeded.
            if (data == null || data.Length < 24 || data[0] != 0x89 || data[1] != (byte)'P' || data[2] != (byte)'N' || data[3] != (byte)'G') return;
            widthValue = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
            heightValue = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
        }
    }

    /// <summary>A rectangle of a texture with a pivot; its bounds are in world units (pixels / pixelsPerUnit).</summary>
    public sealed class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Rect textureRect => rect;
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; } = 100f;

        /// <summary>The sprite as one quad (full-rect mesh): corners in world units, uv over the texture.</summary>
        public Vector2[] vertices
        {
            get
            {
                var min = -pivot / pixelsPerUnit;
                var max = (rect.size - pivot) / pixelsPerUnit;
                return new[] { new Vector2(min.x, max.y), new Vector2(max.x, max.y), new Vector2(min.x, min.y), new Vector2(max.x, min.y) };
            }
        }

        public Vector2[] uv
        {
            get
            {
                var tw = texture != null && texture.width > 0 ? texture.width : 1f;
                var th = texture != null && texture.height > 0 ? texture.height : 1f;
                return new[]
                {
                    new Vector2(rect.xMin / tw, rect.yMax / th), new Vector2(rect.xMax / tw, rect.yMax / th),
                    new Vector2(rect.xMin / tw, rect.yMin / th), new Vector2(rect.xMax / tw, rect.yMin / th)
                };
            }
        }

        public ushort[] triangles => new ushort[] { 0, 1, 3, 3, 2, 0 };

        public Bounds bounds
        {
            get
            {
                var size = new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0.2f);
                var center = new Vector3((rect.width / 2f - pivot.x) / pixelsPerUnit, (rect.height / 2f - pivot.y) / pixelsPerUnit, 0f);
                return new Bounds(center, size);
            }
        }

        /// <summary>pivot is given relative to the rect (0..1), as in Unity; the property returns it in pixels.</summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f, uint extrude = 0)
        {
            return new Sprite
            {
                texture = texture,
                rect = rect,
                pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height),
                pixelsPerUnit = pixelsPerUnit,
                name = texture != null ? texture.name : ""
            };
        }
    }

    public sealed class Shader : Object
    {
        private static readonly Dictionary<string, int> propertyIds = new Dictionary<string, int>();

        /// <summary>
        /// Any name gives a new shader carrying that name, whereas Unity returns null for a shader
        /// it cannot find.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };

        public static int PropertyToID(string name)
        {
            lock (propertyIds)
            {
                if (!propertyIds.TryGetValue(name, out var id))
                {
                    id = propertyIds.Count + 1;
                    propertyIds[name] = id;
                }
                return id;
            }
        }
    }

    /// <summary>A material: the property values set on it.</summary>
    public class Material : Object
    {
        private readonly Dictionary<int, object> _values = new Dictionary<int, object>();

        public Material(Shader shader)
        {
            name = shader != null ? shader.name : "";
        }

        public Material(Material source)
        {
            name = source.name;
            foreach (var pair in source._values) _values[pair.Key] = pair.Value;
        }

        public Color color
        {
            get => Get(Shader.PropertyToID("_Color"), Color.white);
            set => _values[Shader.PropertyToID("_Color")] = value;
        }

        public Texture mainTexture
        {
            get => GetTexture("_MainTex");
            set => _values[Shader.PropertyToID("_MainTex")] = value;
        }

        private T Get<T>(int id, T fallback) => _values.TryGetValue(id, out var v) && v is T t ? t : fallback;

        public bool HasProperty(string name) => _values.ContainsKey(Shader.PropertyToID(name));
        public bool HasProperty(int nameID) => _values.ContainsKey(nameID);
        public void SetFloat(int nameID, float value) => _values[nameID] = value;
        public void SetInt(int nameID, int value) => _values[nameID] = (float)value;
        public void SetVector(int nameID, Vector4 value) => _values[nameID] = value;
        public Texture GetTexture(string name) => Get<Texture>(Shader.PropertyToID(name), null);
        public void SetVectorArray(int nameID, Vector4[] values) => _values[nameID] = values?.ToArray();
    }

    public class Renderer : Component
    {
        /// <summary>The material that a renderer carries when none is set, shared as Unity's default material is.</summary>
        private static readonly Material DefaultMaterial = new Material((Shader)null) { name = "Default-Material" };

        private Material _material = DefaultMaterial;
        private bool _ownsMaterial;

        public Material sharedMaterial
        {
            get => _material;
            set
            {
                _material = value;
                _ownsMaterial = false;
            }
        }

        /// <summary>Like Unity, the first read gives the renderer its own copy of the shared material.</summary>
        public Material material
        {
            get
            {
                if (_material != null && !_ownsMaterial)
                {
                    _material = new Material(_material) { name = _material.name + " (Instance)" };
                    _ownsMaterial = true;
                }
                return _material;
            }
            set
            {
                _material = value;
                _ownsMaterial = true;
            }
        }

        /// <summary>
        /// This is a zero-size box at the transform's position. MeshRenderer does not override it,
        /// so a mesh's vertices never affect its bounds here, whereas Unity gives the world-space
        /// box around the rendered geometry.
        /// </summary>
        public virtual Bounds bounds => new Bounds(transform != null ? transform.position : Vector3.zero, Vector3.zero);
    }

    public sealed class SpriteRenderer : Renderer
    {
        private Sprite _sprite;

        /// <summary>Setting a sprite sets size to the sprite's size in world units.</summary>
        public Sprite sprite
        {
            get => _sprite;
            set
            {
                _sprite = value;
                if (value != null) size = new Vector2(value.rect.width / value.pixelsPerUnit, value.rect.height / value.pixelsPerUnit);
            }
        }

        public Color color { get; set; } = Color.white;
        public Vector2 size { get; set; }

        public override Bounds bounds
        {
            get
            {
                if (_sprite == null || transform == null) return base.bounds;
                var local = _sprite.bounds;
                // The size is scaled but not rotated, whereas Unity's bounds grow to enclose a
                // rotated sprite.
                var scale = transform.lossyScale;
                return new Bounds(transform.TransformPoint(local.center),
                    new Vector3(Math.Abs(local.size.x * scale.x), Math.Abs(local.size.y * scale.y), Math.Abs(local.size.z * scale.z)));
            }
        }
    }

    public sealed class MeshRenderer : Renderer
    {
    }

    public sealed class MeshFilter : Component
    {
        private Mesh _mesh;

        public Mesh sharedMesh
        {
            get => _mesh;
            set => _mesh = value;
        }

        public Mesh mesh
        {
            // This returns the same mesh that sharedMesh holds and creates one only when none is
            // set. Unity's mesh getter gives the filter its own copy of a shared mesh.
            get => _mesh ?? (_mesh = new Mesh());
            set => _mesh = value;
        }
    }

    /// <summary>Vertex data holder; nothing reads its bounds here, so none are kept.</summary>
    public sealed class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public int[] triangles { get; set; } = new int[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
        public Vector3[] normals { get; set; } = new Vector3[0];

        public void RecalculateBounds()
        {
        }

        /// <summary>A flat mesh facing the camera: every normal is -z.</summary>
        public void RecalculateNormals() => normals = Enumerable.Repeat(new Vector3(0f, 0f, -1f), vertices?.Length ?? 0).ToArray();

        /// <summary>
        /// Does nothing, unlike Unity, which computes tangents from the mesh data.
        /// </summary>
        public void RecalculateTangents()
        {
        }
    }

    public sealed class TrailRenderer : Renderer
    {
        public float time { get; set; } = 5f;

        /// <summary>
        /// Does nothing, since this stub keeps no trail points; Unity removes the points the trail
        /// has laid down.
        /// </summary>
        public void Clear()
        {
        }
    }

    /// <summary>
    /// An orthographic camera (the scenes that would set it up are not written; the game is 2D) looking along
    /// its local +z over the Screen. Converts between screen, viewport and world points.
    /// </summary>
    public sealed class Camera : Behaviour
    {
        /// <summary>The first enabled camera: no scene tags one as the main camera here.</summary>
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled);

        public float orthographicSize { get; set; } = 5f;
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

        private Rect PixelRect => new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height);

        public int pixelWidth => (int)PixelRect.width;
        public int pixelHeight => (int)PixelRect.height;

        public float aspect
        {
            get => _aspect ?? (pixelHeight > 0 ? (float)pixelWidth / pixelHeight : 1f);
            set => _aspect = value;
        }

        private float? _aspect;

        /// <summary>Viewport (0..1, z = distance from the camera) to world.</summary>
        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            var local = new Vector3((position.x * 2f - 1f) * orthographicSize * aspect, (position.y * 2f - 1f) * orthographicSize, position.z);
            return transform.position + transform.rotation * local;
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            var local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            if (orthographicSize == 0f || aspect == 0f) return new Vector3(0.5f, 0.5f, local.z);
            return new Vector3(local.x / (orthographicSize * aspect) / 2f + 0.5f, local.y / orthographicSize / 2f + 0.5f, local.z);
        }

        private Vector3 ScreenToViewportPoint(Vector3 position)
        {
            var p = PixelRect;
            return new Vector3((position.x - p.x) / p.width, (position.y - p.y) / p.height, position.z);
        }

        public Vector3 ViewportToScreenPoint(Vector3 position)
        {
            var p = PixelRect;
            return new Vector3(p.x + position.x * p.width, p.y + position.y * p.height, position.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position) => ViewportToWorldPoint(ScreenToViewportPoint(position));

        public Vector3 WorldToScreenPoint(Vector3 position) => ViewportToScreenPoint(WorldToViewportPoint(position));

        /// <summary>A ray along the camera's forward from the screen point on the camera's plane.</summary>
        public Ray ScreenPointToRay(Vector3 position) =>
            new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0f)), transform.rotation * Vector3.forward);
    }

    public enum RenderMode
    {
        ScreenSpaceOverlay = 0
    }

    [RequireComponent(typeof(RectTransform))]
    public sealed class Canvas : Behaviour
    {
        public RenderMode renderMode { get; set; }
        public float scaleFactor { get; set; } = 1f;
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
    }

    [Serializable]
    public struct Keyframe
    {
        public float time { get; set; }
        public float value { get; set; }
        public float inTangent { get; set; }
        public float outTangent { get; set; }
    }

    /// <summary>A curve through keys, evaluated with cubic Hermite segments from the keys' tangents.</summary>
    [Serializable]
    public class AnimationCurve
    {
        [SerializeField] private Keyframe[] m_Keys = new Keyframe[0];

        public AnimationCurve(params Keyframe[] keys)
        {
            m_Keys = keys == null ? new Keyframe[0] : keys.OrderBy(k => k.time).ToArray();
        }

        public float Evaluate(float time)
        {
            if (m_Keys.Length == 0) return 0f;
            if (time <= m_Keys[0].time) return m_Keys[0].value;
            for (var i = 0; i < m_Keys.Length - 1; i++)
            {
                var a = m_Keys[i];
                var b = m_Keys[i + 1];
                if (time > b.time) continue;
                var dt = b.time - a.time;
                if (dt <= 0f) return b.value;
                var t = (time - a.time) / dt;
                var t2 = t * t;
                var t3 = t2 * t;
                // Infinite tangents are not treated as steps here and give non-finite results,
                // whereas Unity holds a.value across such a segment.
                return (2f * t3 - 3f * t2 + 1f) * a.value + (t3 - 2f * t2 + t) * a.outTangent * dt +
                       (-2f * t3 + 3f * t2) * b.value + (t3 - t2) * b.inTangent * dt;
            }
            return m_Keys[m_Keys.Length - 1].value;
        }
    }
}
