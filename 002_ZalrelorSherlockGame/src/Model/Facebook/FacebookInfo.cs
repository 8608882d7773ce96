/*
 * Holds a user uid that can change at runtime and notifies listeners through RaisePropertyChanged.
 */
using Zalrelor.UnityCoreLib.Core;

namespace Zalrelor.Sherlock.Game.Model.Facebook
{
	/// <inheritdoc />
	public class FacebookInfo : Model, 
		IFacebookInfo
	{
		private string _userUid;

		/// <inheritdoc />
		public string userUid
		{
			get => _userUid;
			set
			{
				// Assigning the same value raises no notification; disposal clears the uid without
				// raising one either.
				if (_userUid == value) return;
				_userUid = value;
				RaisePropertyChanged(nameof(userUid));
			}
		}
		
		/// <inheritdoc />
		public override string ToString()
		{
			return $"{nameof(FacebookInfo)}{{{nameof(userUid)}={_userUid ?? "null"}}}";
		}

		/// <inheritdoc />
		protected override void DoManagedDispose()
		{
			_userUid = null;
		}
	}
}
