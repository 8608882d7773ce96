using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Controller.Localization;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Video
{
	/// <summary>
	/// Chooses the video resolution and creates the tasks that prepare and play the intro and other
	/// videos.
	/// </summary>
	public interface IVideoController : IController
	{
		void Setup(
			[NotNull] IVideoManager videoManager,
			[NotNull] ILocalizationManager localizationManager,
			[NotNull] IScreenManager screenManager,
			[NotNull] IVideoTaskFactory taskFactory);

		/// <summary>
		/// Получить используемое разрешение.
		/// </summary>
		VideoResolution GetResolution();

		/// <summary>
		/// Создаёт задачу воспроизведения заставки.
		/// </summary>
		/// <param name="isDownloaded">Проверить, загружена ли заставка.</param>
		[NotNull]
		ITask<object> CreatePlayIntro(bool isDownloaded = true);

		/// <summary>
		/// Создаёт задачу подготовки видео к воспроизведению.
		/// </summary>
		[NotNull]
		ITask<IVideoPlayer> CreatePrepareVideo(IAsset asset);

		/// <summary>
		/// Создаёт задачу воспроизведения видео.
		/// </summary>
		[NotNull]
		ITask<IVideoPlayer> CreatePlayVideo(IVideoPlayer videoPlayer);
	}
}
