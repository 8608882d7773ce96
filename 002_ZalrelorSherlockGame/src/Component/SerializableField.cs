/*
 * Wraps one inspector-serialized Unity object together with an optional interface reference set
 * from code, and callers read either one through value.
 */
using System;
using UnityEngine;
using Zalrelor.UnityCoreLib.Core;
using Zalrelor.UnityCoreLib.Core.Logger;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Component
{
    /// <summary>
    /// Сериализуемое поле, одновременно позволяет хранить целевой объект (MonoBehaviour),
    /// и ссылку на его интерфейс, который задается отдельным типом-параметром.
    /// 
    /// Используется для возможности доступа к значению как из инспектора (target),
    /// так из код.
    /// </summary>
    [Serializable]
    public class SerializableField<TField, TInterface> : Disposable, ISerializableField
        where TField : UnityEngine.Object, TInterface
        where TInterface : class
    {
        public TField target;
        private TInterface _value;

        /// <summary>
        /// Reads prefer the code-set _value and fall back to target. Setting stores the interface
        /// and mirrors it into target only when it is a TField; otherwise target becomes null.
        /// </summary>
        public TInterface value
        {
            get
            {
                return _value ?? target;
            }
            set
            {
                _value = value;
                target = _value as TField;
            }
        }

        /// <summary>
        /// Looks up TField on behaviour, or with findInChildren also on its children, and stores
        /// the result in target only, so a previously set _value still wins in value. Logs a
        /// warning and returns null when nothing is found.
        /// </summary>
        public TInterface FindAndSet(MonoBehaviour behaviour, bool findInChildren = false)
        {
            var values = findInChildren
                ? behaviour.GetComponentInChildren<TField>()
                : behaviour.GetComponent<TField>();
            
            target = values;
            if (values == null)
            {
                ULog.Warn("FindAndSet did not find target on " + behaviour);
            }

            return values;
        }

        protected override void DoManagedDispose()
        {
            var targetAsDisposable = target as IDisposable;
            var valueAsDisposable = _value as IDisposable;

            // When both references are the same object, or both are null, Dispose runs at most
            // once.
            if (object.Equals(targetAsDisposable, valueAsDisposable))
            {
                targetAsDisposable?.Dispose();
            }
            else
            {
                targetAsDisposable?.Dispose();
                valueAsDisposable?.Dispose();
            }
        }
    }
}
