/*
 * Renders one invitable friend as a list item with a name label, a selection toggle and an avatar
 * image. Each control can also be assigned through its interface property. Disposal releases all
 * three after the base class cleanup, and data changes are ignored here.
 */
using System;
using Zalrelor.Sherlock.Game.Model;
using Zalrelor.Sherlock.Game.View.UI.Control;
using Zalrelor.Sherlock.Game.View.UI.Image;
using Zalrelor.Sherlock.Game.View.UI.Text;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Invite
{
	public class InviteFriendRenderer : DataRenderer<IModel>, IInviteFriendRenderer
	{
		[SerializeField]
		private UITextMeshProField _nameDisplay;

		[SerializeField]
		private UIToggleField _selectToggle;

		[SerializeField]
		private UIImageField _avaDisplay;

		/// <inheritdoc />
		public IUITextMeshPro nameDisplay
		{
			get => _nameDisplay?.value;
			// The setter wraps the value in a new field only when none exists. Any later
			// assignment throws, so each control can be set only once.
			set
			{
				if (_nameDisplay == null)
				{
					_nameDisplay = new UITextMeshProField();
				}
				else
					throw new InvalidOperationException("Count display already set");

				_nameDisplay.value = value;
			}
		}

		/// <inheritdoc />
		public IUIToggle selectToggle
		{
			get => _selectToggle?.value;
			set
			{
				if (_selectToggle == null)
				{
					_selectToggle = new UIToggleField();
				}
				else
					throw new InvalidOperationException("Count display already set");

				_selectToggle.value = value;
			}
		}

		/// <inheritdoc />
		public IUIImage avaDisplay
		{
			get => _avaDisplay?.value;
			set
			{
				if (_avaDisplay == null)
				{
					_avaDisplay = new UIImageField();
				}
				else
					throw new InvalidOperationException("Count display already set");

				_avaDisplay.value = value;
			}
		}

		/// <inheritdoc />
		public override string ToString()
			=> $"{nameof(InviteFriendRenderer)}{{}}";

		/// <inheritdoc />
		protected override void OnDataChanged(string propertyName = null)
		{
		}

		/// <inheritdoc />
		protected override void DoManagedDispose()
		{
			// Base cleanup runs first. Then each field is disposed and cleared, so later getters
			// return null.
			base.DoManagedDispose();

			_nameDisplay?.Dispose();
			_nameDisplay = null;

			_selectToggle?.Dispose();
			_selectToggle = null;

			_avaDisplay?.Dispose();
			_avaDisplay = null;
		}
	}
}
