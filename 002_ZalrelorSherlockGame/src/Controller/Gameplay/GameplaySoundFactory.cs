/*
 * Turns sound effect requests into gameplay audio in two ways. PlaySoundEffect adds a play
 * component to a new entity in the view context. CreateGameplaySoundEffect wraps a task from the
 * audio task factory in a container-resolved GameplaySoundEffect bound to an entity id. Both
 * methods reject None and undefined enum values, then require that Setup has already supplied the
 * view context.
 */
using Zalrelor.Sherlock.Game.Component.DepencyInjection;
using Zalrelor.Sherlock.Game.Controller.Audio;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.Sound;
using JetBrains.Annotations;
using System;
using System.ComponentModel;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay
{
	/// <see cref="IGameplaySoundFactory"/>
	public class GameplaySoundFactory : FactoryByDependencyInjection, IGameplaySoundFactory
	{
		private IAudioTaskFactory _audioTaskFactory;

		/// <see cref="Context{TEntity}"/>
		private ViewContext _viewContext;

		/// <see cref="IAudioTaskFactory"/>
		/// <see cref="IDependencyInjection"/>
		public GameplaySoundFactory([NotNull] IAudioTaskFactory audioTaskFactory, [NotNull] IDependencyInjection dependencyInjection) : base(dependencyInjection)
		{
			// The audio task factory is stored without a null check.
			_audioTaskFactory = audioTaskFactory;
		}

		/// <summary>
		/// Провести предварительную настройку для фабрики.
		/// </summary>
		/// <param name="viewContext">View контекст.</param>
		public void Setup(ViewContext viewContext)
		{
			if (viewContext == null)
			{
				throw new ArgumentNullException(nameof(viewContext));
			}

			_viewContext = viewContext;

			SetupComplete(false);
		}

		/// <see cref="IGameplaySoundFactory.PlaySoundEffect(SoundEffect, int)"/>
		public void PlaySoundEffect(SoundEffect soundEffect, int runAtSameTimeLimit = 0)
		{
			if (!Enum.IsDefined(typeof(SoundEffect), soundEffect) || soundEffect == SoundEffect.None)
			{
				throw new InvalidEnumArgumentException(nameof(soundEffect), (int)soundEffect, typeof(SoundEffect));
			}

			CheckIsSetupCompleted();

			// Each call creates a new view entity; runAtSameTimeLimit is stored on the component
			// unchanged, 0 by default.
			_viewContext.CreateEntity().AddPlaySoundEffect(soundEffect, runAtSameTimeLimit);
		}

		/// <see cref="IGameplaySoundFactory.CreateGameplaySoundEffect(SoundEffect, int)"/>
		public IGameplaySoundEffect CreateGameplaySoundEffect(SoundEffect soundEffect, int soundEntityId)
		{
			if (!Enum.IsDefined(typeof(SoundEffect), soundEffect) || soundEffect == SoundEffect.None)
			{
				throw new InvalidEnumArgumentException(nameof(soundEffect), (int)soundEffect, typeof(SoundEffect));
			}

			CheckIsSetupCompleted();

			var task = _audioTaskFactory.CreatePlaySoundEffect(soundEffect);
			// Resolved on each call, then bound through Setup to the new audio task and the given
			// soundEntityId.
			var result = Resolve<GameplaySoundEffect>();
			result.Setup(task, soundEntityId);

			return result;
		}

		/// <summary>
		/// Drops both references so the factory no longer holds the context or the audio task
		/// factory after disposal.
		/// </summary>
		protected override void DoManagedDispose()
		{
			_viewContext = null;
			_audioTaskFactory = null;
		}
	}
}
