/*
 * Opens the game's SQLite database as a task whose result is the async connection. DoExecute logs
 * the path, copies the database file to an external location when a file already exists there, and
 * opens the connection through the injected factory with read-write, create and full-mutex flags.
 * It then starts creating the tables. That step runs asynchronously after DoExecute returns, so
 * the task finishes later, either through Succeed with the connection or through FailWithException
 * with CANT_CREATE_TABLES.
 */
using System;
using System.IO;
using JetBrains.Annotations;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Core.Logger;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;

namespace Zalrelor.Sherlock.Game.Controller.SQLite {
	public class SQLiteConnectTask : TaskBase<global::SQLite.Api.ISQLiteAsyncConnection> {
		//=== ISQLiteFactory
		private ISQLiteFactory _factory;
		//=====

		private string _dbFilePath;

		/// <summary>
		/// Both arguments are checked here, so a task never exists without a factory or a non-empty
		/// path. The task holds both until DoManagedDispose clears them.
		/// </summary>
		public SQLiteConnectTask([NotNull] ISQLiteFactory factory,
			[NotNull, NotEmpty] string dbFilePath) : base() {
			if (factory == null) {
				throw new ArgumentNullException("factory");
			}

			if (string.IsNullOrEmpty(dbFilePath)) {
				throw new UnityCoreLib.Core.Exception.ArgumentNullOrEmptyException("dbFilePath", dbFilePath);
			}

			_factory = factory;
			_dbFilePath = dbFilePath;
		}

		#region overrides
		protected override string errorDomain {
			get {
				return SQLiteErrorCode.domain;
			}
		}

		protected override LogSection defaultLogSection {
			get {
				return LogSection.SQLite;
			}
		}
		#endregion

		#region Open methods
		protected override void DoExecute() {
			ULog.Info("DB path: " + _dbFilePath);

			// The copy runs before this task opens the file. A copy failure is only logged and
			// does not stop the connect.
			SaveDb();
			
			var conn = _factory.CreateAsyncConnection(_dbFilePath,
				 global::SQLite.SQLiteOpenFlags.ReadWrite 
				| global::SQLite.SQLiteOpenFlags.Create 
				| global::SQLite.SQLiteOpenFlags.FullMutex);

			// DateTime values handled by this connection are treated as UTC.
			conn.DateTimeAsTicksKind = DateTimeKind.Utc;

			// This call is not awaited, so DoExecute returns at once and the task stays pending
			// until CreateTables calls Succeed or FailWithException.
			CreateTables(conn);
		}

		protected override void DoInterrupt() { }
		#endregion

		protected override void DoManagedDispose() {
			_factory = null;
			_dbFilePath = null;
		}

		#region Create tables
		/// <summary>
		/// Creates the nine tables one after another. The first exception stops the chain and fails
		/// the task.
		/// </summary>
		private async void CreateTables([NotNull] global::SQLite.Api.ISQLiteAsyncConnection conn) {
			try {
				await conn.CreateTableAsync<Model.LocalSave.SettingsEntryData>();
				await conn.CreateTableAsync<Model.LocalSave.PlayerParamEntryData>();
				await conn.CreateTableAsync<Model.Player.Inventory.InventoryItemData>();
				await conn.CreateTableAsync<Model.Gameplay.PlayerGameData>();
				await conn.CreateTableAsync<Model.LocalSave.SceneSaveEntryData>();
				await conn.CreateTableAsync<Model.LocalSave.InvestigationEntryData>();
				await conn.CreateTableAsync<Model.Investigation.ActiveMissionData>();
				await conn.CreateTableAsync<Model.Investigation.InvestigationLogEntryData>();
				await conn.CreateTableAsync<Model.Player.Tutorial.TutorialCompleteData>();
			} catch (System.Exception exception) {
				FailWithException(SQLiteErrorCode.CANT_CREATE_TABLES,
					"Exception during table creation",
					Lang.sqliteErrorCantCreateTablesMsg,
					exception);

				// Returning here keeps a failed task from also reaching Succeed, so the caller
				// gets no connection on failure.
				return;
			}
			
			TableDidCreated(conn);
		}

		private void TableDidCreated([NotNull] global::SQLite.Api.ISQLiteAsyncConnection conn) {
			Succeed(conn);
		}
		#endregion

		#region Copy DB
		private void SaveDb() {
			try {
				var path = GetAndroidExternalStoragePath() + "/sherlock.sqlite";
				// The copy happens only when a file already exists at the destination, and it
				// overwrites that file. Otherwise the method logs and skips the copy.
				if (File.Exists(path)) {
					File.Copy(_dbFilePath, path, true);
					ULog.Info("Db copied to: " + path);
				} else {
					ULog.Info("Source db file at " + path + " dosn't exist!");
				}
			} catch (System.Exception ex) {
				ULog.Error("Fail to copy db: " + ex);
			}
		}

		private string GetAndroidExternalStoragePath(){
			string path = "";
			try {
				return "/sdcard";
			} catch (System.Exception ex) {
				LogUtil.Debug(ex.ToString(), "SQLiteConnectTask", "GetAndroidExternalStoragePath");
			}
			return path;
		}
		#endregion

	}
}
