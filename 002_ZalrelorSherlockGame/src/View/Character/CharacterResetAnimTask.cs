using System;
using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.Model.Character;
using Zalrelor.Sherlock.Game.Controller.View.Scene;

namespace Zalrelor.Sherlock.Game.View.Character
{
	/// <summary>
	/// View task to reset animation (usually to idle).
	/// </summary>
	public class CharacterResetAnimTask : CharacterViewTask<object>
	{
		private ISceneViewController _sceneViewController;

		private ICharacter _character;

		/// <summary>
		/// Creates an instance of <see cref="CharacterResetAnimTask"/>.
		/// </summary>
		/// <param name="sceneViewController">Instance of scene view controller to retrieve view.</param>
		/// <param name="character">Instance of character.</param>
		public CharacterResetAnimTask
			([NotNull] ISceneViewController sceneViewController, [NotNull] ICharacter character)
			: base(null)
		{
			if (sceneViewController == null)
			{
				throw new ArgumentNullException("sceneViewController");
			}

			if (character == null)
			{
				throw new ArgumentNullException("character");
			}

			this._sceneViewController = sceneViewController;
			this._character = character;
		}

		protected override void DoExecute()
		{
			// As in the apply task, a missing view still counts as success.
			var view = this._sceneViewController.view?.GetView<IIsoCharacterView>(this._character.uid);
			if (view == null)
			{
			}
			else
			{
				view.AnimationReset();
			}

			this.Succeed();
		}

		protected override void DoInterrupt() { }

		protected override void DoManagedDispose()
		{
			this._sceneViewController = null;
			this._character = null;
		}
	}
}
