using System;

namespace Zalrelor.Sherlock.Game.Service.Core
{
    /// <summary>
    /// Сервис: queues its requests and aborts them when disposed.
    /// </summary>
    public interface IService : IDisposable
    {
    }
}
