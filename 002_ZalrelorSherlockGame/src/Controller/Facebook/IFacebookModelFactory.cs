using System;
using Zalrelor.Sherlock.Game.Model.Facebook;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Facebook
{
    /// <summary>
    /// Фабрика модели для работы с Facebook.
    /// </summary>
    public interface IFacebookModelFactory : IFactory, IDisposable
    {
        /// <summary>
        /// Создает информацию для работы с Facebook.
        /// </summary>
        [NotNull]
        IFacebookInfo CreateInfo();
    }
}
