/*
 * Immutable value type that wraps a number of seconds, with equality and hash code based only on
 * that number.
 */
namespace Zalrelor.Sherlock.Game.Model.Timer
{
    public struct TimerValue : ITimerValue
    {
        private readonly int _valueSeconds;
        public int valueSeconds => _valueSeconds;

        public TimerValue(int valueSeconds)
        {
            _valueSeconds = valueSeconds;
        }

        public bool Equals(TimerValue other)
        {
            return _valueSeconds == other._valueSeconds;
        }

        public override bool Equals(object obj)
        {
            // A null argument fails here, and any object that is not a TimerValue fails the type
            // test that follows.
            if (ReferenceEquals(obj, null))
            {
                return false;
            }
            return obj is TimerValue && Equals((TimerValue) obj);
        }

        public override int GetHashCode()
        {
            // The seconds value is its own hash code, so equal values always hash alike.
            return _valueSeconds;
        }

        public override string ToString() => valueSeconds.ToString();
    }
}
