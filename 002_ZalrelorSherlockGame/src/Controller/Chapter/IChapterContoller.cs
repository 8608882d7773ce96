using Zalrelor.Sherlock.Game.Model.Chapter;
using Zalrelor.Sherlock.Game.Model.Investigation;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Chapter
{
	/// <summary>
	/// currentChapter may be null before the first chapter is started.
	/// </summary>
	public interface IChapterContoller : IController
    {
		/// <summary>
		/// Текущая глава.
		/// </summary>
		[CanBeNull]
		IChapter currentChapter { get; set; }
		
		/// <summary>
		/// Вызвать до начала старта первой главы.
		/// </summary>
		void Setup([NotNull] Window.IWindowController windowController,
			[NotNull] IChapterFactory chapterFactory,
			[NotNull] IChapterTaskFactory chapterTaskFactory,
			[NotNull] Newspaper.INewspaperTaskFactory newspaperTaskFactory);

		/// <summary>
		/// Loads a chapter ahead of time so a later start waits less.
		/// </summary>
		void PreloadChapter(SeasonChapter seasonChapter);
		
		/// <summary>
		/// Создает задачу для запуска следующей главы.
		/// </summary>
		[NotNull]
		ITask<IChapter> CreateNextChapter();

		/// <summary>
		/// Создает задачу для старта главы.
		/// </summary>
		[NotNull]
		ITask<IChapter> CreateStartChapter(ushort season, ushort num, ISavedGameData saveGameData = null);
		
		/// <summary>
		/// Создает задачу для загрузки сохраненной главы.
		/// </summary>
		[NotNull]
		ITask<IChapter> CreateLoadChapter(SeasonChapter seasonChapter, ISavedGameData saveGameData = null);
		
		/// <summary>
		/// Создает задачу для остановки текущей главы.
		/// </summary>
		[NotNull]
		ITask<object> CreateEndChapter([NotNull] IChapter chapter);

		/// <summary>
		/// Opens the newspaper pages of the given chapter.
		/// </summary>
		ITask<object> CreateShowNewspaperWindow([NotNull] IChapter chapter);
	}
}
