/*
 * Counter value that is either a finite integer or infinity, shown by UIInfinityCounter as a
 * number or as an infinity image. An infinite value always stores 0 as its number, so equality and
 * hashing can compare both fields directly and every infinite value equals infinite.
 */
namespace Zalrelor.Sherlock.Game.View.UI.Component
{
    /// <summary>
    /// Значение счетчика, поддерживающего бесконечность.
    /// </summary>
    public struct InfCounterValue
    {
        /// <summary>
        /// Ноль.
        /// </summary>
        public static readonly InfCounterValue zero = new InfCounterValue(0);
        
        /// <summary>
        /// Бесконечность.
        /// </summary>
        public static readonly InfCounterValue infinite = new InfCounterValue(true);
        
        /// <summary>
        /// Invariant: when _isInfinite is true, _value is 0. Both constructors enforce it, and
        /// default(InfCounterValue) is the same as zero.
        /// </summary>
        private readonly bool _isInfinite;
        private readonly int _value;
        
        public InfCounterValue(int value)
        {
            _isInfinite = false;
            _value = value;
        }
        
        /// <summary>
        /// A number passed together with isInfinite true is dropped, so new InfCounterValue(true,
        /// 5) stores 0 and equals infinite.
        /// </summary>
        public InfCounterValue(bool isInfinite, int value = 0)
        {
            _isInfinite = isInfinite;
            _value = isInfinite ? 0 : value;
        }

        /// <summary>
        /// Традиционное значение счетчика. Если бесконечность - то 0.
        /// </summary>
        public int value => _value;
        
        /// <summary>
        /// Бесконечный ли счетчик.
        /// </summary>
        public bool isInfinite => _isInfinite;

        public bool Equals(InfCounterValue other)
        {
            return _isInfinite == other._isInfinite && _value == other._value;
        }

        public override bool Equals(object obj)
        {
            if (obj is null)
            {
                return false;
            }

            return obj is InfCounterValue value && Equals(value);
        }

        /// <summary>
        /// unchecked lets the multiply by 397 wrap instead of throwing in a checked context.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                return (_isInfinite.GetHashCode() * 397) ^ _value;
            }
        }
        
        /// <summary>
        /// Gives "Inf" for infinity, otherwise the integer, e.g. "12".
        /// </summary>
        public override string ToString()
        {
            return isInfinite ? "Inf" : value.ToString();
        }
    }
}
