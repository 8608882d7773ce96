using System;

namespace Zalrelor.Sherlock.Game.Service.Core
{
    /// <summary>
    /// A service: queues its requests and aborts them when disposed.
    /// </summary>
    public interface IService : IDisposable
    {
    }
}
