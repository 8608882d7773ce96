namespace Zalrelor.Sherlock.Support.Enum
{
    /// <summary>Математическое соотношение.</summary>
    [System.Flags]
    public enum MathRelation : byte
    {
        /// <summary>=</summary>
        Equal = 0b0001,

        /// <summary>&lt;</summary>
        Less = 0b0010,

        /// <summary>&gt;</summary>
        Greater = 0b0100
    }
}
