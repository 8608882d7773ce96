/*
 * Maps each value of an enum to a serialized Unity object slot, indexing the targets array by the
 * enum's numeric value.
 */
using System;
using JetBrains.Annotations;
using Zalrelor.UnityCoreLib.Core;
using UnityEngine;


namespace Zalrelor.Sherlock.Game.Component
{
    public abstract class SerializableEnumArrayField<TEnum, TElementType>
        where TEnum : struct, IComparable, IFormattable, IConvertible
        where TElementType: UnityEngine.Object
    {
        public TElementType[] targets;

        /// <summary>
        /// Holds all declared enum values, computed once per closed generic type. Only its length
        /// is used, as the bound for indexing.
        /// </summary>
        private static readonly TEnum[] _values = Enum.GetValues(typeof(TEnum)) as TEnum[];

        public TElementType this[TEnum enumIndex]
        {
            get
            {
                // index is the enum's numeric value, not its position among the declared values.
                // For an enum A=0, B=1, C=2, reading B returns targets[1].
                var index = EnumToIndex(enumIndex);

                if (index < 0 || index > _values.Length)
                {
                    throw CreateIndexOutOfRangeException();
                }

                var targets = this.targets;
                return targets != null ? targets[index] : default;
            }
            set
            {
                var length = _values.Length;
                var index = EnumToIndex(enumIndex);
                // The first write allocates one slot per declared enum value, so an enum with
                // three values gets a three-element array.
                if (targets == null)
                {
                    targets = new TElementType[length];
                }

                targets[index] = value;
            }
        }

        private int EnumToIndex(TEnum enumIndex) {
            try
            {
                // Unboxing to int succeeds only for int-backed enums. Any other underlying type
                // throws here and is reported as IndexOutOfRangeException.
                return (int)(object)enumIndex;
            }
            catch
            {
                throw CreateIndexOutOfRangeException();
            }
        }

        private Exception CreateIndexOutOfRangeException() =>
            new IndexOutOfRangeException("Invalid enum value.");
    }
}
