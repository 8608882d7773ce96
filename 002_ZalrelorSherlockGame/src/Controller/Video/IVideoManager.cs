using Zalrelor.Sherlock.Game.Component.Manager;
using System;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Video
{
	/// <summary>
	/// Creates video player components and frees them; disposing of the manager frees everything it
	/// owns.
	/// </summary>
	public interface IVideoManager : IDisposable
	{
		/// <summary>
		/// Создаёт компонент для воспроизведения видео.
		/// </summary>
		[NotNull]
		IVideoPlayer CreateVideoPlayer(string playerName);

		/// <summary>
		/// Освобождает ресурсы, связанные с компонентом для воспроизведения видео.
		/// </summary>
		void DisposeVideoPlayer([NotNull] IVideoPlayer player);
	}
}
