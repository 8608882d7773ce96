/*
 * Drives an orthographic location camera. It exposes zoom as the ratio of a default orthographic
 * size to the current one, keeps the position in both world and iso coordinates through an iso
 * world, and saves and restores zoom and position with change tracking. The border logic builds
 * the four corners of the camera rectangle at a target position and size, crosses its two
 * diagonals with each edge of a closed move-border polygon, and derives either a corrective shift
 * (CheckBorders) or a zoom that fits (ZoomInsideMapBordersByTarget). Start finds an IsoWorld in
 * the scene when none was assigned.
 */
using System;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Model.SceneSave;
using Zalrelor.Sherlock.Game.Model.SceneSave.SaveData;
using Zalrelor.Sherlock.Game.Service;
using Zalrelor.Sherlock.Game.Util;
using Zalrelor.Sherlock.Support.Enum;
using Zalrelor.UnityCoreLib.Core.Logger;
using IsoTools;
using JetBrains.Annotations;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.Camera
{
    /// <summary>
    /// Serializable concrete SerializableField binding LocationCameraBehaviour to ILocationCamera.
    /// </summary>
    [Serializable]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class LocationCameraBehaviourField : Zalrelor.Sherlock.Game.Component.SerializableField<LocationCameraBehaviour, ILocationCamera> { }

    /// <summary>
    /// ExecuteInEditMode makes Unity run Start in the editor as well, so the IsoWorld lookup also
    /// happens outside play mode.
    /// </summary>
    [ExecuteInEditMode]
    public class LocationCameraBehaviour : CameraBehaviour, ILocationCamera
    {
        public const float POINT_TOLERANCE = 1.0f;

        /// <summary>
        /// The largest difference between the saved and current zoom that isChanged still treats as
        /// equal.
        /// </summary>
        private const float TOLERANCE = 0.00001f;

        /// <summary>
        /// One corner of the camera rectangle, tagged with which corner it is; CheckBorders uses
        /// the tag to choose an adjacent corner when two crossings occur.
        /// </summary>
        private readonly struct CameraAngle
        {
            private readonly Vector3 _position;

            /// <summary>
            /// Позиция угла в мировых координатах.
            /// </summary>
            public Vector3 position => _position;

            private readonly Direction2D45 _direction;

            public Direction2D45 direction => _direction;

            public CameraAngle(Vector3 position, Direction2D45 direction)
            {
                this._position = position;
                this._direction = direction;
            }
        }

        /// <summary>
        /// One edge of the move-border polygon, running from one vertex to the next.
        /// </summary>
        private readonly struct BorderSegment
        {
            private readonly Vector3 _startPosition;

            public Vector3 startPosition => _startPosition;

            private readonly Vector3 _endPosition;

            public Vector3 endPosition => _endPosition;

            public BorderSegment(Vector3 startPosition, Vector3 endPosition)
            {
                this._startPosition = startPosition;
                this._endPosition = endPosition;
            }
        }

        /// <summary>
        /// A crossing of a camera diagonal with a border edge. cameraAngle is the end of the
        /// diagonal nearer to the crossing, and distance is the gap between that corner and the
        /// crossing.
        /// </summary>
        private readonly struct Intersection
        {
            private readonly CameraAngle _cameraAngle;

            public CameraAngle cameraAngle => _cameraAngle;

            private readonly BorderSegment _borderSegment;

            /// <summary>
            /// Сегмент границы.
            /// </summary>
            public BorderSegment borderSegment => _borderSegment;

            private readonly Vector3 _position;

            public Vector3 position => _position;

            private readonly float _distance;

            public float distance => _distance;

            public Intersection(CameraAngle cameraAngle, BorderSegment borderSegment, Vector3 position,
                float distance)
            {
                this._cameraAngle = cameraAngle;
                this._borderSegment = borderSegment;
                this._position = position;
                this._distance = distance;
            }
        }

        /// <summary>
        /// The orthographic size at zoom 1; both the zoom property and CheckBorders divide it by a
        /// zoom value to get an orthographic size.
        /// </summary>
        [SerializeField] [HideInInspector]
        // ReSharper disable once InconsistentNaming
        private float _defaultSize = default;

        /// <summary>
        /// Vertices of a closed polygon: CheckBorders joins each vertex to the next and the last
        /// back to the first. The Vector2 values widen to Vector3 with z equal to 0.
        /// </summary>
        [SerializeField] [UsedImplicitly] private Vector2[] _moveBorders = new Vector2[8];

        /// <summary>
        /// Snapshot taken by ResetChanged. While it is null, isChanged reports true.
        /// </summary>
        private Zalrelor.Sherlock.Game.Model.SceneSave.SaveData.CameraSaveData _savedData = default;

        [SerializeField] [UsedImplicitly]
        // ReSharper disable once InconsistentNaming
        private IsoWorld _isoWorld = default;

        private IIsoWorld _world = default;
        // ReSharper disable once InconsistentNaming
        private float _targetZoom = default;
        private Vector3? _targetIsoPosition = default;

        /// <summary>
        /// Позиция камеры в изометрических координатах, куда хочется переместить камеру.
        /// </summary>
        [CanBeNull]
        public Vector3? targetIsoPosition
        {
            get { return _targetIsoPosition; }
            set { _targetIsoPosition = value; }
        }

        public bool isChanged
        {
            get
            {
                // True when no snapshot exists, when zoom has moved by more than TOLERANCE since
                // the snapshot, or when the saved position is not equivalent to the current
                // transform position.
                return _savedData == null ||
                       Math.Abs(_savedData.zoom - zoom) > TOLERANCE
                       || !(_savedData.position).IsEquivalent(transform.position);
            }
        }

        public float targetZoom
        {
            get { return _targetZoom; }
            set { _targetZoom = value; }
        }

        public float zoom
        {
            get
            {
                // Example: a default size of 5 with an orthographic size of 2.5 gives zoom 2.
                // Without a camera, the result is 0.
                if (_camera != null)
                    return _defaultSize / _camera.orthographicSize;

                return 0;
            }
            set
            {
                if (_camera != null)
                {
                    // Zero or a negative value restores the default size instead of dividing;
                    // otherwise a zoom of 4 with a default of 5 sets the orthographic size to
                    // 1.25.
                    if (value <= 0)
                    {
                        _camera.orthographicSize = _defaultSize;
                        return;
                    }

                    _camera.orthographicSize = _defaultSize / value;
                }
            }
        }

        public Vector3 position => transform.position;

        /// <summary>
        /// Negative infinity marks a value that has never been computed; the setter and
        /// PositionIsNotValid depend on this.
        /// </summary>
        private Vector3 _isoPosition = Vector3.negativeInfinity;
        private Vector3 _lastPosition = Vector3.negativeInfinity;

        public Vector3 isoPosition
        {
            get
            {
                // Conversion from screen to iso happens only when no iso value has been computed
                // yet or the transform has moved since the last conversion; otherwise the cached
                // value is returned.
                if (PositionIsNotValid())
                {
                    _lastPosition = transform.position;
                    _isoPosition = world.ScreenToIso(_lastPosition);
                }

                return _isoPosition;
            }
            set
            {
                // The iso value is mapped to screen space, but the current z is kept, so only x
                // and y move. Both caches are then updated, so the getter does not convert again.
                Vector3 pos = world.IsoToScreen(value);
                var t = transform;
                pos.z = t.position.z;
                t.position = pos;
                _lastPosition = pos;
                _isoPosition = value;
            }
        }

        public IIsoWorld world
        {
            get
            {
                // The serialized IsoWorld is wrapped only once, and a world that was assigned
                // directly takes precedence over it.
                if (_world == null && _isoWorld != null)
                    _world = new UnityIsoWorld(_isoWorld);
                return _world;
            }
            set
            {
                _world = value;
                // The serialized field is kept in step with the assigned world, so the getter and
                // Start both see it.
                _isoWorld = value.world;
            }
        }

        public bool IsViewInScreenRect(IIsoView view, float widthRatio = 0f, float heightRatio = 0f)
        {
            // Viewport coordinates run from 0 to 1 across the visible area, and the ratios are
            // margins on each side; with widthRatio 0.1, x must lie between 0.1 and 0.9.
            var viewPos = _camera.WorldToViewportPoint(view.position);

            var posX = viewPos.x;
            var posY = viewPos.y;

            ULog.Warn("[POS IN SCREEN RECT] x: " + posX + " - y: " + posY);

            return posX >= widthRatio && posX <= 1 - widthRatio && posY >= heightRatio &&
                   posY <= 1 - heightRatio;
        }

        public void ResetChanged()
        {
            // The current zoom and position become the reference that isChanged compares against.
            _savedData = ToSaveData() as CameraSaveData;
        }

        public IEntrySaveData ToSaveData()
        {
            // The world transform position is stored, not the iso position.
            return new CameraSaveData()
            {
                zoom = zoom,
                position = new PositionSaveData(transform.position)
            };
        }

        public void FromSaveData(IEntrySaveData data)
        {
            if (data == null)
                throw new ArgumentNullException(nameof(data));

            if (!(data is CameraSaveData casted))
            {
                throw new ArgumentException("Invalid data type. Expected: " +
                                            typeof(CameraSaveData) +
                                            ", got: " + data.GetType() + ".", nameof(data));
            }

            // Zoom is applied first, then the world position is written straight to the transform;
            // the cached iso position is recomputed on the next read.
            zoom = casted.zoom;
            transform.position = casted.position.ToVector3();
        }

        /// <summary>
        /// Есть ли пересечения целевой камеры с границами карты.
        /// Если да, вернётся ближайшее смещение вглубь карты.
        /// </summary>
        /// <param name="toPosition">Целевая позиция.</param>
        /// <param name="insidePosition">Ближайшее смещение вглубь карты.</param>
        /// <param name="toZoom">Целевой масштаб камеры (0 - не изменять).</param>
        /// <returns>true, если пересечения есть.</returns>
        public bool CheckIntersectionWithMapBorders(Vector3 toPosition, out Vector3 insidePosition,
            float toZoom = 0)
        {
            // The intersection list is not needed here, so only the corrected position and the
            // flag are returned.
            Intersection[] _;
            return CheckBorders(toPosition, out insidePosition, out _, toZoom);
        }

        /// <summary>
        /// Возвращает зум, при котором он будет послее зума на таргет, при этом сощраняя пропорции
        /// и находясь в пределах карты
        /// </summary>
        /// <param name="toPosition">Целевая позиция.</param>
        /// <param name="toZoom">Целевой масштаб камеры.</param>
        /// <returns>Масштаб.</returns>
        public float ZoomInsideMapBordersByTarget(Vector3 toPosition, float toZoom = 0)
        {
            // Without any crossing, this falls through and returns toZoom as given.
            if (CheckBorders(toPosition, out _, out var intersectionsWithBorders, toZoom))
            {
                var intersectionsCount = intersectionsWithBorders.Length;
                if (intersectionsCount > 0)
                {
                    // Определяем самое большое смещение.
                    var maxDistanceIntersection = intersectionsWithBorders[0];
                    if (intersectionsCount > 1)
                    {
                        for (var i = 1; i < intersectionsCount; i++)
                        {
                            var intersection = intersectionsWithBorders[i];
                            if (intersection.distance > maxDistanceIntersection.distance)
                                maxDistanceIntersection = intersection;
                        }
                    }

                    // d is the distance from the target centre to the corner that lies farthest
                    // past a border, which is half the camera diagonal.
                    var d = Vector3.Distance(toPosition, maxDistanceIntersection.cameraAngle.position);

                    // Возвращаем разницу между zoom и расстоянием до крайнего угла, если бы позиция была бы
                    // такой, чтобы он был на границе.
                    return (toZoom > 0 ? toZoom : zoom) * d / (d - maxDistanceIntersection.distance);
                }
            }

            // When there is no crossing, toZoom is returned unchanged, including 0.
            return toZoom;
        }

        /// <summary>
        /// Проверить есть ли пересечения с границами при заданных координатах камеры и зуме (scale).
        /// </summary>
        /// <param name="toPosition">Искомая изометрическая позиция камеры.</param>
        /// <param name="insidePosition">Скорректированная позиция камеры внутрь карты (если пересечения есть).</param>
        /// <param name="scale">Искомый масштаб камеры (0 - не изменять).</param>
        /// <returns>true, если пересечения есть.</returns>
        private bool CheckBorders(Vector3 toPosition, out Vector3 insidePosition,
            out Intersection[] intersectionsWithBorders,
            float scale = 0)
        {
            // Вектор смещения, если нет коллизии.
            insidePosition = toPosition;

            // Пересечения с границами.
            var intersectionsWithBordersList = new List<Intersection>();

            int screenWidth = pixelWidth, screenHeight = pixelHeight;

            // This is the half height of the view. With scale 0, the current orthographic size is
            // used; otherwise defaultSize divided by scale, which mirrors the zoom setter.
            var zoom = scale > 0 ? _defaultSize / scale : orthographicSize;

            var localMoveBorders = _moveBorders;

            // Смещения углов камеры.
            var offsetY = Vector3.up * zoom;
            // The half width is the half height times the aspect ratio; at 1920×1080 with a half
            // height of 5, it is about 8.89.
            var offsetX = Vector3.right * zoom * screenWidth / screenHeight;

            // Indices 0 and 1, and 2 and 3, are opposite corners that form the two diagonals. The
            // branches below also look up corners by index, so this order must stay as it is.
            var cameraAngles = new CameraAngle[]
            {
                new CameraAngle(toPosition - offsetY - offsetX, Direction2D45.LeftBottom), // Левый нижний угол.
                new CameraAngle(toPosition + offsetY + offsetX, Direction2D45.RightTop), // Правый верхний угол.
                new CameraAngle(toPosition + offsetY - offsetX, Direction2D45.LeftTop), // Левый верхний угол.
                new CameraAngle(toPosition - offsetY + offsetX, Direction2D45.RightBottom), // Правый нижний угол.
            };

            for (var i = 0; i < localMoveBorders.Length; i++)
            {
                var borderSegment = new BorderSegment(
                    localMoveBorders[i],
                    (i < localMoveBorders.Length - 1) ? localMoveBorders[i + 1] : localMoveBorders[0]);

                // The step of 2 means only the two diagonals are tested against each border edge,
                // not the sides of the rectangle.
                for (var j = 0; j < cameraAngles.Length; j += 2)
                {
                    var ca1 = cameraAngles[j];
                    var ca2 = cameraAngles[j + 1];

                    if (GeometryUtil.LineSegmentsIntersection(ca1.position, ca2.position,
                            borderSegment.startPosition, borderSegment.endPosition, out var intersection))
                    {
                        var d1 = Vector3.Distance(intersection, ca1.position);
                        var d2 = Vector3.Distance(intersection, ca2.position);

                        // The crossing is credited to the nearer end of the diagonal, since that
                        // corner is the one past the border.
                        var cameraAngle = (d1 < d2) ? ca1 : ca2;
                        var dist = Mathf.Min(d1, d2);
                        intersectionsWithBordersList.Add(
                            new Intersection(cameraAngle, borderSegment, intersection, dist));
                    }
                }
            }

            var intersectionsCount = intersectionsWithBordersList.Count;
            if (intersectionsCount > 0)
            {
                // Ближайшее очко пересечения.
                var intersection = intersectionsWithBordersList[0];

                var d = Vector3.zero;
                // With one crossing, the shift moves the offending corner exactly onto the
                // crossing point.
                if (intersectionsCount == 1)
                {
                    d = intersection.position - intersection.cameraAngle.position;
                }
                else if (intersectionsCount == 2)
                {
                    // Отсортируем, чтобы первым всегда шел дальний
                    var intersection2 = intersectionsWithBordersList[1];
                    // After this swap, intersection is the crossing with the larger distance and
                    // intersection2 is the other one.
                    if (intersection2.distance > intersection.distance)
                    {
                        intersection = intersection2;
                        intersection2 = intersectionsWithBordersList[0];
                    }

                    var cameraAngle = intersection.cameraAngle;
                    var borderSegment = intersection.borderSegment;

                    Vector3 cameraPointOfOpposite;
                    // The chosen point is a corner next to cameraAngle, so the segment below is a
                    // side of the camera rectangle. Which side is used depends on the corner of
                    // the other crossing.
                    if (cameraAngle.direction == Direction2D45.LeftBottom ||
                        cameraAngle.direction == Direction2D45.RightTop)
                    {
                        // Указан "левый нижний" или "правый верхний" угол камеры. Тогда используем противоположные.
                        cameraPointOfOpposite = (intersection2.cameraAngle.direction == Direction2D45.LeftTop)
                            ? cameraAngles[3].position
                            : // Правый нижний угол.
                            cameraAngles[2].position; // Левый верхний угол.
                    }
                    else // "Правый нижний" и "левый верхний" углы камеры.
                    {
                        // Используем "правый верхний" или "левый нижний" углы.
                        cameraPointOfOpposite = (intersection2.cameraAngle.direction == Direction2D45.LeftBottom)
                            ? cameraAngles[1].position
                            : // Правый верхний угол.
                            cameraAngles[0].position; // Левый нижний угол.
                    }

                    // If that side also crosses the same border edge, the corner is moved to that
                    // point; otherwise it is moved to the diagonal crossing.
                    if (GeometryUtil.LineSegmentsIntersection(cameraAngle.position, cameraPointOfOpposite,
                            borderSegment.startPosition, borderSegment.endPosition, out var intersection2_))
                    {
                        // Центрируем камеру относительно границ.
                        d = intersection2_ - cameraAngle.position;
                    }
                    else
                    {
                        // Нет пересечения во второй точке. То есть оставшиеся углы камеры не пересекают границы.
                        // Целимся поставить угол к границе.
                        d = intersection.position - cameraAngle.position;
                    }
                }
                else
                {
                    // Центрируем камеру по горизонтали и вертикали относительно границ.
                    var nearestY = intersectionsWithBordersList[0];
                    // With three or more crossings, one crossing is chosen for the x correction
                    // and one for the y correction, independently.
                    var nearestX = intersectionsWithBordersList[0];

                    // Точка для расчетов вертикального смещения.
                    var vertCalcPoint = nearestY.position;
                    // Setting y equal to the target's y makes this distance measure only the x
                    // (and z) offset from the target, and the loop keeps the crossing with the
                    // smallest such offset.
                    vertCalcPoint.y = toPosition.y;

                    var vertDistance = Vector3.Distance(toPosition, vertCalcPoint);

                    // Точка для расчетов горизонтального смещения.
                    var horCalcPoint = nearestX.position;
                    // In the same way, setting x equal to the target's x makes this distance
                    // measure only the y (and z) offset.
                    horCalcPoint.x = toPosition.x;

                    var horDistance = Vector3.Distance(toPosition, horCalcPoint);

                    // Ищем самую близкую точку для расчетов.
                    for (var i = 1; i < intersectionsCount; i++)
                    {
                        var item = intersectionsWithBordersList[i];

                        // Точка для расчетов вертикального смещения.
                        var calcVertItem = item.position;
                        calcVertItem.y = toPosition.y;

                        var v = Vector3.Distance(calcVertItem, toPosition);
                        if (v < vertDistance)
                        {
                            nearestY = item;
                            vertCalcPoint = calcVertItem;
                            vertDistance = v;
                        }

                        // Точка для расчетов горизонтального смещения.
                        var calcHorItem = item.position;
                        calcHorItem.x = toPosition.x;

                        var h = Vector3.Distance(calcHorItem, toPosition);
                        if (h < horDistance)
                        {
                            nearestX = item;
                            horCalcPoint = calcHorItem;
                            horDistance = h;
                        }
                    }

                    var cameraPos = nearestY.cameraAngle.position;
                    // Aligning the corners the same way makes the first difference a pure x shift
                    // and the second a pure y shift, so their sum corrects both axes at once.
                    cameraPos.y = toPosition.y;

                    var cameraPos2 = nearestX.cameraAngle.position;
                    cameraPos2.x = toPosition.x;

                    d = vertCalcPoint - cameraPos + horCalcPoint - cameraPos2;
                }

                // Сдвигаем камеру в точку согласования.
                d.z = 0;
                // The z component is dropped, so the correction never changes the camera's depth.
                insidePosition = toPosition + d;
            }

            // The array is always returned, and it is empty when nothing crossed.
            intersectionsWithBorders = intersectionsWithBordersList.ToArray();

            return intersectionsCount > 0;
        }

        private bool PositionIsNotValid()
        {
            // A stale cache is detected by comparing against the last converted transform
            // position, so any external move to the transform invalidates it.
            return _isoPosition.Equals(Vector3.negativeInfinity)
                   || !_lastPosition.Equals(transform.position);
        }

        private void Start()
        {
            // The scene is searched only when neither a serialized IsoWorld nor an assigned world
            // exists.
            if (_isoWorld == null && _world == null)
                _isoWorld = FindObjectOfType<IsoWorld>();

            if (_isoWorld == null && _world == null)
                ULog.Error("IsoWorld not found!");
        }

        public override string ToString()
        {
            return $"{nameof(LocationCameraBehaviour)}{{name={name}}}";
        }

        /// <inheritdoc />
        protected override void DoManagedDispose()
        {
            // The base disposal runs first, then the border, target and world references are
            // released.
            base.DoManagedDispose();

            _moveBorders = null;
            _targetIsoPosition = null;
            _isoWorld = null;
            _world = null;
        }

        /// <summary>
        /// The explicit interface implementation maps IBehaviour.name onto the Unity object name.
        /// </summary>
        string IBehaviour.name
        {
            get => this.name;
            set => this.name = value;
        }
    }
}
