using System.Diagnostics.CodeAnalysis;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Component.Manager {
    /// <summary>
    /// Менеджер для создания сетки.
    /// <remarks>
    /// Вынесен в главный функционал для того, чтобы PlatformSystem мог использовать Unity-компонент.
    /// </remarks>
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class UnityMeshManager : IMeshManager {
        /// <summary>
        /// Bounds and normals are recalculated after the arrays are set, so the mesh is ready to
        /// render.
        /// </summary>
        public Mesh Build(Vector3[] vertices, Vector2[] uv, int[] trianles) {
            var mesh = new Mesh {
                vertices = vertices,
                uv = uv,
                triangles = trianles,
            };

            mesh.RecalculateBounds();
            mesh.RecalculateNormals();

            return mesh;
        }
    }
}
