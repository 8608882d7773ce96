/*
 * Declares a disposable handler that takes a possibly null error, an optional completion callback
 * and a log flag that defaults to true.
 */
using System;
using Zalrelor.UnityCoreLib.Core.Error;
using Zalrelor.UnityCoreLib.Core.Result;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Window
{
    public interface IErrorHandler : IDisposable
    {
        void HandleError([CanBeNull] IError error, DidComplete onComplete = null, bool isLogErrorIfNotCanceled = true);
    }
}
