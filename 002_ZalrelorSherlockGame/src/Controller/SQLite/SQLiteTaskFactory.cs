/*
 * Builds SQLite connect tasks and passes each one the connection factory received in the
 * constructor. CreateConnect rejects a null or empty path itself. Disposal drops the factory
 * reference without disposing the factory.
 */
using System;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.SQLite {
	public class SQLiteTaskFactory : Factory, ISQLiteTaskFactory {
		private ISQLiteFactory _factory;

		public SQLiteTaskFactory([NotNull] ISQLiteFactory factory) : base() {
			if (factory == null) {
				throw new ArgumentNullException("factory");
			}

			_factory = factory;
		}

		public UnityCoreLib.Task.ITask<global::SQLite.Api.ISQLiteAsyncConnection> CreateConnect(string dbFilePath) {
			if (string.IsNullOrEmpty(dbFilePath)) {
				throw new UnityCoreLib.Core.Exception.ArgumentNullOrEmptyException("dbFilePath", dbFilePath);
			}

			return new SQLiteConnectTask(_factory, dbFilePath);
		}

		protected override void DoManagedDispose() {
			_factory = null;
		}
	}
}
