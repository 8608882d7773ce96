using Zalrelor.Sherlock.Game.Controller.EmbeddedScript;
using Zalrelor.Sherlock.Game.Model.Chapter;
using Zalrelor.Sherlock.Game.Model.Comics;
using Zalrelor.Sherlock.Game.Model.Investigation;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Chapter
{
	/// <summary>
	/// Creates the tasks the chapter controller hands out.
	/// </summary>
	public interface IChapterTaskFactory : IFactory
    {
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
		/// Создает задачу для остановки текущей главы.
		/// </summary>
		[NotNull]
		ITask<object> CreateEndChapter([NotNull] IChapter chapter);

		/// <summary>
		/// Создает задачу для загрузки сохраненной главы.
		/// </summary>
		[NotNull]
		ITask<IChapter> CreateLoadChapter(SeasonChapter seasonChapter, ISavedGameData saveGameData = null);

		/// <summary>
		/// Loads only the prologue comics of the chapter, not the chapter itself.
		/// </summary>
		[NotNull]
		ITask<IComics> CreateLoadChapterOrigin(SeasonChapter seasonChapter);

		/// <summary>
		/// Preloads chapter content without starting the chapter.
		/// </summary>
		[NotNull]
		ITask<object> CreatePreloadChapter(SeasonChapter seasonChapter);

		/// <summary>
		/// Prepares loading and yields the embedded-script runner for the chapter.
		/// </summary>
		[NotNull]
		ITask<IEmbeddedScriptRunner> CreatePrepareLoadChapterTask(SeasonChapter seasonChapter);
	}
}
