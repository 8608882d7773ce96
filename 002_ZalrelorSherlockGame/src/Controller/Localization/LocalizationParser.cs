/*
 * Parses key=value text line by line and passes each pair to a callback, optionally passing every
 * raw line to a second callback as well. Blank lines and lines starting with # or // are skipped
 * after trimming. The first malformed line throws with its 1-based line number, after the earlier
 * pairs have already been passed on.
 */
using System;
using Zalrelor.Sherlock.Game.Util;

namespace Zalrelor.Sherlock.Game.Controller.Localization
{

    public class LocalizationParser : ILocalizationParser
	{
        public void Parse(string fileContent, 
            Action<string,string> keyValueHandler,
            Action<string> originalStringHandler = null,
            bool allowEmpty = false) {
            if (keyValueHandler == null) throw new ArgumentNullException(nameof(keyValueHandler));

            fileContent = StringUtil.Trim(fileContent);

            if (fileContent == null) {
                throw new ArgumentException("Content is invalid!");
            }

            // allowEmpty also covers content that has lines but no pairs; that case is checked
            // after the loop.
            if (fileContent.Length == 0) {
                if (allowEmpty) return;
                throw new ArgumentException("Content is empty!");
            }

            // CRLF is turned into LF before the split on LF.
            fileContent = fileContent.Replace("\r\n", "\n");

            var strings = fileContent.Split('\n');

            var hasData = false;

            for (var i = 0; i < strings.Length; i++) {
                var lineNumber = i + 1;
                var source = strings[i];

                if (originalStringHandler != null) {
                    // Receives the untrimmed line, including blank and comment lines.
                    originalStringHandler(source);
                }

                var line = StringUtil.Trim(source);

                // skip empty or comment lines
                if (line == string.Empty || line.StartsWith("#") || line.StartsWith("//")) {
                    continue;
                }

                var equalsIndex = line.IndexOf('=');

                if (equalsIndex <= -1) {
                    throw new ArgumentException("Equality sign (=) has not been found at line " +
                        lineNumber);
                }

                // The split is at the first '=', so "a=b=c" gives key "a" and value "b=c". A space
                // before the '=' stays in the key and makes it invalid.
                var key = line.Substring(0, equalsIndex);
                var value = line.Substring(equalsIndex + 1);

                if (!IsValidKey(key)) {
                    throw new ArgumentException("Invalid key at line " + lineNumber);
                }

                // A backslash followed by n in a value becomes a real newline; no other escape
                // sequence is handled.
                value = value.Replace("\\n", "\n");

                keyValueHandler(key, value);
                hasData = true;
            }

            if (!hasData && !allowEmpty) {
                throw new ArgumentException("Lines with key=value hasn't been found!");
            }
        }

		/// <summary>
		/// A key must start with an ASCII letter or underscore and go on with ASCII letters, digits
		/// or underscores. "_a1" passes, while "1a" fails, and so does the empty key from a line
		/// such as "=x".
		/// </summary>
		private static bool IsValidKey(string value) {
			int? length = value?.Length;

			if (length <= 0) {
				return false;
			}

			char ch = value[0];

			if (!IsKeyLetter(ch)) {
				return false;
			}

			for (var i = 1; i < length; i++) {
				ch = value[i];

				if (!IsKeyLetter(ch) && !IsDigit(ch)) {
					return false;
				}
			}

			return true;
		}

		private static bool IsDigit(char ch) {
			return '0' <= ch && ch <= '9';
		}

		private static bool IsKeyLetter(char ch) {
			return ch == '_' || 'A' <= ch && ch <= 'Z' || 'a' <= ch && ch <= 'z';
		}

	}
}
