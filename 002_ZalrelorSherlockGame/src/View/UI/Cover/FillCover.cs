/*
 * UGUI Graphic that fills its rect and cuts rounded rectangular holes into it with a shader
 * material, and decides raycasts from the same holes. Setup must run first, because AddHole maps
 * each world-space rect to screen space through the stored camera for the shader and to local
 * space for hit tests. Every AddHole or Clear calls UpdateHoles, which builds a new material from
 * the whole _holes list. Holes whose edges touch lose the rounding along the shared side and gain
 * small inverse-corner squares where the joined outline turns inward.
 */
using System;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.View.Camera;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.Sherlock.Support.Enum;
using Zalrelor.UnityCoreLib.Core.Logger;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.UI;

namespace Zalrelor.Sherlock.Game.View.UI.Cover
{
    /// <summary>
    /// Реализация <see cref="IFillCover" /> для UGUI.
    /// </summary>
    public class FillCover : Graphic, ILayoutElement, IFillCover
    {
        /// <summary>
        /// Property IDs are resolved once and reused by every UpdateHoles call.
        /// </summary>
        private static readonly int _holesId = Shader.PropertyToID("_Holes");
        private static readonly int _cornersId = Shader.PropertyToID("_Corners");
        private static readonly int _inverseAndRadiusId = Shader.PropertyToID("_InverseAndRadius");
        private static readonly int _holesCountId = Shader.PropertyToID("_HolesCount");

        /// <summary>
        /// Used whenever AddHole gets a negative radius; like any radius, it is then scaled by the
        /// canvas scaleFactor.
        /// </summary>
        private const float RADIUS_DEFAULT = 16;
        /// <summary>
        /// Capacity of the shader arrays. Real holes and inverse corners share these slots.
        /// </summary>
        private const byte MAX_HOLES_COUNT = 20;
        
        /// <summary>
        /// Three parallel arrays in which slot i of each holds one shader entry: screen rect,
        /// inverse flag with radius, and corner mask. Entries go in call order, so a hole's inverse
        /// corners come before it.
        /// </summary>
        private sealed class MaterialData
        {
            public readonly Vector4[] holes, inverseAndRadius, corners;
            private byte _index;

            public MaterialData(byte maxHolesCount)
            {
                holes = new Vector4[maxHolesCount];
                inverseAndRadius = new Vector4[maxHolesCount];
                corners = new Vector4[maxHolesCount];
                _index = 0;
            }

            /// <summary>
            /// Writes the next free slot. Does nothing when every slot is used.
            /// </summary>
            public void Add(Vector4 hole, Vector4 inverseAndRadiusInfo, Vector4 cornersInfo)
            {
                if (_index >= holes.Length)
                {
                    return;
                }

                holes[_index] = hole;
                inverseAndRadius[_index] = inverseAndRadiusInfo;
                corners[_index] = cornersInfo;
                ++_index;
            }
        }

        private MaterialData _currentMaterialData;

        /// <summary>
        /// Every added hole in insertion order, including those past MAX_HOLES_COUNT. Only the
        /// first MAX_HOLES_COUNT are drawn, but hit tests use them all.
        /// </summary>
        private List<FillCoverHole> _holes = new List<FillCoverHole>();

        [SerializeField]
        [DisposeMode(DisposeModeType.Ignore)]
        private CameraBehaviourField _uiCamera;
        
        // Layout Interface
        public float minWidth => 0;
        /// <summary>
        /// Zero minimum and preferred sizes with flexible sizes of -1 make the cover ask a layout
        /// group for no space.
        /// </summary>
        public float preferredWidth => 0;
        public float flexibleWidth => -1;

        public float minHeight => 0;
        public float preferredHeight => 0;
        public float flexibleHeight => -1;

        public int layoutPriority => 0;

        public bool isEnabled { get => this.enabled; set => this.enabled = value; }

        /// <summary>
        /// Must run before AddHole or IsPointerOnHole, which both dereference _uiCamera. The field
        /// is created when none was serialized.
        /// </summary>
        public void Setup(ICameraDisplay uiCamera)
        {
            if (_uiCamera == null)
            {
                _uiCamera = new CameraBehaviourField();
            }
            
            _uiCamera.value = uiCamera;
        }

        /// <summary>
        /// Rebuilds with an empty list, so the material gets a hole count of zero.
        /// </summary>
        public void Clear()
        {
            _holes.Clear();
            UpdateHoles();
        }

        /// <summary>
        /// Holes from this overload never block raycasts.
        /// </summary>
        public void AddHole(Rect value, float cornerRadius = -1)
        {
            AddHole(value, false, cornerRadius);
        }
        
