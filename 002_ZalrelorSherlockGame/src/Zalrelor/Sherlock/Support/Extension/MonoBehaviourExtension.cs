/*
 * Reads and writes UI placement through a component's RectTransform. When none is present, it
 * falls back to the plain Transform and logs an error. Positions use anchored coordinates when a
 * RectTransform exists but world coordinates in the fallback, so the two branches return values in
 * different spaces. Size has no fallback value: reads give zero and writes are skipped.
 */
using Zalrelor.UnityCoreLib.Core.Logger;
using UnityEngine;

namespace Zalrelor.Sherlock.Support.Extension
{
    public static class MonoBehaviourExtension
    {
        /// <summary>
        /// Возвращает текущую позицию, считаю, что это компонент UI
        /// </summary>
        internal static Vector3 GetUIPosition(this MonoBehaviour behaviour)
        {
            var rectTransform = behaviour.GetComponent<RectTransform>();
            if (rectTransform != null)
            {
                // anchoredPosition is 2D, so the returned z is always 0.
                return rectTransform.anchoredPosition;
            }

            ULog.Error($"{behaviour} - can't find RectTransform, using transform position.");
            return behaviour.transform.position;
        }

        /// <summary>
        /// Устанавливает позицию, считаем, что это UI
        /// </summary>
        internal static void SetUIPosition(this MonoBehaviour behaviour, Vector3 value)
        {
            var rectTransform = behaviour.GetComponent<RectTransform>();
            if (rectTransform != null)
            {
                // Assigning to the 2D anchoredPosition drops value.z.
                rectTransform.anchoredPosition = value;
            }
            else
            {
                ULog.Error($"{behaviour} - can't find RectTransform, set transform position.");
                behaviour.transform.position = value;
            }
        }

        /// <summary>
        /// Возвращает размер (ширина-высота)
        /// </summary>
        internal static Vector3 GetUISize(this MonoBehaviour behaviour)
        {
            var rectTransform = behaviour.GetComponent<RectTransform>();
            if (rectTransform != null)
            {
                // sizeDelta is the size relative to the anchors, and it equals the width and
                // height only when the anchors coincide.
                return rectTransform.sizeDelta;
            }

            ULog.Error($"{behaviour} - can't find RectTransform, size is zero.");
            return Vector3.zero;
        }

        /// <summary>
        /// Устанавливает размер (ширина-высота)
        /// </summary>
        internal static void SetUISize(this MonoBehaviour behaviour, Vector3 value)
        {
            var rectTransform = behaviour.GetComponent<RectTransform>();
            if (rectTransform != null)
            {
                rectTransform.sizeDelta = value;
            }
            else
            {
                ULog.Error($"{behaviour} - can't find RectTransform, set size ignored.");
            }
        }

        /// <summary>
        /// Конвертирует точку из локальных координат в мировые, каждая координата конвертируется как и сам трансформ
        /// </summary>
        internal static Vector3 GetUIPointToWorldSpace(this MonoBehaviour behaviour, Vector3 point)
        {
            var rect = behaviour.transform as RectTransform;
            if (rect != null)
            {
                // TransformPoint applies the position, rotation and scale of the whole parent
                // chain.
                return rect.TransformPoint(point);
            }

            ULog.Error($"{behaviour} - can't find RectTransform, using transform to convert point to world space.");
            return behaviour.transform.TransformPoint(point);
        }

        /// <summary>
        /// Вернуть границы компонента в мировых координатах <see cref="MonoBehaviourExtension.GetUIPointToWorldSpace"/>
        /// </summary>
        internal static Rect GetUIBoundsInWorldSpace(this MonoBehaviour behaviour, float padding = 0)
        {
            var rect = behaviour.transform as RectTransform;
            if (rect != null)
            {
                // Padding widens each side. A 100x50 rect centered on its pivot with padding 10
                // spans local (-60,-35) to (60,35) before conversion.
                var paddingVector = new Vector2(padding, padding);
                var rectLocal = rect.rect;
                var worldMin = rect.TransformPoint(rectLocal.min - paddingVector);
                var worldMax = rect.TransformPoint(rectLocal.max + paddingVector);
                // Only the converted min and max corners define the result, with x and y taken
                // from each.
                return Rect.MinMaxRect(worldMin.x, worldMin.y, worldMax.x,
                    worldMax.y);
            }

            ULog.Error(
                $"{behaviour} - can't find RectTransform, return zero as bounds.");
            return Rect.zero;
        }
    }
}
