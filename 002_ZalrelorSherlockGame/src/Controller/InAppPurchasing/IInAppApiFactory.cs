/*
 * Hands out a non-null IInAppApi, and the factory itself is disposable.
 */
using System;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.InAppPurchasing
{
    public interface IInAppApiFactory : IFactory, IDisposable
    {
        [NotNull]
        IInAppApi CreateInAppApi();
    }
}
