/*
 * Presents the invite friends window: a header, a subtitle label, a toggle for all friends and an
 * invite button. Setup only writes the subtitle text. The toggle and button are exposed to outside
 * code through their interface properties and are not wired here. Disposal releases every field,
 * including the header, which is marked as required for disposal.
 */
using System;
using Zalrelor.Sherlock.Game.View.UI.Button;
using Zalrelor.Sherlock.Game.View.UI.Control;
using Zalrelor.Sherlock.Game.View.UI.Text;
using Zalrelor.Sherlock.Support.Attribute;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Invite
{
	public class UIInviteFriendsWindow : UIWindow<object>, IUIInviteFriendsWindow
	{
		/// <summary>
		/// This field has no public accessor here; it is only disposed.
		/// </summary>
		[DisposeMode(DisposeModeType.Required)]
		[SerializeField]
		private UIWindowHeaderField _headerDisplay;

		[SerializeField]
		private UITextMeshProField _subtitleDisplay;

		[SerializeField]
		private UIToggleField _allFriendsToggle;

		[SerializeField]
		private UIButtonField _inviteButton;

		/// <inheritdoc />
		public override SherlockWindow window => SherlockWindow.InviteFriends;

		/// <inheritdoc />
		public IUITextMeshPro subtitleDisplay
		{
			get => _subtitleDisplay?.value;
			// Follows the same set-once rule as the other properties: it creates the wrapper when
			// it is absent and throws if one already exists.
			set
			{
				if (_subtitleDisplay == null)
				{
					_subtitleDisplay = new UITextMeshProField();
				}
				else
					throw new InvalidOperationException("Count display already set");

				_subtitleDisplay.value = value;
			}
		}

		/// <inheritdoc />
		public IUIToggle allFriendsToggle
		{
			get => _allFriendsToggle?.value;
			set
			{
				if (_allFriendsToggle == null)
				{
					_allFriendsToggle = new UIToggleField();
				}
				else
					throw new InvalidOperationException("Count display already set");

				_allFriendsToggle.value = value;
			}
		}

		/// <inheritdoc />
		public IUIButton inviteButton
		{
			get => _inviteButton?.value;
			set
			{
				if (_inviteButton == null)
				{
					_inviteButton = new UIButtonField();
				}
				else
					throw new InvalidOperationException("Count display already set");

				_inviteButton.value = value;
			}
		}

		public void Setup(string subtitle)
		{
			// A null subtitle throws, but an empty string is written as is. A missing label is
			// skipped without error.
			if (subtitle == null)
				throw new ArgumentNullException(nameof(subtitle));

			var subtitleLabel = subtitleDisplay;
			if (subtitleLabel != null)
				subtitleLabel.text = subtitle;
		}

		/// <inheritdoc />
		public override string ToString()
			=> $"{nameof(UIInviteFriendsWindow)}{{name={name}}}";

		/// <inheritdoc />
		protected override void DoClearOnClosed()
		{
		}

		/// <inheritdoc />
		protected override void DoManagedDispose()
		{
			_headerDisplay?.Dispose();
			_headerDisplay = null;

			_subtitleDisplay?.Dispose();
			_subtitleDisplay = null;

			_allFriendsToggle?.Dispose();
			_allFriendsToggle = null;

			_inviteButton?.Dispose();
			_inviteButton = null;
		}
	}
}
