using System;
using System.ComponentModel;
using Zalrelor.Sherlock.Game.Controller.Audio;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay
{
	/// <summary>
	/// Задача для проигрывания эффекта в рамках миниигры.
	/// </summary>
	public class GameplayPlaySoundEffect : GameplayTaskBase
	{
		/// <summary>
		/// Эффект звука.
		/// </summary>
		private SoundEffect _soundEffect;

		/// <summary>
		/// Фабрика звукового сопровождения миниигры.
		/// </summary>
		private IGameplaySoundFactory _gameplaySoundFactory;

		/// <see cref="GameplayTaskBase.GameplayTaskBase()"/>
		public GameplayPlaySoundEffect([NotNull] IGameplaySoundFactory gameplaySoundFactory)
		{
			if (gameplaySoundFactory == null)
			{
				throw new ArgumentNullException(nameof(gameplaySoundFactory));
			}

			_gameplaySoundFactory = gameplaySoundFactory;
		}

		/// <summary>
		/// Провести предварительную настройку для задачи.
		/// </summary>
		public void Setup(SoundEffect soundEffect)
		{
			// None is rejected together with values outside the enum, so a task never plays
			// nothing.
			if (!Enum.IsDefined(typeof(SoundEffect), soundEffect) || soundEffect == SoundEffect.None)
			{
				throw new InvalidEnumArgumentException(nameof(SoundEffect), (int)soundEffect, typeof(SoundEffect));
			}

			_soundEffect = soundEffect;

			// The task counts as set up only after a valid effect has been stored.
			SetupComplete();
		}

		/// <see cref="GameplayTaskBase.DoExecute()"/>
		protected override void DoExecute()
		{
			// If setup was not done, the task fails and does not play anything.
			if (CheckIsSetupCompletedOrFail())
			{
				_gameplaySoundFactory.PlaySoundEffect(_soundEffect);

				// The task succeeds right after the sound is queued; it does not wait for
				// playback.
				Succeed();
			}
		}

		/// <see cref="GameplayTaskBase.DoInterrupt()"/>
		protected override void DoInterrupt()
		{
		}

		/// <summary>
		/// Освобождает управляемые ресурсы.
		/// </summary>
		protected override void DoManagedDispose()
		{
			//Удаляем ссылки на объекты извне
			_soundEffect = SoundEffect.None;
			_gameplaySoundFactory = null;
		}
	}
}
