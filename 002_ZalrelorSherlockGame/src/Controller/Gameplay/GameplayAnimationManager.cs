using System;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.View.Animation;
using Zalrelor.Sherlock.Game.View.Animation.Spine;
using Zalrelor.UnityCoreLib.Core;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay
{
	/// <see cref="IGameplayAnimationManager"/>
	public class GameplayAnimationManager : Disposable, IGameplayAnimationManager
	{
		/// <summary>
		/// Буфер выполнения запланированных анимаций.<br/>
		/// Необходим для защиты от возможных ошибок при выполнении анимации, в т.ч. разрушающих анимацию.
		/// </summary>
		private List<IManualUpdateAnimation> _buffer;

		/// <summary>
		/// Активные анимации.
		/// </summary>
		private IList<IManualUpdateAnimation> _animations;

		/// <summary>
		/// Создаёт экземпляр <see cref="GameplayAnimationManager"/>
		/// </summary>
		public GameplayAnimationManager()
		{
			_animations = new List<IManualUpdateAnimation>();
			_buffer = new List<IManualUpdateAnimation>();
		}

		/// <see cref="IGameplayAnimationManager.RegisterAnimation(IGameplayAnimatedView)"/>
		public void RegisterAnimation(IGameplayAnimatedView animatedView)
		{
			if (animatedView == null)
			{
				throw new ArgumentNullException(nameof(animatedView));
			}

			var animations = _animations;
			// A duplicate registration is logged and skipped, so each view is advanced only once
			// per frame.
			if (!animations.Contains(animatedView))
			{
				animations.Add(animatedView);
			}
			else
			{
				LogUtil.Error("Attempt to register already registered animation: " + animatedView,
							  nameof(GameplayAnimationManager), nameof(RegisterAnimation));
			}
		}

		/// <see cref="IGameplayAnimationManager.UnregisterAnimation(IGameplayAnimatedView)"/>
		public void UnregisterAnimation(IGameplayAnimatedView animatedView)
		{
			if (animatedView == null)
			{
				throw new ArgumentNullException(nameof(animatedView));
			}

			_animations.Remove(animatedView);
		}

		/// <see cref="IGameplayAnimationManager.ScheduleUpdate(float)"/>
		public void ScheduleUpdate(float deltaTimeSeconds)
		{
			if (deltaTimeSeconds < 0.0f)
			{
				throw new ArgumentOutOfRangeException(nameof(deltaTimeSeconds), deltaTimeSeconds,
					"deltaTimeSeconds should be greater than or equal to 0.");
			}

			// Size is read before the loop, so animations registered during this update wait until
			// the next frame.
			var animations = _animations;
			var size = animations.Count;
			if (size > 0)
			{
				//Сохраняем во внутренний буфер, чтобы защититься от разрушения коллекции во время итерации
				var buffer = _buffer;
				// The copy lets an animation register or unregister animations, even itself,
				// without breaking the iteration.
				buffer.AddRange(animations);

				//Выполняем анимации
				try
				{
					for (var index = 0; index < size; index++)
					{
						buffer[index].ScheduleUpdate(deltaTimeSeconds);
					}
				}
				finally
				{
					// The buffer is cleared even if an animation throws, so the next frame
					// starts from an empty buffer.
					buffer.Clear();
				}
			}
		}

		/// <see cref="IGameplayAnimationManager.ClearRegisteredAnimations"/>
		public void ClearRegisteredAnimations()
		{
			_animations.Clear();
		}

		/// <summary>
		/// Освобождает управляемые ресурсы.
		/// </summary>
		protected override void DoManagedDispose()
		{
			// Any call after Dispose throws NullReferenceException.
			_buffer = null;
			_animations = null;
		}
	}
}
