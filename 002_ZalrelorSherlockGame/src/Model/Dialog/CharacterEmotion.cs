/*
 * Wraps a non-empty emotion uid. Dialog creates one with the uid Default when it finds no earlier
 * emotion for a collocutor.
 */
using System;
using Zalrelor.UnityCoreLib.Core;
using Zalrelor.UnityCoreLib.Core.Exception;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Model.Dialog
{
	public class CharacterEmotion : Model, ICharacterEmotion
	{
		private string _uid;

		/// <param name="emotionUid">Uid, который используется в анимации.</param>
		/// <exception cref="ArgumentNullException"/>
		/// <exception cref="ArgumentException"/>
		public CharacterEmotion([NotNull] string emotionUid)
		{
			// Null and empty uids throw different exceptions, ArgumentNullException and
			// ArgumentException, unlike the combined check used by other models here.
			if (emotionUid == null) throw new ArgumentNullException(nameof(emotionUid));
			if (emotionUid.Length == 0) throw new ArgumentException("Argument cannot be empty.",
				nameof(emotionUid));
			_uid = emotionUid;
		}
		
		/// <inheritdoc />
		public string uid => _uid;
		
		/// <inheritdoc />
		public override string ToString()
		{
			return $"CharacterEmotion{{uid={uid}}}";
		}
		
		/// <inheritdoc />
		protected override void DoManagedDispose()
		{
			_uid = null;
		}
	}
}
