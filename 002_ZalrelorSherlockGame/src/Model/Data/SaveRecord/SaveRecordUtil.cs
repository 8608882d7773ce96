using System;
using System.ComponentModel;
using System.Globalization;
using Zalrelor.UnityCoreLib.Core.Exception;
using Zalrelor.UnityCoreLib.Core.Logger;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Model.Data.SaveRecord
{
	public static class SaveRecordUtil
    {
	    /// <summary>
	    /// Array elements are joined with this separator; {1,2,3} is saved as "1,2,3".
	    /// </summary>
	    private const char ARR_SEP = ',';

	    /// <summary>
	    /// Получить строковое значение полученного объекта для сохранения в БД.
	    /// </summary>
	    [NotNull]
	    public static string GetValueForSave([CanBeNull] this object value)
	    {
		    switch (value)
		    {
			    // Для даты используем свой формат.
			    case DateTime dateTime:
				    // Fixed format, no offset; ParseValue marks the result as UTC, so values
				    // should be written in UTC.
				    return dateTime.ToString("yyyy-MM-dd HH:mm:ss");
			    // Для float указываем CultureInfo.InvariantCulture, чтобы во всех языках была точка в качестве разделителя.
			    case float f:
				    return f.ToString(CultureInfo.InvariantCulture);
			    case int[] arr:
				    return ArrayToString(arr);
			    default:
				    // Null is saved as an empty string, so it cannot be told apart from an empty
				    // value.
				    return value?.ToString() ?? string.Empty;
		    }
	    }

	    /// <summary>
	    /// Распарсить значение полученного типа из строки.
	    /// </summary>
	    /// <param name="value">Строка со значением.</param>
	    /// <param name="type">Тип, к которому нужно привести значение.</param>
	    /// <exception cref="ArgumentNullException"/>
	    [CanBeNull]
	    public static object ParseValue([NotNull] string value, [NotNull] Type type)
	    {
		    if (value == null) throw new ArgumentNullException(nameof(value));
		    if (type == null) throw new ArgumentNullException(nameof(type));
		    
		    // NumberStyles.Any with invariant culture matches the dot separator written by
		    // GetValueForSave.
		    if (type == typeof(float))
			    return float.Parse(value, NumberStyles.Any, CultureInfo.InvariantCulture);
		    
		    // Дату парсим в формате UTC, т.к. хранить будем в таком формате.
		    if (type == typeof(DateTime))
			    return DateTime.SpecifyKind(DateTime.Parse(value), DateTimeKind.Utc);

		    if (type == typeof(int[]))
			    return StringToIntArray(value);
		    
		    // Other types go through their TypeConverter, which throws if the string cannot be
		    // converted.
		    return TypeDescriptor.GetConverter(type).ConvertFromString(value);
	    }

	    [NotNull]
	    public static string ArrayToString([CanBeNull] int[] value)
	    {
		    // Null and empty arrays both save as "", and both read back as an empty array.
		    return value != null ? string.Join(ARR_SEP.ToString(), value) : string.Empty;
	    }

	    [CanBeNull]
	    public static int[] StringToIntArray([NotNull] string value)
	    {
		    if (value == null) throw new ArgumentNullException(nameof(value));
		    // Empty string yields an empty array, because Split would give one empty element that
		    // fails int.Parse.
		    if (value.Length == 0) return new int[0];
		    var strArr = value.Split(ARR_SEP);
		    var count = strArr.Length;
		    var intArr = new int[count];
		    try
		    {
			    for (var i = 0; i < count; i++)
			    {
				    // int.Parse uses the current culture and rejects spaces around commas.
				    intArr[i] = int.Parse(strArr[i]);
			    }
		    }
		    catch (Exception e)
		    {
			    ULog.Error($"{nameof(StringToIntArray)} parse error. Value: {value}, exeption: {e}");
			    
			    // Any bad element makes the whole result null after logging, never a partial
			    // array.
			    return null;
		    }

		    return intArr;
	    }
    }
}