        public void AddHole(Rect value, bool blocksRaycasts, float cornerRadius = -1)
        {
            // Screen-space corners that become the shader's x, y, width, height.
            ICameraDisplay camera = _uiCamera.value;
            Vector3 min = camera.WorldToScreenPoint(value.min);
            Vector3 max = camera.WorldToScreenPoint(value.max);
            
            Rect rect = Rect.MinMaxRect(min.x, min.y, max.x, max.y);
            
            Canvas c = canvas;
            // Without a canvas the scale is 1. Example: radius 16 on a canvas with scaleFactor 2
            // becomes 32, in the same units as the screen rect.
            float scale = c == null ? 1 : c.scaleFactor;

            // Local-space rect that the raycast and pointer checks test against.
            Vector3 pos = transform.InverseTransformPoint(value.min);
            Vector3 pox = transform.InverseTransformPoint(value.max);

            Rect ri = Rect.MinMaxRect(pos.x, pos.y, pox.x, pox.y);

            List<FillCoverHole> holes = _holes;
            
            // Only negative values mean the default; zero passes through unchanged.
            if (cornerRadius < 0)
            {
                cornerRadius = RADIUS_DEFAULT;
            }

            // The FillCoverHole constructor throws ArgumentOutOfRangeException when the local rect
            // has no positive width or height, so the list stays unchanged.
            FillCoverHole hole = new FillCoverHole(ri, blocksRaycasts, cornerRadius * scale,
                new Vector4(rect.x, rect.y, rect.width, rect.height));
            
            holes.Add(hole);
            
            // The extra hole is still stored and hit-tested; UpdateHoles warns and draws only the
            // first MAX_HOLES_COUNT.
            if (holes.Count > MAX_HOLES_COUNT)
            {
                ULog.Error($"Unsupported holes count: {holes.Count}, maximum allowed: {MAX_HOLES_COUNT}");
            }

            UpdateHoles();
        }
        
