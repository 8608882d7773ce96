/*
 * Drives the player-name entry window. Setup fills the text input with the current name or a
 * localized default, picks the Cancellable or Normal state, and subscribes to text changes. Each
 * edit re-checks the trimmed length and enables the OK button only while the name is valid.
 * Disposal unsubscribes from the input and releases the wrapped controls.
 */
using System;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.Model.Player;
using Zalrelor.Sherlock.Game.View.UI.Button;
using Zalrelor.Sherlock.Game.View.UI.Input;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Input
{
	public class UIInputNameWindow : UIWindow<object>, IUIInputNameWindow
	{
		/// <summary>
		/// Both bounds are inclusive and apply to the trimmed name, as CheckLength shows.
		/// </summary>
		private const int MIN_NAME_LENGTH = 3;
		private const int MAX_NAME_LENGTH = 24;

		[SerializeField]
		private UITextMeshProInputField _nameInput;

		[SerializeField]
		private UIButtonField _okButton;

		[SerializeField]
		private StartLevelWindowStateBehaviourField _stateSwitcher;

		/// <inheritdoc />
		public override SherlockWindow window => SherlockWindow.InputMouseName;

		/// <inheritdoc />
		public IUITextInput nameInput
		{
			get => _nameInput?.value;
			// The setter only works when no field exists yet. A second assignment, or one made
			// over an existing serialized field, throws.
			set
			{
				if (_nameInput == null)
				{
					_nameInput = new UITextMeshProInputField();
				}
				else
					throw new InvalidOperationException("Name input display already set");

				_nameInput.value = value;
			}
		}

		/// <inheritdoc />
		public IUIButton okButton
		{
			get => _okButton?.value;
			set
			{
				if (_okButton == null)
				{
					_okButton = new UIButtonField();
				}
				else
					throw new InvalidOperationException("Ok button display already set");

				_okButton.value = value;
			}
		}

		public void Setup(IPlayer player, bool isCancellable)
		{
			if (nameInput != null)
			{
				// The existing name is kept only for a cancellable window whose name already
				// passes the length check. Otherwise the localized default is shown.
				if (isCancellable && CheckLength(player.mouseName))
					nameInput.text = player.mouseName;
				else
					nameInput.text = Lang.mouseDefaultName.ToString();
				nameInput.AddChangeTextCallback(OnChangeName);
			}

			// isCancellable chooses Cancellable; otherwise Normal.
			_stateSwitcher?.value?.SetState(isCancellable ? InputNameWindowState.Cancellable : InputNameWindowState.Normal);
		}

		/// <inheritdoc />
		public override string ToString()
			=> $"{nameof(UIInputNameWindow)}{{name={name}}}";

		/// <inheritdoc />
		protected override void DoClearOnClosed()
		{
		}

		/// <inheritdoc />
		protected override void DoManagedDispose()
		{
			_okButton?.Dispose();
			_okButton = null;

			nameInput?.RemoveChangeTextCallback(OnChangeName);
			_nameInput?.Dispose();
			_nameInput = null;

			_stateSwitcher?.Dispose();
			_stateSwitcher = null;
		}

		private void OnChangeName(string value)
		{
			if (okButton != null)
				okButton.interactable = CheckLength(value);
		}

		private bool CheckLength(string nameStr)
		{
			var length = nameStr?.Trim().Length;

			// A null name gives a null length, which matches no pattern, so it fails. For example,
			// "  Al " trims to length 2 and fails, while "Alice" passes.
			return length is >= MIN_NAME_LENGTH and <= MAX_NAME_LENGTH;
		}
	}
}
