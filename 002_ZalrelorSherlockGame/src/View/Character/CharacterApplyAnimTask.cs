using System;
using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.Model.Animation;
using Zalrelor.Sherlock.Game.Model.Character;
using Zalrelor.Sherlock.Game.Controller.View.Scene;

namespace Zalrelor.Sherlock.Game.View.Character
{
	/// <summary>
	/// View task to apply animation immediately.
	/// </summary>
	public class CharacterApplyAnimTask : CharacterViewTask<object>
	{
		private ISceneViewController _sceneViewController;

		private ICharacter _character;

		private IEntityAnimation _animation;

		/// <summary>
		/// Creates an instance of <see cref="CharacterApplyAnimTask"/>.
		/// </summary>
		/// <param name="sceneViewController">Instance of scene view controller to retrieve view.</param>
		/// <param name="character">Instance of character.</param>
		/// <param name="animation">Target animation.</param>
		public CharacterApplyAnimTask
			([NotNull] ISceneViewController sceneViewController, [NotNull] ICharacter character, IEntityAnimation animation = null)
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
			this._animation = animation;
		}

		/// <summary>
		/// A missing scene view or character view is not an error; the task still succeeds without
		/// animating.
		/// </summary>
		protected override void DoExecute()
		{
			var view = this._sceneViewController.view?.GetView<IIsoCharacterView>(this._character.uid);
			if (view == null)
			{
			}
			else
			{
				// A null animation is passed through as is.
				view.AnimationStart(this._animation);
			}

			this.Succeed();
		}

		protected override void DoInterrupt() { }

		protected override void DoManagedDispose()
		{
			this._sceneViewController = null;
			this._character = null;
			this._animation = null;
		}
	}
}
