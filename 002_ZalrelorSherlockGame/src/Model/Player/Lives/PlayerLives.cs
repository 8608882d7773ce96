/*
 * Tracks the player's lives together with two countdowns: one restores lives one interval at a
 * time, the other grants unlimited lives. Persisted state comes in through Update, which sets the
 * count first, then the restore deadline, then the unlimited deadline. Timer completion callbacks
 * drive the cycle. A finished restore timer credits every interval elapsed since its deadline,
 * raises LivesRestored and arms the next timer for the remainder, while reaching the maximum count
 * stops restoring. Starting an unlimited period fills lives to the maximum at once.
 */
using System;
using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.Component.Manager.Time;
using Zalrelor.Sherlock.Game.Controller.Time;
using Zalrelor.Sherlock.Game.Model.Options;
using Zalrelor.Sherlock.Game.Model.Timer;
using Zalrelor.Sherlock.Support.Extension;

namespace Zalrelor.Sherlock.Game.Model.Player.Lives
{
    /// <inheritdoc cref="IPlayerLives" />
    public class PlayerLives : Model, IPlayerLives
    {
        private int _count;

        private IOptions _options;

        private ITimer _restoreTimer;

        private ITimer _unlimitedTimer;

        private ITimeManager _timeManager;

        private ITimerFactory _timerFactory;

        /// <summary>
        /// Deadline of the current restore timer, kept after the timer is gone so the completion
        /// handler can measure how far past it the clock is.
        /// </summary>
        private DateTime _timeRestoreLive;

        /// <inheritdoc />
        public int count
        {
            get => _count;
            set
            {
                if (_count != value)
                {
                    _count = value;

                    // Если жизнь стала максимальна, останавливаем таймер
                    if (_options.livesMax <= _count)
                    {
                        ((IDisposable) restoreTimer)?.Dispose();
                        restoreTimer = null;
                    }

                    RaisePropertyChanged(nameof(count));
                }
            }
        }

        /// <inheritdoc />
        public bool isRestoring => restoreTimer != null;

        /// <inheritdoc />
        public bool isUnlimited => unlimitedTimer != null;

        /// <inheritdoc />
        public ITimer restoreTimer
        {
            get => _restoreTimer;
            private set
            {
                _restoreTimer = value;
                RaisePropertyChanged(nameof(isRestoring));
            }
        }

        /// <inheritdoc />
        public ITimer unlimitedTimer
        {
            get => _unlimitedTimer;
            private set
            {
                if (_unlimitedTimer != value)
                {
                    _unlimitedTimer = value;

                    // Если безлимит и жизни не полные, сразу даем полные
                    if (_unlimitedTimer != null && count < _options.livesMax)
                    {
                        // Goes through the count setter, which also stops any restore timer
                        // because lives are now full.
                        count = _options.livesMax;
                    }

                    RaisePropertyChanged(nameof(isUnlimited));
                }
            }
        }

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="timeManager">Управляющий времени.</param>
        /// <param name="timerFactory">Фабрика таймеров.</param>
        /// <param name="options">Настройки игры.</param>
        public PlayerLives([NotNull] ITimeManager timeManager, [NotNull] ITimerFactory timerFactory,
            [NotNull] IOptions options)
        {
            if (timeManager == null) throw new ArgumentNullException(nameof(timeManager));
            if (timerFactory == null) throw new ArgumentNullException(nameof(timerFactory));
            if (options == null) throw new ArgumentNullException(nameof(options));

            _timeManager = timeManager;
            _timerFactory = timerFactory;
            _options = options;
        }

        /// <summary>
        /// Receives the number of lives gained and the count before the gain.
        /// </summary>
        public event RestoreLivesCallback LivesRestored;

        public void SetRestoreTime(DateTime dateTime)
        {
            // Останавливаем и отцепляем коллбэки
            ((IDisposable) restoreTimer)?.Dispose();
            restoreTimer = null;

            // A new deadline is taken only while lives are below the maximum and the date is not
            // the default. Otherwise the call just leaves restoring stopped. The deadline is
            // recorded before the factory call, and a null timer from the factory leaves
            // isRestoring false.
            if (_count < _options.livesMax && !dateTime.IsDefault())
            {
                _timeRestoreLive = dateTime;
                var timer = _timerFactory.CreateCountDownTimerIfNotExpired(dateTime, "RestoreLife");

                // Если нужно, запускаем востановление
                if (timer != null)
                {
                    timer.AddOnCompleteCallback(OnRestoreTimerComplete);
                }

                // Сохраняем и сетапим таймер
                restoreTimer = timer;
            }
        }

