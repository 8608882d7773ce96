using System.Collections.Generic;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.Gameplay.Field
{
    /// <summary>
    /// Vertex data collected quad by quad before it becomes one mesh.
    /// </summary>
    public class MeshBuildContext
    {
        public readonly List<Vector3> vertices = new List<Vector3>();
        public readonly List<int> triangles = new List<int>();
        public readonly List<Vector2> uvs = new List<Vector2>();
        public readonly List<Vector3> normals = new List<Vector3>();

        public void Clear()
        {
            vertices.Clear();
            triangles.Clear();
            uvs.Clear();
            normals.Clear();
        }

        /// <summary>
        /// A new mesh from the data collected so far; the lists are left as they are.
        /// </summary>
        public Mesh Generate()
        {
            return new Mesh
            {
                vertices = vertices.ToArray(),
                triangles = triangles.ToArray(),
                uv = uvs.ToArray(),
                normals = normals.ToArray(),
            };
        }
    }
}
