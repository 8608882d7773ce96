using System;

namespace Zalrelor.Sherlock.Game.Component
{
    /// <summary>
    /// Inspector field that is created on demand and disposed with its owner.
    /// </summary>
    public interface ISerializableField : IDisposable
    {
    }
}