        /// <inheritdoc />
        public void SetUnlimitedTime(DateTime dateTime)
        {
            // Останавливаем и отцепляем коллбэки
            ((IDisposable) this.unlimitedTimer)?.Dispose();

            // A null result leaves unlimitedTimer null, so isUnlimited turns false; the previous
            // timer was disposed above either way.
            var unlimitedTimer = _timerFactory.CreateCountDownTimerIfNotExpired(dateTime, "UnlimitedLives");
            if (unlimitedTimer != null)
            {
                unlimitedTimer.AddOnCompleteCallback(OnUnlimitedComplete);
            }

            this.unlimitedTimer = unlimitedTimer;
        }

        public void Update(LivesData data)
        {

            // Count is set first so the below-maximum check in SetRestoreTime sees the stored
            // value. Unlimited time comes last so an active period can raise lives to the maximum,
            // which in turn stops the restore timer just created.
            count = data.lives;
            SetRestoreTime(data.livesRestore);
            SetUnlimitedTime(data.infLives);
        }

        /// <inheritdoc />
        public void StartRestore() => StartRestoreLive();

        public override string ToString()
        {
            var stringTimerInfo = $"count={count}";
            if (restoreTimer != null && isRestoring)
            {
                stringTimerInfo += $", restoreTimer={restoreTimer.valueSeconds}s";
            }

            if (unlimitedTimer != null && isUnlimited)
            {
                stringTimerInfo += $", unlimitedTimer={unlimitedTimer.valueSeconds}s";
            }

            return $"{nameof(PlayerLives)}{{{stringTimerInfo}}}";
        }

        protected override void DoManagedDispose()
        {
            ((IDisposable) _restoreTimer)?.Dispose();
            ((IDisposable) _unlimitedTimer)?.Dispose();

            _restoreTimer = null;
            _unlimitedTimer = null;

            _options = null;
            _timerFactory = null;
            _timeManager = null;
            _timeRestoreLive = default(DateTime);
        }

        private void OnUnlimitedComplete(ITimer obj)
        {
            unlimitedTimer = null;
        }

        private void OnRestoreTimerComplete(ITimer timer)
        {
            restoreTimer = null;
            var maxCount = _options.livesMax;

            // Если меньше максимума, запускаем
            if (count < maxCount)
            {
                var lifeTime = _options.lifeTimeRestoreSeconds;
                // A zero interval would make the division below fail, so it is rejected
                // explicitly.
                if (lifeTime == 0)
                {
                    throw new InvalidOperationException("OnRestoreTimerComplete: Restore time is set to 0.");
                }

                // Определяем сколько прошло времени с момента, когда должна была восстановиться жизнь
                var totalSeconds = (int) (_timeManager.currentTime - _timeRestoreLive).TotalSeconds;
                // Worked example with a 300-second interval: 650 seconds past the deadline gives
                // 650 / 300 = 2 whole extra intervals and 50 leftover seconds, and adding the life
                // due at the deadline itself makes 3. With 1 life and a maximum of 5, the count
                // becomes 4, LivesRestored reports 3 gained from 1, and the next timer runs for
                // 300 - 50 = 250 seconds.
                if (totalSeconds >= 0)
                {
                    var restoredLivesCount = totalSeconds / lifeTime;
                    var secondsPassed = totalSeconds - restoredLivesCount * lifeTime;
                    restoredLivesCount+=1;
                    // Capped at the maximum, so the event reports only the lives actually added.
                    var countNew = Math.Min(count + restoredLivesCount, maxCount);
                    var countOld = count;
                    count = countNew;
                    LivesRestored?.Invoke(this, countNew - countOld, countOld);

                    // Запускаем следующий таймер
                    StartRestoreLive(secondsPassed);
                }
                else
                {
                    // Что-то пошло не так
                    // Перезапускаем таймер
                    SetRestoreTime(_timeRestoreLive);
                }
            }
        }

        /// <summary>
        /// Arms a timer that ends lifeTimeRestoreSeconds minus secondsPassed from now, crediting
        /// time already spent toward the next life; it does nothing once lives are full.
        /// StartRestore calls it with no offset, which gives a full interval.
        /// </summary>
        private void StartRestoreLive(int secondsPassed = 0)
        {
            if (count < _options.livesMax)
            {
                SetRestoreTime(_timeManager.currentTime
                    .AddSeconds(_options.lifeTimeRestoreSeconds - secondsPassed));
            }
        }
    }
}
