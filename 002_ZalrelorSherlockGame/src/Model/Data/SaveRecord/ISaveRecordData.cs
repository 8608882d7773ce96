using JetBrains.Annotations;
using System.Collections.Generic;
using Zalrelor.Sherlock.Support.Attribute;

namespace Zalrelor.Sherlock.Game.Model.Data.SaveRecord
{
    /// <summary>
    /// SaveRecord-данные.
    /// </summary>
    public interface ISaveRecordData<TKeyValue> : IData where TKeyValue : KeyValueData, new()
    {
        /// <summary>
        /// Получить key-value записи.
        /// </summary>
        [NotNull]
        TKeyValue[] GetKeyValueRecords();

        /// <summary>
        /// Восстановить данные по key-value записям.
        /// </summary>
        void RestoreDataByKeyValueRecords([NotNull] IList<TKeyValue> records);

        /// <summary>
        /// Получить key-value запись по ключу.
        /// </summary>
        [NotNull]
        TKeyValue GetKeyValue([NotNull][NotEmpty] string key);
    }
}
