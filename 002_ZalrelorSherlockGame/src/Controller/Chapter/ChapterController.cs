/*
 * Routes chapter requests from the rest of the game to task factories. Setup checks and stores the
 * window controller and three factories. Each Create method then validates its arguments and
 * returns a task, built by the chapter or newspaper task factory, for the caller to run.
 * PreloadChapter instead runs its task itself and only logs a failure. The newspaper window is
 * created on first use and reused, and Setup must run before any task method, since they all read
 * the stored fields.
 */
using Zalrelor.Sherlock.Game.Model.Chapter;
using Zalrelor.Sherlock.Game.Model.Investigation;
using Zalrelor.Sherlock.Game.Controller.Window;
using Zalrelor.UnityCoreLib.Task;
using System;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.Sherlock.Game.View.UI.Window.Newspaper;
using Zalrelor.Sherlock.Game.Controller.Chapter.Newspaper;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;

namespace Zalrelor.Sherlock.Game.Controller.Chapter {
    /// <summary>
    /// Контроллер главы.
    /// </summary>
    public class ChapterController : Controller, IChapterContoller {
		/// <summary>
		/// Set from outside; within this class it is only cleared, by disposal.
		/// </summary>
		public IChapter currentChapter { get; set; }

		override protected Diagnostic.Logging.LogSection defaultLogSection {
			get {
				return LogSection.Chapter;
			}
		}
		
		/// <summary>
		/// Used only to create the newspaper window; it is not owned here, so disposal drops the
		/// reference without disposing it.
		/// </summary>
		private IWindowController _windowController = null;

        /// <summary>
        /// Fields marked with DisposeMode are the ones DoManagedDispose disposes and then sets to
        /// null.
        /// </summary>
        [DisposeMode(DisposeModeType.Required)]
        private IChapterFactory _chapterFactory = null;
        [DisposeMode(DisposeModeType.Required)]
        private IChapterTaskFactory _chapterTaskFactory = null;
		[DisposeMode(DisposeModeType.Required)]
		private INewspaperTaskFactory _newspaperTaskFactory = null;
		[DisposeMode(DisposeModeType.Required)]
		private IUINewspaperWindow _newspaperWindow = null;

		/// <summary>
		/// All four dependencies are checked before any is stored, so a null argument throws and
		/// leaves the controller unconfigured; SetupComplete is called last, once every field is
		/// set.
		/// </summary>
		public void Setup(IWindowController windowController,
						IChapterFactory chapterFactory,
                          IChapterTaskFactory chapterTaskFactory,
						  INewspaperTaskFactory newspaperTaskFactory) {
			if (windowController == null) {
				throw new ArgumentNullException("windowController"); 
			}
			
            if (chapterFactory == null) {
                throw new ArgumentNullException("chapterFactory");
            }

            if (chapterTaskFactory == null) {
                throw new ArgumentNullException("chapterTaskFactory");
            }

			if (newspaperTaskFactory == null) {
				throw new ArgumentNullException("newspaperTaskFactory");
			}

			this._windowController = windowController;
            this._chapterFactory = chapterFactory;
            this._chapterTaskFactory = chapterTaskFactory;
			this._newspaperTaskFactory = newspaperTaskFactory;

			SetupComplete();
        }

        /// <summary>
        /// Загрузить главу.
        /// </summary>
        /// <param name="seasonChapter">Данные о начальной главе</param>
        public void PreloadChapter(SeasonChapter seasonChapter) {
            // The preload task is started here rather than returned to the caller; its result is
            // not kept, and the completion handler only reports an error.
            var task = this._chapterTaskFactory.CreatePreloadChapter(seasonChapter);

            this.ExecuteTask(task, this.OnPreloadChapterComplete);
        }

        /// <summary>
        /// Создать задачу для запроса следующей главы.
        /// </summary>
        public ITask<IChapter> CreateNextChapter() {
            return this._chapterTaskFactory.CreateNextChapter();
        }

        /// <summary>
        /// Создать задачу для старта главы.
        /// </summary>
        /// <param name="season">Номер сезона</param>
        /// <param name="num">Номер расследования в сезоне</param>
        /// <param name="saveGameData">Сохраненные игровые данные (если указаны - грузим игру с сервера)</param>
        public ITask<IChapter> CreateStartChapter(ushort season, ushort num,
                                                  ISavedGameData saveGameData = null) {
            // Season 0 is rejected before reaching the factory; num is not checked, so a num of 0
            // is passed through unchanged.
            if (season == 0) {
                throw new ArgumentOutOfRangeException("season", season, "Should be greater than 0.");
            }

            return this._chapterTaskFactory.CreateStartChapter(season, num, saveGameData);
        }

        /// <summary>
        /// Создать задачу для завершения.
        /// </summary>
        /// <param name="chapter">Глава, которую нужно завершить</param>
        public ITask<object> CreateEndChapter(IChapter chapter) {
            if (chapter == null) {
                throw new ArgumentNullException("chapter");
            }

            return this._chapterTaskFactory.CreateEndChapter(chapter);
        }

		/// <summary>
		/// Создать задачу для загрузки главы с сохранением.
		/// </summary>
		/// <param name="seasonChapter">Данные главы</param>
		/// <param name="saveGameData">Сохраненные данные главы</param>
		public ITask<IChapter> CreateLoadChapter(SeasonChapter seasonChapter, ISavedGameData saveGameData = null) {
			// Both arguments go to the factory as given; a null saveGameData is allowed by the
			// default.
			return this._chapterTaskFactory.CreateLoadChapter(seasonChapter, saveGameData);
        }

        public ITask<object> CreateShowNewspaperWindow(IChapter chapter) {
            if (chapter == null) {
                throw new ArgumentNullException("chapter");
            }

			// The window is built from the newspaper prefab once and cached, so later calls reuse
			// the same instance until the controller is disposed.
			if (this._newspaperWindow == null) {
				this._newspaperWindow = this._windowController.CreateWindow<IUINewspaperWindow>(this._windowController.prefabProvider.newspaper);
			}

			return this._newspaperTaskFactory.CreateShowNewspaperWindow(this._newspaperWindow, chapter);
        }

        /// <summary>
        /// Owned factories and the cached window are disposed and nulled, so a second pass through
        /// this method skips them at the null checks.
        /// </summary>
        override protected void DoManagedDispose() {
            this._windowController = null;
			this.currentChapter = null;

            if (this._chapterFactory != null) {
                this._chapterFactory.Dispose();
                this._chapterFactory = null;
            }

            if (this._chapterTaskFactory != null) {
                this._chapterTaskFactory.Dispose();
                this._chapterTaskFactory = null;
            }

			if (this._newspaperTaskFactory != null) {
				this._newspaperTaskFactory.Dispose();
				this._newspaperTaskFactory = null;
			}

			if (this._newspaperWindow != null) {
				this._newspaperWindow.Dispose();
				this._newspaperWindow = null;
			}
        }

		private void OnPreloadChapterComplete(ITaskResult<ITask<object>, object> res) {
			// Only a failure is acted on, by logging it; a successful preload changes no state
			// here.
			if (res.error != null) {
				LogUtil.Error("Chapter preload failed", "ChapterController", "OnPreloadChapterComplete");
			}
		}
    }
}
