/*
 * Isometric view that reads and moves its position through an iso container, which lazily wraps an
 * IsoObject found on itself or a parent in Awake. Position reads return zero and writes are
 * dropped while no container exists. Setting a rotation is only allowed when the rotatable flag is
 * set. Managed dispose clears the container and resets the direction to None.
 */
using System;
using Zalrelor.Sherlock.Game.View.Iso;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.Sherlock.Support.Extension;
using UnityEngine;
using IsoTools;
using IsoTools.Internal;

namespace Zalrelor.Sherlock.Game.View
{
    public class IsoView : View, IIsoView
    {
        [SerializeField] private bool _isRotatable;
        [SerializeField] private bool _isUpOnlyRotatable = true;
        [SerializeField] private IsoDirection _isoDirection = IsoDirection.Back;
        [SerializeField] private IsoObject _containerField;
        /// <summary>
        /// Wrapper cache that is built on the first read of container from _containerField, or set
        /// directly. Once built, it is kept even if the field changes later.
        /// </summary>
        private IIsoObject _container;

        public bool isRotatable
        {
            get => _isRotatable;
            set => _isRotatable = value;
        }

        public bool isUpOnlyRotatable => _isUpOnlyRotatable;

        public virtual IsoDirection isoDirection
        {
            get => _isoDirection;
            set => _isoDirection = value;
        }

        public IIsoObject container
        {
            get
            {
                // With no field yet, the getter returns null and tries again on the next read.
                if (_container == null && _containerField != null)
                {
                    _container = new UnityIsoObject(_containerField);
                }

                return _container;
            }
            set => _container = value;
        }

        public Vector3 isoPosition
        {
            get => container?.position ?? Vector3.zero;
            set
            {
                if (container != null)
                {
                    container.position = value;
                }
            }
        }

        public Vector3 isoSize => container?.size ?? Vector3.zero;

        /// <summary>
        /// True when any IsoObject is found on this object or its children, through
        /// UnityEngine.Object's bool conversion.
        /// </summary>
        public bool isIsoObject => GetComponentInChildren<IsoObject>();

        public void SetIsoRotation(float angleY = TransformUtil.ISOMETRIC_ANGLE_Y)
        {
            if (!_isRotatable)
                throw new InvalidOperationException();
            rotation = TransformUtil.RotationByIsoAngle(angleY);
        }

        public void SetIsRotatable(bool value)
        {
            _isRotatable = value;
        }

        public void SetIsUpOnlyRotatable(bool value)
        {
            _isUpOnlyRotatable = value;
        }

        public override string ToString()
        {
            return $"IsoView{{name={name}, isoDirection={isoDirection}}}";
        }

        protected void ChangeIsoPositionByReal(Vector3 deltaPosition, bool ignoreZ)
        {
            var deltaIso = Vector3.zero;
            var container = this.container;
            // The screen delta's x and y go through ScreenToIso, whose Vector2 parameter drops z.
            // Its z is converted separately into iso height, or replaced with 0 when ignoreZ is
            // set. For example, z 2 on a tile height of 0.5 gives a height of 4.
            if (container != null)
                deltaIso = IsoUtils.Vec3ChangeZ(
                    container.ScreenToIso(deltaPosition), // изменение в 2д плоскости, добавляем значение высоты немного иначе
                    ignoreZ ? 0 : container.ScreenZToIso(deltaPosition.z)); // изменение высоты компонента 
            isoPosition += deltaIso;
        }

        protected override void DoManagedDispose()
        {
            base.DoManagedDispose();

            _container = null;
            _containerField = null;
            _isoDirection = IsoDirection.None;
        }

        #region MonoBehaviour

        private void Awake()
        {
            // A container assigned in the inspector wins; otherwise the nearest IsoObject on this
            // object or its parents is used.
            _containerField = _containerField ? _containerField : GetComponentInParent<IsoObject>();
        }

        #endregion
    }
}
