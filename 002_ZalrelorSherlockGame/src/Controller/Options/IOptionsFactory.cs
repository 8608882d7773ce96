/*
 * Declares a factory whose one method restores the game's options state, annotated never to return
 * null.
 */
using Zalrelor.Sherlock.Game.Model.Options;
using JetBrains.Annotations;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Controller.Options
{
    public interface IOptionsFactory : IFactory
    {
        /// <summary>
        /// Восстановить состояние опций игры.
        /// </summary>
        [NotNull]
        IOptions CreateOptions();
    }
}
