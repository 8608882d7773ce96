/*
 * Supplies a Unity YieldInstruction that waits a given number of seconds.
 */
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Component.Manager
{
    /// <summary>Менеджер асинхронных операций.</summary>
    public interface IAsyncManager
    {
        YieldInstruction WaitForSeconds(float seconds);
    }
}
