/*
 * Uses reflection to turn the public properties of a derived data class into key-value records and
 * back. The key is the property name, and the value is the string SaveRecordUtil produces.
 * Properties marked NotForSave are skipped both when writing all records and when restoring.
 * TKeyValue lets a derived class choose its own record type, as long as it derives from
 * KeyValueData.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Zalrelor.UnityCoreLib.Core.Exception;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Model.Data.SaveRecord
{
	/// <summary>
	/// Базовый класс для данных, сохраняемых в виде записей ключ-значение.
	/// </summary>
	public class SaveRecordData<TKeyValue>: ISaveRecordData<TKeyValue>
		where TKeyValue : KeyValueData, new()
	{
		private List<TKeyValue> _keyValuesBuffer;
		
		/// <inheritdoc />
		public TKeyValue[] GetKeyValueRecords()
		{
			var fields = GetType().GetProperties();
			var count = fields.Length;
			// The list is reused between calls and cleared after copying, so each call returns
			// only its own records.
			var keyValues = _keyValuesBuffer ?? (_keyValuesBuffer = new List<TKeyValue>());
			for (var i = 0; i < count; i++)
			{
				var field = fields[i];
				if (field.GetCustomAttribute<NotForSaveAttribute>() == null)
					keyValues.Add(GetDataForField(field));
			}

			var result = keyValues.ToArray();
			keyValues.Clear();
			return result;
		}

		/// <inheritdoc />
		public void RestoreDataByKeyValueRecords([NotNull] IList<TKeyValue> records)
		{
			if (records == null) throw new ArgumentNullException(nameof(records));
			
			var count = records.Count;
			var type = GetType();
			for (var i = 0; i < count; i++)
			{
				var record = records[i];
				// Records whose key names no public property are skipped without error. Values are
				// parsed back by property type, e.g. "1.5" becomes 1.5f using the invariant
				// culture.
				var property = type.GetProperty(record.key);
				if (property != default && property.GetCustomAttribute<NotForSaveAttribute>() == null)
					property.SetValue(this, SaveRecordUtil.ParseValue(record.value, property.PropertyType));
			}
		}

		public TKeyValue GetKeyValue(string key)
		{
			if (string.IsNullOrEmpty(key)) throw new ArgumentNullOrEmptyException(nameof(key), key);
			
			var type = GetType();
			var property = type.GetProperty(key);
			// Unlike GetKeyValueRecords, this lookup does not check NotForSave.
			if (property == default)
				throw new ArgumentOutOfRangeException(nameof(key), $"Field with name '{key}' is not found.");
			
			return GetDataForField(property);
		}

		private TKeyValue GetDataForField(PropertyInfo property)
		{
			var value = property.GetValue(this);
			var keyValue = new TKeyValue
			{
				key = property.Name,
				value = SaveRecordUtil.GetValueForSave(value)
			};
			return keyValue;
		}
	}
}
