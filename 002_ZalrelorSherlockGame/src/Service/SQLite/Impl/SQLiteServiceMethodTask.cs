using System;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.Controller.SQLite;
using Zalrelor.Sherlock.Game.Model.Data.SaveRecord;
using Zalrelor.Sherlock.Game.Model.LocalSave;
using Zalrelor.Sherlock.Game.Model.Player;
using Zalrelor.Sherlock.Game.Service.SQLite.Core;
using Zalrelor.Sherlock.Game.Service.SQLite.Table;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Core.Result;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;


namespace Zalrelor.Sherlock.Game.Service.SQLite.Impl
{
    /// <summary>
    /// Base for service methods that run in two stages: a load stage built by DoAddLoad, then
    /// DoExecuteMethod once every load task has finished without error.
    /// </summary>
    public abstract class SQLiteServiceMethodTask<TResponseData> : SQLiteServiceTask<TResponseData> 
        where TResponseData : class, Model.Data.IData
    {
        /// <summary>Фабрика задачь работы с таблицами</summary>
        protected ISQLiteTableTaskFactory _tableTaskFactory = null;
        
        /// <summary>Последовательность загрузки данных</summary>
        [DisposeMode(DisposeModeType.Required)]
        private TaskSequence _loadSequence = null;

        /// <summary>Фабрика задачь работы с таблицами</summary>
        protected ISQLiteTableTaskFactory tableTaskFactory { get { return _tableTaskFactory; } }

        /// <param name="controller"></param>
        /// <param name="tableTaskFactory">Фабрика задачь работы с таблицами</param>
        protected SQLiteServiceMethodTask([NotNull] ISQLiteController controller, [NotNull] ISQLiteTableTaskFactory tableTaskFactory) : base(controller) {
            if (tableTaskFactory == null) {
                throw new ArgumentNullException("tableTaskFactory");
            }
            
            _tableTaskFactory = tableTaskFactory;
        }

        
        /// <summary>Вызывается при выполнении задачи</summary>
        protected override void DoExecute() {
            // When setup is not complete, nothing is queued and no load runs; the helper's name
            // says it fails the task in that case.
            if (CheckIsSetupCompletedOrFail()) {
                
                // DoAddLoad must run before LoadData, because LoadData only executes the sequence
                // that DoAddLoad filled through AddLoadDataTask.
                DoAddLoad();
                
                LoadData(OnLoadData);
            }
        }
        
        /// <summary>Уведомляет о скором удалении данного объекта</summary>
        protected override void WillDispose() {
            // The base class is notified first, then the factory reference and the load sequence
            // are released.
            base.WillDispose();

            _tableTaskFactory = null;
            // The sequence is created lazily, so it stays null when a subclass queued no loads.
            _loadSequence?.Dispose();
            _loadSequence = null;
        }

        /// <summary>Создает параметры задачи сохранения данных игрока</summary>
        /// <param name="playerData">Данные игрока</param>
        /// <param name="key">Ключ данных</param>
        /// <returns></returns>
        protected ITask<object> CreateSavePlayerParam([NotNull] PlayerData playerData, [NotNull] [NotEmpty] string key)
        {
            return CreateSavePlayerParam(this.tableTaskFactory, playerData, key);
        }
        
        /// <summary>Создает параметры задачи сохранения данных игрока</summary>
        /// <param name="key">Ключ данных</param>
        /// <param name="value">Значение данных данных</param>
        /// <returns></returns>
        protected ITask<object> CreateSavePlayerParam([NotNull] [NotEmpty] string key, [NotNull] [NotEmpty] string value)
        {
            return this.tableTaskFactory.CreateSavePlayerParam(new PlayerParamEntryData() {key = key, value = value});
        }

        /// <summary>Создает параметры задачи сохранения данных игрока</summary>
        /// <param name="playerData">Данные игрока</param>
        /// <param name="keys">Ключи данных</param>
        /// <returns></returns>
        protected new ITask<object> CreateSavePlayerParams([NotNull] PlayerData playerData, [NotNull] [NotEmpty] params string[] keys)
        {
            return base.CreateSavePlayerParams(this.tableTaskFactory, playerData, keys);
        }
        
        /// <summary>Сохраняет параметры игрока и завершает задачу</summary>
        /// <param name="key">Ключ данных</param>
        /// <param name="value">Значение данных данных</param>
        protected void SavePlayerParamAndComplete(
            [NotNull] [NotEmpty] string key, [NotNull] [NotEmpty] string value)
        {
            // Error code 2 marks save failures and code 1 marks load failures, so callers can tell
            // the two stages apart.
            ExecuteChildTaskAndComplete(
                CreateSavePlayerParam(key, value),
                ServerServiceErrorCodes.saveError,
                "Save player data failed",
                Lang.serviceErrorSaveDataFailedMsg);
        }
        
        /// <summary>Сохраняет параметры игрока и завершает задачу</summary>
        /// <param name="key">Ключ данных</param>
        /// <param name="value">Значение данных данных</param>
        /// <param name="succeedData">Данные в случае успеха</param>
        protected void SavePlayerParamAndComplete(
            [NotNull] [NotEmpty] string key, bool value, TResponseData succeedData = null)
        {
            ExecuteChildTaskAndComplete(
                CreateSavePlayerParam(key, value.GetValueForSave()),
                ServerServiceErrorCodes.saveError,
                "Save player data failed",
                Lang.serviceErrorSaveDataFailedMsg, 
                succeedData);
        }
        
        /// <summary>Сохраняет параметры игрока и завершает задачу</summary>
        /// <param name="key">Ключ данных</param>
        /// <param name="value">Значение данных данных</param>
        /// <param name="succeedData">Данные в случае успеха</param>
        protected void SavePlayerParamAndComplete(
            [NotNull] [NotEmpty] string key, int value, TResponseData succeedData = null)
        {
            ExecuteChildTaskAndComplete(
                CreateSavePlayerParam(key, value.GetValueForSave()),
                ServerServiceErrorCodes.saveError,
                "Save player data failed",
                Lang.serviceErrorSaveDataFailedMsg, 
                succeedData);
        }
        
        /// <summary>Сохраняет параметры игрока и завершает задачу</summary>
        /// <param name="playerData">Данные игрока</param>
        /// <param name="keys">Ключи данных</param>
        protected void SavePlayerParamAndComplete(
            [NotNull] PlayerData playerData, [NotNull] [NotEmpty] params string[] keys)
        {
            // This overload writes several keys from playerData in one call and goes through the
            // base helper, not a single-key save.
            SavePlayerParamsAndComplete(_tableTaskFactory, playerData, keys);
        }
        
        /// <summary>Добавляет загрузку данных</summary>
        /// <param name="task">Задача на получение данных</param>
        /// <typeparam name="TData">Тип данных</typeparam>
        /// <exception cref="ArgumentNullException"></exception>
        /// <returns>Ссылка на загружаемые данные</returns>
        protected LoadedData<TData> AddLoadDataTask<TData>([NotNull] ITask<TData> task) 
            where TData : class
        {
            // Each call queues one more task; the tasks run in the order they were added.
            if (task == null) {
                throw new ArgumentNullException("task");
            }
            
            // The holder is returned at once but stays empty until its task completes, so read
            // value only from DoExecuteMethod or later.
            var loadedData = new LoadedData<TData>();
            
            if (_loadSequence == null) {
                _loadSequence = new TaskSequence();    
            }
            
            // Сохраняем полученные данные в loadedData
            task.AddOnCompleteCallback((r) =>
            {
                // If a load task completes without data, value stays null and the subclass sees
                // null in DoExecuteMethod.
                loadedData.value = r.data;
            });

            _loadSequence.Add(task);
            
            return loadedData;
        }

        /// <summary>Выполянет загрузку данных</summary>
        private void LoadData(DidComplete onLoad) {
            if (_loadSequence != null) {
                // The whole sequence runs as a child task, so one failing load ends up as a single
                // error in OnLoadData.
                ExecuteChildTask(_loadSequence, onLoad.Invoke);
            } else {
                // With no loads queued, an empty result counts as success and DoExecuteMethod runs
                // straight away.
                onLoad(new Result());
            }
        }
        
        /// <summary>Вызывается при завершении загрузки данных</summary>
        /// <param name="res">Результат</param>
        private void OnLoadData(IResult res) {
            // A result that arrives after the task has left its working phase, for example after
            // an interrupt, is ignored.
            if (isWorkingPhase) {
                if (res.error == null) {
                    DoExecuteMethod();
                } else {
                    // Load errors fail with code 1, keep the original error as the cause and show
                    // the localized load-failure message.
                    FailWith(ServerServiceErrorCodes.loadDataError,
                        "Load data stage failed",
                        Lang.serviceErrorLoadDataFailedMsg,
                        res.error);
                }
            }
        }
        
        /// <summary>Вызывается для добаления задачи загрузки данных</summary>
        protected abstract void DoAddLoad();
        
        /// <summary>Вызывается для выполнения метода сервиса</summary>
        protected abstract void DoExecuteMethod();

        /// <summary>Сслыка на загружаемые данные</summary>
        /// <typeparam name="TData">Тип данных</typeparam>
        protected class LoadedData<TData> where TData : class
        {
            /// <summary>
            /// Stays null until the matching load task completes.
            /// </summary>
            public TData value = null;

            /// <summary>Позволяет неявно привести к типу TData</summary>
            /// <param name="value">Ссылка на данные</param>
            public static implicit operator TData(LoadedData<TData> value) {
                // Lets a holder be passed where TData is expected. A null holder throws here,
                // unlike a holder whose value is null.
                return value.value;
            }
        }
    }
}
