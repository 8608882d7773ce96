using System;
using Zalrelor.Sherlock.Game.Component;

namespace Zalrelor.Sherlock.Game.View
{
    /// <summary>
    /// Entity behaviour, that supports dispose.
    /// </summary>
    public interface IDisposableEntityBehaviour : IEntityBehaviour, IDisposable
    {
    }
}
