/*
 * Holds a process-wide bit mask of enabled log sections and formats log messages. The static
 * constructor fills the mask with every section except eight listed defaults. The mask can be
 * rebuilt from scratch with SetEnabledSections or SetEnabledSectionsExcept, or edited in place
 * with EnableSections or DisableSections, by enum value or by section name. Trace consults the
 * mask, while the Error, Info, Warn, Debug and Fatal helpers log unconditionally with the caller's
 * type and member name as a prefix.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using Zalrelor.UnityCoreLib.Core.Logger;
using Zalrelor.Sherlock.Game.Util;

namespace Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging
{
	public static class LogUtil
	{
		/// <summary>
		/// Every bit is set, so this mask lets any section pass the Trace check.
		/// </summary>
		public const LogSection ALL_SECTIONS_ENABLED = (LogSection)UInt64.MaxValue;

		private static LogSection _enabledLogSections;

		public static LogSection enabledLogSections
		{
			get
			{
				return _enabledLogSections;
			}
		}

		static LogUtil()
		{
			SetDefaultEnabledSections();
		}

		public static void SetDefaultEnabledSections()
		{
			// Starts from all bits set and clears the eight listed sections.
			SetEnabledSectionsExcept(LogSection.Dialog,
									 LogSection.Localization,
									 LogSection.ChapterExt,
									 LogSection.InvestigationExt,
									 LogSection.WindowExt,
									 LogSection.RemoteModel,
									 LogSection.Service,
									 LogSection.Analytics);
		}

		public static void SetEnabledSectionsExcept(params LogSection[] logSections)
		{
			// Called with no arguments, this leaves every section enabled.
			_enabledLogSections = ALL_SECTIONS_ENABLED;

			DisableSections(logSections);
		}

		public static void SetEnabledSections(params LogSection[] logSections)
		{
			// Called with no arguments, this leaves every section disabled.
			_enabledLogSections = LogSection.None;

			EnableSections(logSections);
		}

		public static void EnableSections(params LogSection[] logSections)
		{
			var enabled = _enabledLogSections;
			for (int i = 0, count = logSections.Length; i < count; i++)
			{
				var section = logSections[i];

				// OR adds the section's bits, so a value that combines several flags enables all
				// of them.
				enabled = enabled | section;
			}

			_enabledLogSections = enabled;
		}

		public static void DisableSections(params LogSection[] logSections)
		{
			var enabled = _enabledLogSections;
			for (int i = 0, count = logSections.Length; i < count; i++)
			{
				var section = logSections[i];

				// AND with the complement clears only those bits; for example, mask 0b111 with
				// section 0b010 leaves 0b101.
				enabled = enabled & ~section;
			}

			_enabledLogSections = enabled;
		}

		public static void EnableSections(params string[] logSections)
		{
			var parsedLogSections = BufferUtils<LogSection>.Get();

			ParseSections(logSections, parsedLogSections);

			// When no name parsed, nothing is applied and the mask stays unchanged.
			if (parsedLogSections.Count > 0)
			{
				EnableSections(parsedLogSections.ToArrayAndClear());
			}
		}

		public static void DisableSections(params string[] logSections)
		{
			var parsedLogSections = BufferUtils<LogSection>.Get();

			ParseSections(logSections, parsedLogSections);

			if (parsedLogSections.Count > 0)
			{
				DisableSections(parsedLogSections.ToArrayAndClear());
			}
		}

		public static void Trace(LogSection section, string message)
		{
			// A message is logged if any bit of the given section is enabled in the mask.
			if ((enabledLogSections & section) > 0)
			{
				ULog.Trace($"[{section}] {message}");
			}
		}

		public static string CreateMessage(string message, string callerTypeName,
										   [CallerMemberName] string callerMemberName = null)
		{
			// Produces "[Type#Member] message"; for example, type Loader, member Start and message
			// done give "[Loader#Start] done".
			return "[" + callerTypeName + "#" + callerMemberName + "] " + message;
		}

		public static string ToString(object obj)
		{
			if (obj == null)
			{
				return "null";
			}

			var str = obj.ToString();

			var type = obj.GetType();

			// Object.ToString's default returns the full type name. That case is shortened to the
			// bare name, so an instance of Foo.Bar.Baz prints "Baz", while an overridden ToString
			// passes through unchanged.
			if (str == type.FullName)
			{
				str = type.Name;
			}

			return str;
		}

		public static string Join<T>(T[] value, string delimiter = null)
		{
			// A null array prints "null" and an empty array prints "e". Otherwise the elements are
			// joined with the delimiter, which defaults to ", ".
			if (value == null)
				return "null";
			if (value.Length == 0)
				return "e";
			return String.Join(delimiter ?? ", ", value);
		}

		/// <summary>
		/// callerName is captured at the caller and forwarded explicitly, so the prefix names the
		/// method that called Error rather than Error itself; the other level helpers do the same.
		/// </summary>
		public static void Error(string message, string callerTypeName, [CallerMemberName] string callerName = null)
		{
			ULog.Error(CreateMessage(message, callerTypeName, callerName));
		}

		public static void Info(string message, string callerTypeName, [CallerMemberName] string callerName = null)
		{
			ULog.Info(CreateMessage(message, callerTypeName, callerName));
		}

		public static void Warn(string message, string callerTypeName, [CallerMemberName] string callerName = null)
		{
			ULog.Warn(CreateMessage(message, callerTypeName, callerName));
		}

		public static void Debug(string message, string callerTypeName, [CallerMemberName] string callerName = null)
		{
			ULog.Debug(CreateMessage(message, callerTypeName, callerName));
		}

		public static void Fatal(string message, string callerTypeName, [CallerMemberName] string callerName = null)
		{
			ULog.Fatal(CreateMessage(message, callerTypeName, callerName));
		}

		private static void ParseSections(string[] logSections, List<LogSection> toList)
		{
			for (int i = 0, count = logSections.Length; i < count; i++)
			{
				var logSection = logSections[i];

				LogSection section;
				// Enum.TryParse here is case-sensitive and also accepts numeric strings. Unknown
				// names produce a warning and are skipped instead of throwing.
				if (Enum.TryParse(logSection, out section))
				{
					toList.Add(section);
				}
				else
				{
					ULog.Warn($"Invalid section name <{logSection}>");
				}
			}
		}
	}
}
