/*
 * A gameplay sound effect that runs as a task, can be disposed and is managed as audio. Setup
 * pairs it with a non-null play task and a sound entity id.
 */
using System;
using Zalrelor.Sherlock.Game.Controller.Audio;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.Sound
{
	public interface IGameplaySoundEffect : ITask<object>, IDisposable, IManagedAudio
	{

		int entityId { get; }

		void Setup([NotNull] IPlaySoundEffect audioTask, int soundEntityId);
	}
}
