/*
 * Holds the ordered lines of a dialog and works out who the speaker of a line is addressing and
 * which emotion that listener shows. Both lookups search by position around the given line, so
 * line order decides the results. The dialog owns its lines and disposes each of them when it is
 * disposed.
 */
using System;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Model.Character;
using Zalrelor.UnityCoreLib.Core;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Model.Dialog
{
	/// <inheritdoc />
	public class Dialog : Model, IDialog
	{
		private readonly List<IDialogLine> _lines = new List<IDialogLine>();

		/// <inheritdoc />
		public IReadOnlyList<IDialogLine> lines => _lines;
		
		/// <inheritdoc />
		public void AddLine(IDialogLine line)
		{
			if (line == null) throw new ArgumentNullException("line");
			// Each line may appear only once, because the lookups use IndexOf, which would only
			// ever find the first copy.
			if (_lines.Contains(line)) throw new ArgumentException($"Line already in dialog: {line}",
				nameof(line));
			_lines.Add(line);
		}

		/// <inheritdoc />
		public ICharacter GetCollocutor(IDialogLine dialogLine)
		{
			if (dialogLine == null) throw new ArgumentNullException(nameof(dialogLine));

			var index = _lines.IndexOf(dialogLine);
			if (index == -1) throw new ArgumentException(
				$"{nameof(dialogLine)} not in content.");

			// Определенный собеседник для данной реплики подтягиваем из неё самой.
			if (dialogLine.definedCollocutor != null) return dialogLine.definedCollocutor;

			// Example: for speakers P, Q, P, the third line scans back and finds Q. The first line
			// has nothing before it, so the forward scan finds Q. If every line has the same
			// speaker and none defines a collocutor, the speaker itself is returned.
			for (var n = index - 1; n >= 0; n--)
			{
				var line = _lines[n];
				if (line.character != dialogLine.character) return line.character;
				if (line.definedCollocutor != null) return line.definedCollocutor;
			}

			for (int n = index + 1, count = _lines.Count; n < count; n++)
			{
				var line = _lines[n];
				if (line.character != dialogLine.character) return line.character;
				if (line.definedCollocutor != null) return line.definedCollocutor;
			}

			return dialogLine.character;
		}

		/// <inheritdoc />
		public ICharacterEmotion GetCollocutorEmotion(IDialogLine dialogLine)
		{
			if (dialogLine == null) throw new ArgumentNullException("dialogLine");

			var collocutorEmotion = dialogLine.collocutor;

			var index = _lines.IndexOf(dialogLine);
			// Scans earlier lines only, nearest first. A line spoken by the listener gives its
			// emotion, and a line addressing the listener gives its collocutor emotion. A line not
			// in the list skips the scan and gets a fresh Default emotion.
			while (index-- > 0)
			{
				var line = _lines[index];
				var character = line.character;
				if (collocutorEmotion.uid == character.uid) return line.emotion;
				var col = line.collocutor;
				if (col != null && collocutorEmotion.uid == col.uid && line.collocutorEmotion != null)
					return line.collocutorEmotion;
			}

			return new CharacterEmotion("Default");
		}


		/// <inheritdoc />
		public override string ToString()
		{
			return $"{nameof(Dialog)}{{{nameof(lines)}={EnumerableToString(lines, false)}}}";
		}

		/// <inheritdoc />
		protected override void DoManagedDispose()
		{
			for (int i = 0, count = _lines.Count; i < count; i++) _lines[i]?.Dispose();
			_lines.Clear();
		}
	}
}