        /// <summary>
        /// Valid only inside the rect and outside every non-blocking hole. Example: a point inside
        /// a hole added with blocksRaycasts false gives false; over a blocking hole it gives true.
        /// </summary>
        public bool IsRaycastLocationValid(Vector2 screenPoint, UnityEngine.Camera eventCamera)
        {
            if (!RectTransformUtility.ScreenPointToLocalPointInRectangle(rectTransform, screenPoint, eventCamera,
                out Vector2 local))
            {
                return false;
            }

            List<FillCoverHole> holes = _holes;
            int count = holes.Count;
            for (int i = 0; i < count; ++i)
            {
                FillCoverHole hole = holes[i];
                if (!hole.isBlockRaycasts)
                {
                    if (hole.rect.Contains(local))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Unlike IsRaycastLocationValid, ignores isBlockRaycasts and reports any hole under the
        /// point. With no holes it returns false without converting the point.
        /// </summary>
        public bool IsPointerOnHole(Vector2 screenPoint)
        {
            List<FillCoverHole> holes = _holes;
            int count = holes.Count;
            if (count > 0 && RectTransformUtility.ScreenPointToLocalPointInRectangle(rectTransform, screenPoint,
                _uiCamera.target.GetCamera(), out Vector2 local))
            {
                for (int i = 0; i < count; ++i)
                {
                    if (holes[i].rect.Contains(local))
                    {
                        return true;
                    }
                }

            }

            return false;
        }

        public void CalculateLayoutInputHorizontal()
        {
        }

        public void CalculateLayoutInputVertical()
        {
        }

        public void Dispose()
        {
            _uiCamera = null;
            _currentMaterialData = null;
        }
        
        /// <summary>
        /// Compares each drawn hole with every drawn hole whose screen rect shares an edge. Because
        /// the check uses float Equals, an edge counts as shared only on exact equality. Corners
        /// along a shared edge are squared off. An inverse corner is added when the neighbor
        /// reaches more than one radius past that end of the edge and no hole covers the point just
        /// outside the corner.
        /// </summary>
        private void UpdateHoles()
        {
            // A fresh material is built on every call and replaces the previous one. The shader is
            // looked up by name.
            Material instance = new Material(Shader.Find("Sherlock/UI/SpriteWithHoles"));

            int validCount = _holes.Count;
            if (validCount > MAX_HOLES_COUNT)
            {
                ULog.Warn($"Sprite has {validCount} holes, truncate to {MAX_HOLES_COUNT}");
                validCount = MAX_HOLES_COUNT;
            }

            // Starts as the number of drawn holes and grows by one for each inverse corner. It is
            // later clamped to MAX_HOLES_COUNT, the same limit at which MaterialData.Add stops
            // writing.
            int holesCount = validCount;

            MaterialData data = new MaterialData(MAX_HOLES_COUNT);

            for (int i = 0; i < validCount; ++i)
            {
                FillCoverHole cHole = _holes[i];
                
                Vector4 hole = cHole.hole;
                Rect cHoleRect = new Rect(hole.x, hole.y, hole.z, hole.w);
                float radius = cHole.cornerRadius;
                // Side of an inverse-corner square: twice the radius.
                float holeRadius = radius * 2;
                
                // Проверяем все дырки, которые не будут включены в маску целеком
                
                Vector4 corners = Vector4.one;
                for (int j = 0; j < validCount; ++j)
                {
                    Vector4 border = _holes[j].hole;
                    
                    Rect holeRect = new Rect(border.x, border.y, border.z, border.w);
                    
                    // Проверяем, находятся ли дырки друг под другом
                    if (holeRect.xMax > cHoleRect.xMin && holeRect.xMin < cHoleRect.xMax)
                    {
                        if (holeRect.yMax.Equals(cHoleRect.yMin))
                        {
                            // Первая дырка под текущей
                            if (holeRect.xMin <= cHoleRect.xMin)
                            {
                                // Example, radius 16: hole x 100..200, y 50..150 and neighbor x
                                // 40..260, y 0..50. Since 100 > 56 and no hole covers (84, 66), a
                                // 32 square goes at (68, 50). Since 260 > 216, another goes at
                                // (200, 50). Corners x and y both become 0.
                                if (cHoleRect.xMin > holeRect.xMin + radius
                                    && !HasHoleInPoint(cHoleRect.xMin - radius, cHoleRect.yMin + radius))
                                {
                                    AddInverseCorner(data, new Vector2(cHoleRect.xMin - holeRadius,
                                            cHoleRect.yMin), radius, Direction2D45.RightTop);
                                    ++holesCount;
                                }

                                // Cleared even when no inverse corner was added, e.g. when both
                                // left edges are equal.
                                corners.x = 0;
                            }

                            if (holeRect.xMax >= cHoleRect.xMax)
                            {
                                if (holeRect.xMax > cHoleRect.xMax + radius
                                    && !HasHoleInPoint(cHoleRect.xMax + radius, cHoleRect.yMin + radius))
                                {
                                    AddInverseCorner(data,
                                        new Vector2(cHoleRect.xMax, cHoleRect.yMin),
                                        radius, Direction2D45.LeftTop);
                                    ++holesCount;
                                }

                                corners.y = 0;
                            }
                        }
                        else if (holeRect.yMin.Equals(cHoleRect.yMax))
                        {
                            // Первая дырка над текущей
                            if (holeRect.xMin <= cHoleRect.xMin)
                            {
                                if (cHoleRect.xMin > holeRect.xMin + radius
                                    && !HasHoleInPoint(cHoleRect.xMin - radius, cHoleRect.yMax - radius))
                                {
                                    AddInverseCorner(data,
                                        new Vector2(cHoleRect.xMin - holeRadius, cHoleRect.yMax - holeRadius),
                                        radius, Direction2D45.RightBottom);
                                    ++holesCount;
                                }

                                corners.z = 0;
                            }

                            if (holeRect.xMax >= cHoleRect.xMax)
                            {
                                if (holeRect.xMax > cHoleRect.xMax + radius
                                    && !HasHoleInPoint(cHoleRect.xMax + radius, cHoleRect.yMax - radius))
                                {
                                    AddInverseCorner(data,
                                        new Vector2(cHoleRect.xMax, cHoleRect.yMax - holeRadius),
                                        radius, Direction2D45.LeftBottom);
                                    ++holesCount;
                                }

                                corners.w = 0;
                            }
                        }
                    }
                    else if (holeRect.yMax > cHoleRect.yMin && holeRect.yMin < cHoleRect.yMax)
                    {
                        // Same rules with the axes swapped. Here the neighbor's vertical extent
                        // decides the squared corners and the inverse squares.
                        if (holeRect.xMax.Equals(cHoleRect.xMin))
                        {
                            // Первая дырка слева от текущей
                            if (holeRect.yMin <= cHoleRect.yMin)
                            {
                                if (cHoleRect.yMin > holeRect.yMin + radius
                                    && !HasHoleInPoint(cHoleRect.xMin + radius, cHoleRect.yMin - radius))
                                {
                                    AddInverseCorner(data,
                                        new Vector2(cHoleRect.xMin, cHoleRect.yMin - holeRadius),
                                        radius, Direction2D45.LeftBottom);
                                    ++holesCount;
                                }

                                corners.x = 0;
                            }

                            if (holeRect.yMax >= cHoleRect.yMax)
                            {
                                if (holeRect.yMax > cHoleRect.yMax + radius
                                    && !HasHoleInPoint(cHoleRect.xMin + radius, cHoleRect.yMax + radius))
                                {
                                    AddInverseCorner(data,
                                        new Vector2(cHoleRect.xMin, cHoleRect.yMax),
                                        radius, Direction2D45.LeftTop);
                                    ++holesCount;
                                }

                                corners.z = 0;
                            }
                        }
                        else if (holeRect.xMin.Equals(cHoleRect.xMax))
                        {
                            // Первая дырка справа от текущей
                            if (holeRect.yMin <= cHoleRect.yMin)
                            {
                                if (cHoleRect.yMin > holeRect.yMin + radius
                                    && !HasHoleInPoint(cHoleRect.xMax - radius, cHoleRect.yMin - radius))
                                {
                                    AddInverseCorner(data,
                                        new Vector2(cHoleRect.xMax - holeRadius, cHoleRect.yMin - holeRadius), radius,
                                        Direction2D45.RightBottom);
                                    ++holesCount;
                                }

                                corners.y = 0;
                            }

                            if (holeRect.yMax >= cHoleRect.yMax)
                            {
                                if (holeRect.yMax > cHoleRect.yMax + radius
                                    && !HasHoleInPoint(cHoleRect.xMax - radius, cHoleRect.yMax + radius))
                                {
                                    AddInverseCorner(data,
                                        new Vector2(cHoleRect.xMax - holeRadius, cHoleRect.yMax), radius,
                                        Direction2D45.RightTop);
                                    ++holesCount;
                                }

                                corners.w = 0;
                            }
                        }
                    }
                }

                // The hole itself is written after its inverse corners, with its own radius and
                // the mask built above.
                AddHole4Mat(data, cHole.hole, cHole.cornerRadius, false, corners);
            }

            // Arrays are always MAX_HOLES_COUNT long; slots past the written entries stay zero.
            instance.SetVectorArray(_holesId, data.holes);
            instance.SetVectorArray(_cornersId, data.corners);
            instance.SetVectorArray(_inverseAndRadiusId, data.inverseAndRadius);
            instance.SetInt(_holesCountId, Mathf.Min(holesCount, MAX_HOLES_COUNT));

            material = instance;
            _currentMaterialData = data;
        }

        /// <summary>
        /// Turns direction into a one-hot mask (LeftTop x, RightTop y, LeftBottom z, RightBottom w)
        /// and writes a square of side 2r with the inverse flag set. Any other direction leaves the
        /// mask zero.
        /// </summary>
        private void AddInverseCorner(MaterialData data, Vector2 position, float radius, Direction2D45 direction)
        {
            Vector4 corner = Vector4.zero;

            switch (direction)
            {
                case Direction2D45.LeftTop:
                    corner.x = 1;
                    break;
                case Direction2D45.RightTop:
                    corner.y = 1;
                    break;
                case Direction2D45.LeftBottom:
                    corner.z = 1;
                    break;
                case Direction2D45.RightBottom:
                    corner.w = 1;
                    break;
            }

            float holeSide = radius * 2;
            
            AddHole4Mat(data,
                new Vector4(position.x, position.y, holeSide, holeSide),
                radius, true, corner);
        }

        private void AddHole4Mat(MaterialData data, Vector4 hole, float radius, bool inverse, Vector4 corners)
        {
            // Radius may not exceed half the shorter side. Example: a 20 by 60 hole with radius 16
            // is cut to 10 with a warning. Inverse squares are 2r wide, so their radius is never
            // cut.
            float maxRadius = Mathf.Min(hole.z * 0.5f, hole.w * 0.5f);
            if (maxRadius < radius)
            {
                ULog.Warn($"Radius is too big. Radius: {radius}, hole: {hole}. Truncated to {maxRadius}");
                radius = maxRadius;
            }
            
            // Packs the inverse flag into x and the radius into y; z and w stay 0.
            data.Add(hole, new Vector4(inverse ? 1 : 0, radius), corners);
        }

        /// <summary>
        /// Uses strict comparisons on each screen rect, so a point exactly on an edge doesn't
        /// count. All stored holes are checked, even those past the drawn limit.
        /// </summary>
        private bool HasHoleInPoint(float x, float y)
        {
            List<FillCoverHole> holes = _holes;
            int count = holes.Count;
            for (int i = 0; i < count; ++i)
            {
                Vector4 po = holes[i].hole;
                
                if (po.x < x && po.x + po.z > x && po.y < y && po.y + po.w > y)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
