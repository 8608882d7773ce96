/*
 * Shows the game field in one synchronous step: it logs a trace, calls Show and succeeds at once.
 * Setup must come first, because DoExecute uses the stored field view without checking it.
 */
using System;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation;
using Zalrelor.Sherlock.Game.View.Animation;
using Zalrelor.Sherlock.Game.View.Gameplay.Field;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.View.Gameplay.Animation.Field
{
	public class ShowFieldAnimation : Zalrelor.Sherlock.Game.View.Animation.Animation
	{
		private IFieldView _fieldView;
		
		public void Setup([NotNull] IFieldView fieldView)
		{
			_fieldView = fieldView ?? throw new ArgumentNullException(nameof(fieldView));
		}
		
		protected override void DoExecute()
		{
			Trace("Show game field");
			_fieldView.Show();
			
			Succeed();
		}
		
		protected override void DoInterrupt()
		{
		}
		
		protected override void DoManagedDispose()
		{
			_fieldView = null;
		}
	}
}
