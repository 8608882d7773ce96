using Zalrelor.UnityCoreLib.Task;

namespace Zalrelor.Sherlock.Game.Controller.Audio
{
	/// <summary>
	/// Task that plays one sound effect until it ends; it can be paused and resumed meanwhile.
	/// </summary>
	public interface IPlaySoundEffect : ITask<object>, IManagedAudio
	{
	}
}
