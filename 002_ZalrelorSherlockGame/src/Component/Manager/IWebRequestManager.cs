using JetBrains.Annotations;
using Zalrelor.UnityCoreLib.Core.Result;
using Zalrelor.Sherlock.Support.Attribute;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Component.Manager
{
	/// <summary>
	/// Менеджер для выполнения запросов к серверам.
	/// </summary>
	public interface IWebRequestManager
	{
		/// <summary>
		/// Преобразует локальный <paramref name="path"/> в абсолютный URI.
		/// </summary>
		[NotNull]
		string PathToAbsoluteUri([NotNull] string path);

		/// <summary>
		/// Запрашивает текст из <paramref name="uri"/>.
		/// </summary>
		void GetText([NotNull] string uri, [NotNull] DidComplete<string> onComplete);

		/// <summary>
		/// Запрашивает спрайт из <paramref name="uri"/>.
		/// </summary>
		void GetSprite([NotNull] string uri, DidComplete<ISprite> onComplete);

		/// <summary>
		/// Запрашивает бинарные данные из <paramref name="uri"/>.
		/// </summary>
		void GetBinary([NotNull] string uri, DidComplete<byte[]> onComplete);

		/// <summary>
		/// Запрашивает аудио из <paramref name="uri"/>.
		/// </summary>
		void GetAudioClip([NotNull, NotEmpty] string uri, AudioType type, [NotNull] DidComplete<IAudioClip> onComplete);

		/// <summary>
		/// Запрашивает видео из <paramref name="uri"/> и устанавливает его в <paramref name="player"/>.
		/// </summary>
		void GetVideoClip([NotNull] IVideoPlayer player, [NotNull, NotEmpty] string uri, [NotNull] DidComplete<IVideoPlayer> onComplete);

		/// <summary>
		/// Скачивает файл.
		/// </summary>
		/// <param name="uri">URI для скачивания.</param>
		/// <param name="targetPath">Путь до файла, в который будет сохранен загрузки.</param>
		void DownloadFile([NotNull, NotEmpty] string uri, [NotNull, NotEmpty] string targetPath, DidComplete onComplete);
	}
}
