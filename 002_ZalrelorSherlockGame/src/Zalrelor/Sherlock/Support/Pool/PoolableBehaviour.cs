/*
 * Restores a pooled object's transform, alpha values, layer and sorting group to the values stored
 * in its public fields. The pool calls it through IPoolable when the object is released.
 */
using UnityEngine;
using Zalrelor.Sherlock.Game.View.UnityConst;
using Spine.Unity;
using UnityEngine.Rendering;

namespace Zalrelor.Sherlock.Support.Pool
{
    public class PoolableBehaviour : MonoBehaviour, IPoolable
    {
        /// <summary>
        /// The stored state DoReset writes back. Rotation holds Euler angles in degrees, and the
        /// alpha fields apply to the material, the sprite tint and the skeleton separately.
        /// </summary>
        public Vector3 position;
        public Vector3 rotation;
        public Vector3 scale = Vector3.one;

        public int sortingOrder;
        public string sortingLayer;
        public bool hasSortingLayer;
        public int objectSortingLayer;

        public float alpha = 1f;
        public float spriteAlpha = 1f;
        public float skeletonAlpha = 1f;

        public Renderer alphaRenderer;

        public SkeletonRenderer alphaSkeletonRenderer;

        public void DoReset()
        {
            var transform = base.transform;
            if (transform != null)
            {
                transform.localScale = scale;
                // Position and rotation are set in world space, while the scale is local.
                transform.SetPositionAndRotation(position, Quaternion.Euler(rotation));
            }

            if (alphaRenderer != null)
            {
                // Renderer.material gives this renderer its own material instance, so the alpha
                // change stays off the shared material asset.
                var material = alphaRenderer.material;
                // Materials whose shader lacks the colour property are left alone, which avoids
                // the error that writing a missing property raises.
                if (material != null && material.HasProperty(ShaderPropertyList.color))
                {
                    var color = material.color;
                    color.a = alpha;
                    material.color = color;
                }
                // A sprite's tint colour is separate from its material colour, so both are reset,
                // each with its own alpha.
                if (alphaRenderer is SpriteRenderer spriteRenderer)
                {
                    var color = spriteRenderer.color;
                    color.a = spriteAlpha;
                    spriteRenderer.color = color;
                }
            }

            if (alphaSkeletonRenderer != null)
            {
                var skeleton = alphaSkeletonRenderer.skeleton;
                if (skeleton != null)
                {
                    skeleton.A = skeletonAlpha;
                }
            }

            // Despite its name, objectSortingLayer is written to the object's layer, not to a
            // sorting layer.
            gameObject.layer = objectSortingLayer;
            // With hasSortingLayer set, a SortingGroup is added if missing and given the stored
            // order and layer name; otherwise any existing one is destroyed.
            if (hasSortingLayer)
            {
                var sortingGroup = GetComponent<SortingGroup>();
                if (sortingGroup == null) sortingGroup = gameObject.AddComponent<SortingGroup>();
                sortingGroup.sortingOrder = sortingOrder;
                sortingGroup.sortingLayerName = sortingLayer;
            }
            else
            {
                var sortingGroup = GetComponent<SortingGroup>();
                if (sortingGroup != null)
                {
                    // Unity's Destroy runs at the end of the frame, so the component still exists
                    // for the rest of this one.
                    Destroy(sortingGroup);
                }
            }
        }
    }
}
