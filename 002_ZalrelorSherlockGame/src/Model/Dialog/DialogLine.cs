using System;
using Zalrelor.Sherlock.Game.Model.Animation;
using Zalrelor.UnityCoreLib.Core;
using Zalrelor.Sherlock.Game.Model.Character;
using Zalrelor.Sherlock.Support.Attribute;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Model.Dialog
{
	/// <inheritdoc cref="IDialogLine" />
	public class DialogLine : Model, IDialogLine
	{
		/// <summary>
		/// Character, emotion, dialog and text are non-null from construction until dispose.
		/// </summary>
		private ICharacter _character;

		/// <summary>
		/// Only the animation is disposed by this line; the other references are merely dropped.
		/// </summary>
		[DisposeMode(DisposeModeType.Required)] 
		private IEntityAnimation _characterAnimation;

		private ICharacterEmotion _emotion;
		private ICharacter _definedCollocutor;
		private ICharacterEmotion _collocutorEmotion;
		private string _localizedText;
		private IDialog _dialog;
		private string _localizedCharacterName;
		/// <summary>
		/// Lazily computed collocutor, cached after first lookup; distinct from the one given in
		/// the constructor.
		/// </summary>
		private ICharacter _collocutor;

		/// <param name="dialog">Диалог, к которому принадлежит реплика.</param>
		/// <param name="character">Говорящий персонаж.</param>
		/// <param name="emotion">Эмоция, используемая говорящим персонажем.</param>
		/// <param name="localizedText">Текст реплики.</param>
		/// <param name="characterAnimation">Анимация персонажа.</param>
		/// <param name="collocutor">
		/// Собеседник.
		/// Если не задан и есть персонаж, с которым говорит <paramref name="character"/>,
		/// то он будет использован в качестве собеседника.
		/// </param>
		/// <param name="localizedCharacterName">
		/// Задает имя персонажа.
		/// Если не задано, то характер будет использован свойство localizedName у объекта персонажа.
		/// </param>
		/// <param name="collocutorEmotion">
		/// Эмоция, используемая персонажем, с которым говорит <paramref name="character"/>.
		/// По умолчанию берется от реплики персонажа в диалоге, которая наиболее близка к данной реплике,
		/// или ставится эмоция по умолчанию.
		/// </param>
		public DialogLine([NotNull] IDialog dialog,
			[NotNull] ICharacter character,
			[NotNull] ICharacterEmotion emotion,
			[NotNull] string localizedText,
			IEntityAnimation characterAnimation = null,
			ICharacter collocutor = null,
			string localizedCharacterName = null,
			ICharacterEmotion collocutorEmotion = null)
		{
			if (dialog == null) throw new ArgumentNullException("dialog");
			if (character == null) throw new ArgumentNullException("character");
			if (localizedText == null) throw new ArgumentNullException("localizedText");
			if (emotion == null) throw new ArgumentNullException("emotion");

			_dialog = dialog;
			_character = character;
			_characterAnimation = characterAnimation;
			_emotion = emotion;
			_localizedText = localizedText;

			// Kept separately so Dialog.GetCollocutor can tell an explicit collocutor from a
			// derived one.
			_definedCollocutor = collocutor;
			_localizedCharacterName = localizedCharacterName;
			_collocutorEmotion = collocutorEmotion;
		}

		/// <inheritdoc />
		public ICharacter character => _character;

		/// <inheritdoc />
		public IEntityAnimation characterAnimation => _characterAnimation; 

		/// <inheritdoc />
		public ICharacterEmotion emotion => _emotion; 
		
		/// <inheritdoc />
		public ICharacterEmotion collocutorEmotion => _collocutorEmotion ?? dialog.GetCollocutorEmotion(this);

		/// <inheritdoc />
		public ICharacter collocutor => _collocutor ?? (_collocutor = _dialog?.GetCollocutor(this));

		/// <inheritdoc />
		public string localizedText => _localizedText;
		
		/// <inheritdoc />
		public IDialog dialog => _dialog;

		/// <inheritdoc />
		public ICharacter definedCollocutor => _definedCollocutor;

		/// <inheritdoc />
		public string localizedCharacterName => _localizedCharacterName ?? _character?.localizedName;

		/// <inheritdoc />
		public override string ToString()
		{
			return $"{nameof(DialogLine)}{{" + // DialogLine{
			       $"{nameof(character)}={character?.ToString() ?? "null"}, " + // character={character}, 
			       (_characterAnimation != null ? 
				       $"{nameof(characterAnimation)}={characterAnimation}, " : string.Empty) + // characterAnimation={characterAnimation}, 
			       $"{nameof(emotion)}={_emotion?.uid ?? "null"}, " + // emotion={emotion}, 
			       $"{nameof(localizedText)}={localizedText ?? "null"}" + // localizedText={localizedText}}
			       (_localizedCharacterName != null ? 
				       $", {nameof(localizedCharacterName)}={localizedCharacterName}" : string.Empty) + // localizedCharacterName={localizedCharacterName}
			       (definedCollocutor != null ?
				       $", {nameof(definedCollocutor)}={definedCollocutor.ToString()}" : string.Empty) + // definedCollocutor={definedCollocutor}
			       $"}}";
		}

		/// <inheritdoc />
		protected override void DoManagedDispose()
		{
			// The computed collocutor cache is cleared too, so it cannot outlive the dialog.
			_dialog = null;
			_emotion = null;
			_character = null;
			_collocutorEmotion = null;
			_localizedText = null;
			_localizedCharacterName = null;
			_definedCollocutor = null;
			_collocutor = null;

			if (_characterAnimation != null)
			{
				_characterAnimation.Dispose();
				_characterAnimation = null;
			}
		}
	}
}
