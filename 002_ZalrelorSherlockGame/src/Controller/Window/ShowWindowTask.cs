using System;
using Zalrelor.Sherlock.Game.View.UI.Window;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Controller.Audio;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.UnityCoreLib.Core.Error;
using Zalrelor.UnityCoreLib.Core.Logger;
using Zalrelor.UnityCoreLib.Core.Result;
using Zalrelor.UnityCoreLib.Task;
using Zalrelor.Sherlock.Game.Component.Manager;
using Lang = Zalrelor.Sherlock.Game.Controller.Localization.Generated.Lang;
using Zalrelor.Sherlock.Game.View;
using Zalrelor.Sherlock.Game.Controller.Analytics;
using Zalrelor.Sherlock.Game.Controller.View.UI.Animation;
using Zalrelor.Sherlock.Game.View.UI.Cover;
using Zalrelor.Sherlock.Game.Controller.Analytics.Event;
using Zalrelor.Sherlock.Support.Attribute;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Window
{
	/// <summary>
	/// Задача на показ окна с анимацией.
	/// Предоставляет этапы инициализации (Prepare) и звук открытия окна.
	/// </summary>
	/// <typeparam name="TWindow">Тип окна.</typeparam>
	/// <typeparam name="TCloseData">Тип данных для закрытия окна.</typeparam>
	public abstract class ShowWindowTask<TWindow, TCloseData> : TaskBase<TCloseData>,
		IShowWindowTask<TWindow, TCloseData>
		where TWindow : class, IUIWindow<TCloseData>
	{
		#region Переменные
		/// <summary>
		/// Окно.
		/// </summary>
		protected TWindow _window;
		/// <summary>
		/// Контроллер окон.
		/// </summary>
		protected IWindowController _windowController;
		/// <summary>
		/// Контроллер аудио.
		/// </summary>
		protected IAudioController _audioController;
		/// <summary>
		/// Фабрика UI-анимаций.
		/// </summary>
		protected IUIAnimationFactory _uiAnimationFactory;
		/// <summary>
		/// Источник звука окна.
		/// </summary>
		[DisposeMode(DisposeModeType.Required)]
		IAudioPlayer _openWindowSoundPlayer;
		#endregion

		#region Методы

		/// <summary>
		/// Инициализирует задачу.
		/// </summary>
		protected ShowWindowTask([NotNull] IWindowController windowController,
			[NotNull] IAudioController audioController,
			IUIAnimationFactory uiAnimationFactory)
		{
			// uiAnimationFactory is checked here as well, even though its parameter has no NotNull
			// mark.
			if (windowController == null)
				throw new ArgumentNullException("windowController");
			if (audioController == null)
				throw new ArgumentNullException("audioController");
			if (uiAnimationFactory == null)
				throw new ArgumentNullException("uiAnimationFactory");

			_windowController = windowController;
			_audioController = audioController;
			_uiAnimationFactory = uiAnimationFactory;
		}
		/// <summary>
		/// Возвращает задачу на создание ресурсов для окна.
		/// В случае, если ресурсы не требуется, необходимо вернуть null.
		/// </summary>
		/// <returns>Таска на создание ресурсов.</returns>
		[CanBeNull]
		protected abstract ITask<object> CreatePrepareTask();
		/// <summary>
		/// Выполняет дополнительную настройку окна после его отображения.
		/// </summary>
		protected abstract void DoSetupWindow();
		/// <summary>
		/// Возвращает режим затенения фона для окна.
		/// </summary>
		public virtual CoverMode coverMode
		{
			// Cover is the default. In ShowWindow, any value except Hide or Show is turned into
			// Cover when other windows are open.
			get { return CoverMode.Cover; }
		}
		/// <summary>
		/// Выполняет начальную установку окна.
		/// </summary>
		/// <param name="window">Окно.</param>
		/// <exception cref="ArgumentNullException">Окно нулевое.</exception>
		protected void SetupComplete([NotNull] TWindow window)
		{
			// SetupComplete stores the window before the base setup completes. Otherwise DoExecute
			// would fail with code 8.
			if (window == null)
				throw new ArgumentNullException("window");

			_window = window;

			SetupComplete();
		}
		/// <summary>
		/// Исполняет задачу.
		/// </summary>
		protected override void DoExecute()
		{
			// Subclasses must have called SetupComplete(window) first. Both that check and the
			// non-null _window are required before any preparation starts.
			if (!CheckIsSetupCompletedOrFail())
				return;

			if (_window == null)
			{
				FailWith(WindowErrorCode.domain, WindowErrorCode.WINDOW_INSTANCE_IS_NOT_SET,
						 $"{GetType().Name} hasn't set window instance!",
						 Lang.windowErrorWindowCorruptedOrNotReadyMsg);
				return;
			}

			// A null prepare task means the window needs no resources, and the task goes straight
			// to optional preparation.
			var prepareTask = CreatePrepareTask();
			if (prepareTask != null)
				ExecuteChildTask(prepareTask, OnPrepareTaskCompleted);
			else
				OptionalPrepareTask();
		}
		/// <summary>
		/// Выполняет завершение задачи.
		/// </summary>
		protected override void OnComplete()
		{
			base.OnComplete();
		}
		/// <summary>
		/// Выполняет прерывание задачи.
		/// </summary>
		protected override void DoInterrupt()
		{
			// Закрываем окно
			if (_windowController.IsWindowOpened(_window))
				_window.Close
					(
						default(TCloseData),
						new Error(errorDomain,
								  1,
								  "ShowWindowTask show has been interrupted!", Lang.windowErrorInterruptedMsg.ToString())
					);
		}
		/// <summary>
		/// Освобождает занятые ресурсы.
		/// </summary>
		protected override void WillDispose()
		{
			base.WillDispose();

			// Null-conditional calls are used because dispose can run before SetupComplete, or
			// after a failure that happened before any window was assigned.
			_window?.RemoveCloseButtonCallback(OnCloseButtonClicked);
			_window?.RemoveClosedCallback(OnWindowClosed);
			_window = null;

			_windowController = null;
			_audioController = null;
			_uiAnimationFactory = null;

			if (_openWindowSoundPlayer != null)
			{
				// The handler is removed before Dispose, so a completion raised during disposal
				// cannot call back into a disposed task.
				_openWindowSoundPlayer.PlayingCompleted -= SoundEffectCompleted;
				_openWindowSoundPlayer.Dispose();
				_openWindowSoundPlayer = null;
			}
		}
		/// <summary>
		/// Выполняет дополнительную установку окна.
		/// </summary>
		protected virtual void OptionalPrepare(ITaskSequence<ITask<object>> sequence)
		{
			// Создаем плеер
			if (_window.sound != SoundEffect.None)
			{
				// A player is created only when the window declares a sound. Its completion fills
				// _openWindowSoundPlayer before the window is shown.
				IAudioAsset asset = Asset.SoundEffect(_window.sound);
				ITask<IAudioPlayer> task = _audioController.CreateAudioPlayer(asset, AudioPlayerType.Sound);
				task.AddOnCompleteCallback(OnCreateAudioPlayerComplete);
				sequence.Add(task);
			}
		}
		#region Окно
		/// <summary>
		/// Вызывается для окна перед его показом и добавлением на экран.
		/// </summary>
		protected virtual void WindowWillShow(TWindow window)
		{
			// Готовим звук
			if (_openWindowSoundPlayer != null)
			{
				// This subscription is removed in WindowWillClose and in WillDispose. Stopping the
				// sound early therefore never fires SoundEffectDidPlayed.
				_openWindowSoundPlayer.PlayingCompleted += SoundEffectCompleted;
				_openWindowSoundPlayer.Play();
			}
			else
			{
				// When there is no player, the played hook still fires once, so overrides of
				// SoundEffectDidPlayed run whether or not a sound exists.
				SoundEffectDidPlayed();
			}

			// Вызываем WillShow
			window.WillShow();
		}
		/// <summary>
		/// Вызывается для окна перед закрытием анимацией.
		/// </summary>
		protected virtual void WindowWillClose(TWindow window)
		{
			// Останавливаем звук открытия окна
			if (_openWindowSoundPlayer != null)
			{
				_openWindowSoundPlayer.PlayingCompleted -= SoundEffectCompleted;
				_openWindowSoundPlayer.Stop();
			}

			window.WillClose();
		}
		/// <summary>
		/// Выполняет подготовку закрытия окна.
		/// </summary>
		protected void Close()
		{
			DoClose();
		}
		/// <summary>
		/// Вызывается при нажатии на кнопку закрытия окна.
		/// </summary>
		/// <param name="window">Окно.</param>
		protected virtual void OnCloseButtonClicked(IUIWindow window)
		{
			// Overrides can veto or delay closing by not calling the base.
			Close();
		}
		#endregion
		#region Анимации
		/// <summary>
		/// Создает анимацию показа окна.
		/// </summary>
		/// <returns>Анимация. Если null, то будет использовано мгновенное отображение.</returns>
		[CanBeNull] protected virtual ITask<object> CreateOpenAnimation()
		{
			// A null result from the factory makes the window appear at once, through
			// OnShownWindow.
			return _uiAnimationFactory.CreateOpenWindowAnimation(_window);
		}
		/// <summary>
		/// Создает анимацию закрытия окна.
		/// </summary>
		/// <returns>Анимация. Если null, то будет использовано мгновенное скрытие.</returns>
		[CanBeNull] protected virtual ITask<object> CreateCloseAnimation()
		{
			// A null result from the factory makes the window close at once, through
			// CompleteClose.
			return _uiAnimationFactory.CreateCloseWindowAnimation(_window);
		}
		#endregion
		#region Хуки
		/// <summary>
		/// Вызывается после проигрывания звукового эффекта.
		/// </summary>
		protected virtual void SoundEffectDidPlayed()
		{
		}
		#endregion
		#region Ошибки
		/// <summary>
		/// Помечает задачу как невыполненную так как окно оказалось поврежденным.
		/// </summary>
		/// <param name="description">Описание для разработчика.</param>
		protected void FailByCorruptedWindow(string description = null)
		{
			FailWith(WindowErrorCode.domain, WindowErrorCode.WINDOW_CORRUPTED_OR_NOT_READY,
					 description ?? $"Window {_window} is corrupted.",
					 Lang.windowErrorWindowCorruptedOrNotReadyMsg);
		}

		/// <summary>
		/// Помечает задачу как невыполненную до загрузки данных окна.
		/// </summary>
		/// <param name="description">Описание для разработчика.</param>
		protected void FailByDataNotLoadedWindow(string description = null)
		{
			FailWith(WindowErrorCode.domain, WindowErrorCode.WINDOW_DATA_NOT_LOADED,
					 description ?? $"Window {_window} data not loaded.",
					 Lang.windowErrorWindowDataNotLoadedMsg);
		}
		#endregion
		#region Логирование
		protected void WindowTrace(string message)
		{
			Trace(LogSection.Window, message);
		}
		protected void WindowExtTrace(string message)
		{
			Trace(LogSection.WindowExt, message);
		}
		#endregion
		#endregion

		#region Callback'и
		/// <summary>
		/// Вызывается после завершения задачи подготовки.
		/// </summary>
		private void OnPrepareTaskCompleted(ITaskResult<ITask<object>, object> r)
		{
			// Callbacks can arrive after the task was interrupted or disposed. The phase check
			// stops them from touching the cleared fields.
			if (!isWorkingPhase) return;

			if (r.error == null)
			{
				OptionalPrepareTask();
			}
			else
			{
				WindowTrace("Prepare task failed: " + r.error);

				// Окно может быть не отображено отдельно / иметь внебдрённый функционал и
				// без дополнительных данных может быть просто бесполезным
				// Поэтому необходимо возвращать в любом случае код ошибки окна
				if (r.error.parentError != null)
				{
					// Code 8 on the wrapped error, or on the error itself when it has no parent,
					// is mapped to the product-data failure (code 7). Every other prepare failure
					// becomes code 2. In both cases the original error is attached as the cause.
					if (r.error.parentError.code == 8)
						FailWith(WindowErrorCode.domain, WindowErrorCode.PRODUCT_PRICES_NOT_AVAILABLE, "Item prices not available", Lang.windowErrorProductDataFailedMsg, r.error);
					else
						FailWith(WindowErrorCode.domain, WindowErrorCode.PREPARE_FAILED, "Prepare phase has been failed!", Lang.windowErrorPrepareFailedMsg, r.error);
				}
				else {
					if (r.error.code == 8)
						FailWith(WindowErrorCode.domain, WindowErrorCode.PRODUCT_PRICES_NOT_AVAILABLE, "Item prices not available", Lang.windowErrorProductDataFailedMsg, r.error);
					else
						FailWith(WindowErrorCode.domain, WindowErrorCode.PREPARE_FAILED, "Prepare phase has been failed!", Lang.windowErrorPrepareFailedMsg, r.error);
				}
			}
		}
		/// <summary>
		/// Вызывается после завершения задачи дополнительной подготовки.
		/// </summary>
		private void OnOptionalPrepareCompleted(ITaskResult<ITask<object>, object> res)
		{
			if (!isWorkingPhase) return;

			WindowExtTrace($"OnOptionalPrepareCompleted: {res}");

			ShowWindow();
		}
		/// <summary>
		/// Вызывается после создания плеера во время подготовки звуков.
		/// </summary>
		private void OnCreateAudioPlayerComplete(ITaskResult<ITask<IAudioPlayer>, IAudioPlayer> res)
		{
			// A failed player creation is ignored here on purpose. The window then opens silently,
			// and WindowWillShow reports the sound as already played.
			if (!isWorkingPhase) return;

			if (res.error == null)
			{
				var player = res.data;

				if (player != null)
					_openWindowSoundPlayer = player;
				else
					ULog.Error("ShowWindowTask::OnCreateAudioPlayerComplete: Completed, but result data is null");
			}
		}
		#endregion

		#region Show window
		private void OptionalPrepareTask()
		{
			// continueOnError lets optional steps, such as creating the opening sound player, fail
			// without blocking the window. Failures are only logged, and the window is still
			// shown.
			var seq = new TaskSequence<ITask<object>> { continueOnError = true };
			// Задача дополнительной подготовки
			OptionalPrepare(seq);

			// An empty sequence is not executed at all. The window is shown synchronously within
			// the same call chain.
			if (seq.size > 0)
			{
				// Callback для обрабока ошибок дочерних тасок (необязательно)
				seq.AddChildCompleteHandler(r =>
				{
					if (r.error != null)
					{
						ULog.Error("ShowWindowTask - OptionalPrepareTask: task " + r.task + " failed. Error: " + r.error);
					}
				});
				ExecuteChildTask(seq, OnOptionalPrepareCompleted);
			}
			else
				ShowWindow();
		}
		private void ShowWindow()
		{
			// Локальная копия
			var mc = _windowController;
			// Local copies keep the values used throughout ShowWindow, even if a hook such as
			// DoSetupWindow ends the task and clears the fields.
			var window = _window;

			WindowTrace("ShowWindow <" + window.window + ">");

			// Showing a window that the controller already reports as open fails with code 3
			// instead of showing it twice.
			if (!mc.IsWindowOpened(window))
			{
				// Вызываем WillShow
				WindowWillShow(window);

				// Отображаем окно
				mc.ShowWindow(window);

				// Вызываем хук для доп. инициализации
				DoSetupWindow();

				// DoSetupWindow and WindowWillShow run before this check and may end the task. If
				// the task is no longer working, the window that was just shown is closed straight
				// away, and no cover or animation is added.
				if (isWorkingPhase)
				{
					// Если пока мы готовили ресурсы, окно не закрыли, то выполняем анимацию показа
					if (window is IUIStoreWindow)
					{
						var iU = window as IUIStoreWindow;
						var products = iU.products;
						// A store window with a null or empty product list is logged and is not
						// reported to analytics. The window still opens.
						if (products != null && products.Count > 0)
							SAnalytics.economy.StoreOpen(products);
						else
							ULog.Error("Window " + window + " mark as store, but does not contain products");
					}

					var mode = coverMode;
					// With more than one window open, any mode other than Hide or Show is forced
					// to Cover, so a stacked window always darkens what lies beneath it. Hide and
					// Show pass through unchanged. The check reads the virtual coverMode property
					// each time it is used.
					if (mc.openedWindows?.Count > 1 && coverMode != CoverMode.Hide && coverMode != CoverMode.Show)
						mode = CoverMode.Cover;

					mc.AddCoverState(window, mode);

					var anim = CreateOpenAnimation();
					if (anim != null)
						ExecuteChildTask(anim, OnOpenAnimationCompleted);
					else
						OnShownWindow();
				}
				else
				{
					// Если операция отменена, то просто закрываем окно
					mc.CloseWindow(window);
				}
			}
			else
			{
				WindowTrace("Widow <" + window.window + "> already opened");

				FailWith(WindowErrorCode.domain, WindowErrorCode.WINDOW_IS_OPENED,
						 "Window has been opened already!",
						 Lang.windowErrorWindowIsOpenedMsg);
			}
		}
		private void OnOpenAnimationCompleted(ITaskResult<ITask<object>, object> r)
		{
			if (!isWorkingPhase) return;

			if (r.error == null)
				OnShownWindow();
			else
				FailWith(WindowErrorCode.domain, WindowErrorCode.ANIMATION_FAILED,
						"Open animation failed!", Lang.windowErrorWindowIsOpenedMsg,
						r.error);
		}
		private void SoundEffectCompleted(object sender, EventArgs args)
		{
			SoundEffectDidPlayed();
		}
		private void OnShownWindow()
		{
			var window = _window;

			// Вызываем OnShown
			window.OnShown();

			// Подписываемся на закрытие
			window.AddCloseButtonCallback(OnCloseButtonClicked);
			// Close callbacks are registered only after the open animation finishes. Until then,
			// the close button cannot start DoClose while the window is still opening.
			window.AddClosedCallback(OnWindowClosed);
		}
		#endregion

		#region Close window
		/// <summary>
		/// Вызывается при закрытии окна.
		/// </summary>
		private void OnWindowClosed(IResult<TCloseData> closeData)
		{
			Trace(@"Window <" + _window.window + @"> closed.");

			// Так как окно закрывается только вручную и только после закрытия окна можно
			// начать работу дальше, то отменяем подписки на закрытие
			_window.RemoveClosedCallback(OnWindowClosed);

			// An interrupt closes the window itself through DoInterrupt, and that close also
			// reaches this callback. While interrupting, the task must not also succeed, so the
			// result is dropped.
			if (!isInterrupting) // Иначе нас уже убили асинхронно
			{
				// Закрываем задачу
				Succeed(closeData != null ? closeData.data : default(TCloseData));
			}
		}
		/// <summary>
		/// Выполняет закрытие окна.
		/// </summary>
		private void DoClose()
		{
			// The close-button callback is removed first, so repeated clicks during the close
			// animation cannot start a second close.
			WindowWillClose(_window);
			// Отменяем подписку на закрытие
			_window.RemoveCloseButtonCallback(OnCloseButtonClicked);

			// Запускаем анимацию закрытия
			_windowController.RemoveCoverState(_window);

			var anim = CreateCloseAnimation();
			if (anim != null)
				ExecuteChildTask(anim, OnCloseAnimationCompleted);
			else
				CompleteClose();
		}
		private void OnCloseAnimationCompleted(ITaskResult<ITask<object>, object> r)
		{
			// This callback has no phase check, unlike the open callbacks.
			if (r.error == null)
			{
				CompleteClose();
			}
			else
			{
				FailWith(WindowErrorCode.domain, WindowErrorCode.ANIMATION_FAILED,
						"Close animation failed!", Lang.windowErrorWindowCloseFailedMsg, r.error);
			}
		}
		private void CompleteClose()
		{
			// Закрываем окно
			_windowController.CloseWindow(_window);
			// OnClosed is called after the controller has removed the window. The closed callback,
			// and with it Succeed, is expected to come from this closing path.
			_window.OnClosed();
		}
		#endregion
	}

	/// <summary>Задача на показ окна с анимацией.</summary>
	/// <typeparam name="TWindow">Тип окна.</typeparam>
	public abstract class ShowWindowTask<TWindow> : ShowWindowTask<TWindow, object> where TWindow : class, IUIWindow<object>
	{
		/// <summary>Создает задачу на показ окна с анимацией.</summary>
		protected ShowWindowTask(
			[NotNull] IWindowController windowController,
			[NotNull] IAudioController audioController,
			[NotNull] IUIAnimationFactory uiAnimationFactory
			)
			: base(windowController, audioController, uiAnimationFactory)
		{
		}
	}
}
