// Stand-in for the SQLite.Api async connection that the game's SQLite service works on: a thin
// layer that hands every call on to sqlite-net-pcl's real SQLiteAsyncConnection on a database file.
// It is a class, not an interface, so that the game's factory can return a real
// SQLite.SQLiteAsyncConnection as it is: the implicit conversion below wraps it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SQLite.Api
{
    /// <summary>
    /// Async connection on one database file. DateTime columns of the rows that are read back get
    /// the kind <see cref="DateTimeAsTicksKind"/>.
    /// </summary>
    public class ISQLiteAsyncConnection
    {
        private readonly SQLiteAsyncConnection _connection;

        public ISQLiteAsyncConnection(SQLiteAsyncConnection connection)
        {
            _connection = connection ?? throw new ArgumentNullException(nameof(connection));
        }

        public static implicit operator ISQLiteAsyncConnection(SQLiteAsyncConnection connection)
        {
            return connection == null ? null : new ISQLiteAsyncConnection(connection);
        }

        /// <summary>
        /// The kind given to DateTime values read back; sqlite-net stores them as ticks and reads
        /// them back as Unspecified.
        /// </summary>
        public DateTimeKind DateTimeAsTicksKind { get; set; } = DateTimeKind.Unspecified;

        public bool Trace
        {
            get => _connection.Trace;
            set => _connection.Trace = value;
        }

        public bool TimeExecution
        {
            get => _connection.TimeExecution;
            set => _connection.TimeExecution = value;
        }

        public Action<string> Tracer
        {
            get => _connection.Tracer;
            set => _connection.Tracer = value;
        }

        public Task<CreateTableResult> CreateTableAsync<T>() where T : new()
        {
            return _connection.CreateTableAsync<T>();
        }

        public string GetTableName<T>()
        {
            return _connection.GetConnection().GetMapping<T>().TableName;
        }

        public async Task<List<T>> QueryAsync<T>(string query, params object[] args) where T : new()
        {
            var rows = await _connection.QueryAsync<T>(query, args);
            foreach (var row in rows) ApplyDateTimeKind(row);
            return rows;
        }

        public async Task<T> FindAsync<T>(object pk) where T : new()
        {
            var row = await _connection.FindAsync<T>(pk);
            if (row != null) ApplyDateTimeKind(row);
            return row;
        }

        /// <summary>
        /// Inserts the rows in one transaction; AutoIncrement keys are set on them.
        /// </summary>
        public Task<int> InsertAllAsync(IEnumerable objects)
        {
            return _connection.InsertAllAsync(objects);
        }

        /// <summary>
        /// Inserts the rows, replacing those with the same primary key, in one transaction.
        /// </summary>
        public Task<int> InsertOrReplaceAllAsync(IEnumerable objects)
        {
            return _connection.InsertAllAsync(objects, "OR REPLACE");
        }

        public Task<int> UpdateAsync(object obj)
        {
            return _connection.UpdateAsync(obj);
        }

        public Task<int> DeleteAsync(object objectToDelete)
        {
            return _connection.DeleteAsync(objectToDelete);
        }

        public Task CloseAsync()
        {
            return _connection.CloseAsync();
        }

        private void ApplyDateTimeKind(object row)
        {
            if (row == null || DateTimeAsTicksKind == DateTimeKind.Unspecified) return;

            var mapping = _connection.GetConnection().GetMapping(row.GetType());
            foreach (var column in mapping.Columns)
            {
                if (column.ColumnType != typeof(DateTime)) continue;
                if (column.GetValue(row) is DateTime value)
                    column.SetValue(row, DateTime.SpecifyKind(value, DateTimeAsTicksKind));
            }
        }
    }
}
