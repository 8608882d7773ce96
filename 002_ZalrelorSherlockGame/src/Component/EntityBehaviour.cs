/*
 * Base MonoBehaviour that exposes enabled and name through the entity interfaces and gives
 * subclasses several helpers. They lazily create serializable fields, fill an empty field by a
 * search from this component, and prefix trace messages with the runtime type name. Another
 * fetches a required component from the same GameObject and logs an error when it is missing.
 */
using System.Diagnostics;
using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.View;
using Zalrelor.UnityCoreLib.Core.Logger;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Component
{
    public class EntityBehaviour : MonoBehaviour, IEntityBehaviour
    {
        public bool isEnabled
        {
            get => enabled;
            set => enabled = value;
        }

        string IBehaviour.name
        {
            get => name;
            set => name = value;
        }

        public override string ToString() => DefaultToString(nameof(EntityBehaviour));

        protected string DefaultToString(string typeName)
        {
            return typeName + "{name=" + name + "}";
        }

        /// <summary>
        /// Creates the field when null before delegating, so the caller's reference always ends up
        /// non-null.
        /// </summary>
        protected TInterface AutoSetField<TField, TClass, TInterface>(ref TField field)
            where TField : SerializableField<TClass, TInterface>, new()
            where TClass : UnityEngine.Object, TInterface
            where TInterface : class
        {
            if (field == null)
                field = new TField();
            return AutoSetField(field);
        }

        protected TInterface AutoSetField<TClass, TInterface>([NotNull] SerializableField<TClass, TInterface> field)
            where TClass : UnityEngine.Object, TInterface
            where TInterface : class
        {
            // The search runs only while the value is empty; a filled field is returned as it is.
            if (field.value == null)
                field.FindAndSet(this);

            return field.value;
        }

        protected TField InitField<TField>(ref TField field) where TField : class, ISerializableField, new()
        {
            if (field == null)
                field = new TField();
            return field;
        }

        protected void Trace(LogSection section, string message)
        {
            LogUtil.Trace(section, GetType().Name + " - " + message);
        }

        protected bool CheckRequiredComponent<TComponent>(ref TComponent field) where TComponent : UnityEngine.Component
        {
            // Casting to object compares plain references and bypasses Unity's overloaded
            // equality, so a destroyed but still referenced component is kept rather than fetched
            // again.
            if ((object) field == null)
                field = GetComponent<TComponent>();

            if ((object) field == null)
                ULog.Error($"{nameof(TComponent)} not found on {name}");

            return (object) field != null;
        }
    }
}
