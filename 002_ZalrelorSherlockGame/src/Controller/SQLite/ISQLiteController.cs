/*
 * Declares the SQLite controller. Setup supplies its factories, and Connect opens the async
 * connection and reports through an optional callback. It also hands out product and cached data
 * objects and can log connection traces.
 */
using System;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Controller.Application;
using Zalrelor.Sherlock.Game.Service.SQLite;
using Zalrelor.Sherlock.Game.Service.SQLite.Data;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Core.Result;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;
using SQLite.Api;

namespace Zalrelor.Sherlock.Game.Controller.SQLite
{
    public interface ISQLiteController : IController, IDisposable
    {

        #region Данные

        /// <summary>
        /// Annotated as possibly null, so check it before use.
        /// </summary>
        [CanBeNull]
        ISQLiteAsyncConnection connection { get; }

        #endregion

        #region Публичные методы

        void Setup([NotNull] IApplicationManager applicationManager, [NotNull] ISQLiteFactory factory,
            [NotNull] ISQLiteTaskFactory taskFactory, [NotNull] ICommonTaskFactory commonTaskFactory);

        /// <summary>
        /// onComplete may be null, per its annotation.
        /// </summary>
        void Connect([CanBeNull] DidComplete onComplete);

        // Возвращает экземпляр данных игровой валюты
        ISQLiteProductsData GetProductsData();

        // Возвращает экземпляр общих закешированных даннных
        ISQLiteCachedData GetCachedData();

        /// <summary>
        /// count defaults to 100 and reason to null.
        /// </summary>
        void LogConnectionTraces(int count = 100, string reason = null);

        #endregion
    }
}
