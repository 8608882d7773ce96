/*
 * Owns the game's SQLite connection and hands it to callers. Setup stores the factories and
 * creates the cached-data object. Connect then either returns the existing connection at once or
 * runs a connect task on the persistent data path. OnConnect stores that task's result and turns
 * on tracing. Trace messages collect in a list that LogConnectionTraces prints, and disposal
 * disposes both factories and closes the connection.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;

namespace Zalrelor.Sherlock.Game.Controller.SQLite {
	public class SQLiteController : Controller, ISQLiteController {
		private const string DB_NAME = "sherlock.sqlite";

		//======= IApplicationManager
		private Component.Manager.IApplicationManager _applicationManager;
		//=======

		//====== ISQLiteFactory
		[DisposeMode(DisposeModeType.Required)]
		private ISQLiteFactory _factory;
		//======

		//===== ISQLiteTaskFactory
		[DisposeMode(DisposeModeType.Required)]
		private ISQLiteTaskFactory _taskFactory;
		//====

		private global::SQLite.Api.ISQLiteAsyncConnection _connection;
		private Service.SQLite.Data.ISQLiteCachedData _cachedData;
		/// <summary>
		/// Filled by ConnectionTrace, and null until the first trace message arrives.
		/// </summary>
		private List<string> _connectionTraces;

		public global::SQLite.Api.ISQLiteAsyncConnection connection {
			get {
				return _connection;
			}
		}

		protected override LogSection defaultLogSection {
			get {
				return LogSection.SQLite;
			}
		}

		#region Setup

		#region API
		/// <summary>
		/// Only factory and taskFactory are checked here. Connect reads applicationManager, so it
		/// must be set before Connect is called.
		/// </summary>
		public void Setup(Component.Manager.IApplicationManager applicationManager,
			ISQLiteFactory factory, ISQLiteTaskFactory taskFactory,
			Application.ICommonTaskFactory commonTaskFactory) {
			if (factory == null) {
				throw new ArgumentNullException("factory");
			}

			if (taskFactory == null) {
				throw new ArgumentNullException("taskFactory");
			}

			_applicationManager = applicationManager;
			_factory = factory;
			_taskFactory = taskFactory;

			SetCommonTaskFactory(commonTaskFactory);

			_cachedData = new Service.SQLite.Data.SQLiteCachedData();

			SetupComplete();
		}
		#endregion

		#region API
		public void Connect([CanBeNull] UnityCoreLib.Core.Result.DidComplete onComplete) {
			// An open connection is reused, and the callback receives it synchronously without a
			// new task.
			if (connection != null) {
				if (onComplete != null) {
					onComplete(new UnityCoreLib.Core.Result.Result(connection));
				}

				return;
			}

			// Wraps the caller's DidComplete as a task callback. With no callback the task still
			// runs.
			var cb = onComplete == null
				? null
				: new UnityCoreLib.Task.TaskDidExecuteCallback<UnityCoreLib.Task.ITask<object>, object>(onComplete.Invoke);
			var path = _applicationManager.persistentDataPath;

			// For a persistent data path P, the database file is P/sherlock.sqlite.
			var task = _taskFactory.CreateConnect(path + "/" + DB_NAME);
			// OnConnect is attached before the task runs, so the connection is stored whenever the
			// task succeeds, with or without a caller callback.
			task.AddOnCompleteCallback(OnConnect);

			this.ExecuteTask<object>(task, cb);
		}

		public Service.SQLite.Data.ISQLiteProductsData GetProductsData() {
			// Returns the generated static products data, not anything read from the connection.
			return Service.SQLite.Data.Generated.SQLiteProductsGeneratedData.data;
		}

		public Service.SQLite.Data.ISQLiteCachedData GetCachedData() {
			return _cachedData;
		}

		public void LogConnectionTraces(int count = 100, string reason = null) {
			if (_connectionTraces == null || _connectionTraces.Count == 0) {
				Trace("No connection traces");

				return;
			}

			// At most count entries are taken from the start of the list. For example, 250 traces
			// with count 100 print entries 0 to 99 and report a total of 250.
			var cnt = System.Math.Min(_connectionTraces.Count, count);
			var stringBuilder = new System.Text.StringBuilder();
			if (reason != null) {
				stringBuilder.Append(reason);
				stringBuilder.Append(": ");
			}

			stringBuilder
				.Append("Last ").Append(cnt).Append(" connection traces (total: ").Append(_connectionTraces.Count).Append("):\n")
				.Append(string.Join("\n", _connectionTraces.GetRange(0, cnt)));
			Trace(stringBuilder.ToString());
		}
		#endregion
		#endregion

		protected override void DoManagedDispose() {
			_applicationManager = null;

			_factory?.Dispose();
			_factory = null;

			_taskFactory?.Dispose();
			_taskFactory = null;

			_cachedData = null;

			// The close is started but not awaited, so disposal returns before the connection has
			// finished closing.
			if (_connection != null) {
				CloseConnection(_connection);
				_connection = null;
			}
		}

		private void OnConnect(UnityCoreLib.Task.ITaskResult<UnityCoreLib.Task.ITask<global::SQLite.Api.ISQLiteAsyncConnection>, global::SQLite.Api.ISQLiteAsyncConnection> result) {
			// A failed connect leaves any previous connection in place.
			if (result.error == null) {
				// Detaches the tracer from the previous connection so that connection no longer
				// feeds the trace list after it is replaced.
				if (_connection != null) {
					_connection.Tracer = null;
				}

				_connection = result.data;
				// Every statement on the new connection is traced and timed, and the messages go
				// to ConnectionTrace.
				_connection.Trace = true;
				_connection.TimeExecution = true;
				_connection.Tracer = ConnectionTrace;
			}
		}
		
		private async void CloseConnection(global::SQLite.Api.ISQLiteAsyncConnection conn) {
			await conn.CloseAsync();
		}

		private void ConnectionTrace(string mess) {
			if (_connectionTraces == null) {
				_connectionTraces = new List<string>();
			}

			_connectionTraces.Add(mess);
		}
	}
}
