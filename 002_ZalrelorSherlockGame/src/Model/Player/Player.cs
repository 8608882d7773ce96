using System;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.Sherlock.Game.Model.Player.Inventory;
using Zalrelor.Sherlock.Game.Model.Player.Lives;
using Zalrelor.Sherlock.Game.Model.Player.Settings;
using Zalrelor.Sherlock.Game.Model.Player.Tutorial;
using Zalrelor.Sherlock.Game.Model.User;
using Zalrelor.Sherlock.Support.Extension;
using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.Model.LocalSave;
using Zalrelor.UnityCoreLib.Core.Result;

namespace Zalrelor.Sherlock.Game.Model.Player
{
    /// <summary>
    /// Игрок.
    /// </summary>
    public class Player : User.User, IPlayer
	{
        [DisposeMode(DisposeModeType.Required)]
        /// <summary>
        /// Жизни игрока.
        /// </summary>
        private IPlayerLives _lives;

        [DisposeMode(DisposeModeType.Required)]
        /// <summary>
        /// Настройки игрока.
        /// </summary>
        private IPlayerSettings _settings;

        [DisposeMode(DisposeModeType.Required)]
        /// <summary>
        /// Инвентарь игрока.
        /// </summary>
        private IPlayerInventory _inventory;

        [DisposeMode(DisposeModeType.Required)]
        /// <summary>
        /// Время регистрации.
        /// </summary>
        private DateTime _created;

        [DisposeMode(DisposeModeType.Required)]
        /// <summary>
        /// Время последнего входа.
        /// </summary>
        private DateTime _lastVisit;

        /// <summary>
        /// Монеты.
        /// </summary>
        private int _cash;

        /// <summary>
        /// Уровень.
        /// </summary>
        private int _level;

        /// <summary>
        /// Имя мыши.
        /// </summary>
        private string _mouseName;

        /// <summary>
        /// Звезды.
        /// </summary>
        private int _stars;

        /// <summary>
        /// Признак того, что интро-экран был показан.
        /// </summary>
        private bool _introShowed;

        /// <summary>
        /// Выставленная оценка приложению
        /// </summary>
        private int _appRate;

        /// <summary>
        /// Список выполненных туториалов. 
        /// </summary>
        [DisposeMode(DisposeModeType.Empty)]
        private ITutorialComplete[] _completedTutorials = new ITutorialComplete[0];

		/// <summary>
		/// All three parts are required. Settings and inventory get this player as their parent,
		/// while lives do not.
		/// </summary>
		public Player([NotNull] IPlayerLives lives,
                      [NotNull] IPlayerSettings settings,
                      [NotNull] IPlayerInventory inventory)
		{
			if (lives == null)
			{
				throw new ArgumentNullException(nameof(lives));
			}

			if (settings == null)
			{
				throw new ArgumentNullException(nameof(settings));
			}

            if (inventory == null)
            {
                throw new ArgumentNullException(nameof(inventory));
            }

            _lives = lives;

            _settings = settings;
            // Settings and inventory are linked back to this player and disposed together with it.
            _settings.parent = this;

            _inventory = inventory;
            _inventory.parent = this;
        }

        #region Свойства IPlayer
        /// <summary>
		/// Текущее состояние жизней.
		/// </summary>
		public IPlayerLives lives => _lives;

        /// <summary>
        /// Настройки пользователя.
        /// </summary>
        public IPlayerSettings settings => _settings;

        /// <summary>
        /// Инвентарь пользователя.
        /// </summary>
        public IPlayerInventory inventory => _inventory;

        /// <summary>
        /// Возвращает время регистрации.
        /// </summary>
        public DateTime created => _created;

        /// <summary>
        /// Возвращает время последнего входа.
        /// </summary>
        public DateTime lastVisit => _lastVisit;

        /// <summary>
        /// Возвращает или устанавливает уровень.
        /// </summary>
        public int level
        {
            get { return _level; }
            // Goes through SetProperty. Update below writes the field directly and then raises one
            // notification for all properties.
            set { this.SetProperty(ref _level, value); }
        }

        /// <summary>
        /// Возвращает кол-во монет.
        /// </summary>
        public int cash
        {
            get { return _cash; }
            // Outside code changes cash only through SetCash, which rejects negative values.
            private set { this.SetProperty(ref _cash, value); }
        }

        /// <summary>
        /// Имя мыши.
        /// </summary>
        public string mouseName
        {
            get { return _mouseName; }
            set { this.SetProperty(ref _mouseName, value); }
        }

        /// <summary>
        /// Количество звезд.
        /// </summary>
        public int stars
        {
            get { return _stars; }
            // Outside code changes stars only through SetStars, which rejects negative values.
            private set { this.SetProperty(ref _stars, value); }
        }

        /// <summary>
        /// Признак того, что интро-экран был показан.
        /// </summary>
        public bool introShowed
        {
            get { return _introShowed; }
            set { this.SetProperty(ref _introShowed, value); }
        }

        /// <summary>
        /// Выставленная игроком оценка приложению
        /// </summary>
        public int appRate
        {
            get { return _appRate; }
            set { this.SetProperty(ref _appRate, value); }
        }

        /// <summary>
        /// Список завершенных туториалов.
        /// </summary>
        public ITutorialComplete[] completedTutorials => _completedTutorials;
        
        /// <summary>
        /// Признак того, что первый вход в игру.
        /// </summary>
        public bool isFirstEnter => created == lastVisit;
        #endregion

        /// <summary>
		/// Устанавливает количество звезд.
		/// </summary>
		/// <param name="value">Количество зевзд.</param>
		public void SetStars(int value)
		{
			// A negative value throws and leaves stars unchanged. Zero is allowed.
			if (value < 0)
			{
                throw new ArgumentOutOfRangeException(nameof(value), value, "Can't be less than zero.");
			}

			stars = value;
		}

		/// <summary>
		/// Устанавливает количество монет.
		/// </summary>
		/// <param name="value">количество монет.</param>
		public void SetCash(int value)
		{
			// A negative value throws and leaves cash unchanged. Zero is allowed.
			if (value < 0)
			{
				throw new ArgumentOutOfRangeException(nameof(value), value, "Can't be less than zero.");
			}

			cash = value;
		}

		/// <summary>
		/// Сохраняет выполненный туториал
		/// </summary>
		/// <param name="data"></param>
		public void CompleteTutorial(ITutorialComplete data)
		{
			// Tutorials are unique by tutorialId. A repeated id replaces the earlier entry in its
			// place instead of adding another.
			for (int i = 0, len = _completedTutorials.Length; i < len; i++)
			{
				if (_completedTutorials[i].tutorialId == data.tutorialId)
				{
					_completedTutorials[i] = data;
					return;
				}
			}

			// Not found, so a new array with the entry added at the end replaces the old one. An
			// earlier completedTutorials array still holds the old contents.
			_completedTutorials = _completedTutorials.Concat(new[] { data });
		}

		/// <summary>
		/// Обновляет поля класса новыми данными.
		/// </summary>
		/// <param name="data">Данные.</param>
		/// <param name="tutorialComplete">Список выполненных туториалов.</param>
		public void Update([NotNull] PlayerData data, System.Collections.Generic.IList<TutorialCompleteData> tutorialComplete)
		{
			if (data == null)
			{
				throw new ArgumentNullException(nameof(data));
			}

			// Lives are updated through their own model first, using the lives fields from data.
			lives.Update(data.CreateLivesData());
			
			// Fields are written directly, without per-property events and without the
			// non-negative checks. One event for all properties at the end covers them.
			_cash = data.cash;
			_level = data.level;
			_mouseName = data.mouseName;
			_stars = data.stars;
			_introShowed = data.introShowed;
            _appRate = data.appRate;
			_created = data.created;
			_lastVisit = data.lastVisit;
			
			// A null list means no completed tutorials. Otherwise the entries are copied in order
			// into a new array.
			if (tutorialComplete == null)
			{
				_completedTutorials = Array.Empty<ITutorialComplete>();
			}
			else
			{
				var tutorialCount = tutorialComplete.Count;
				_completedTutorials = new ITutorialComplete[tutorialCount];
				
				for (int i = 0; i < tutorialCount; i++)
				{
					_completedTutorials[i] = tutorialComplete[i];
				}
			}
			
			// This goes through the settings property, so settings raise their own change event.
			settings.notifyEnabled = data.notifyEnabled;

			RaiseAllPropertiesChanged();
		}

		public override string ToString()
			=> $"Player{{cash={cash}, lives={_lives?.ToString() ?? "null"}, settings={_settings?.ToString() ?? "null"}" +
			   $", inventory={_inventory?.ToString() ?? "null"}, mouseName={mouseName ?? "null"}, stars={stars}" +
			   $", introShowed={introShowed}, appRate={appRate}" +
			   $", completedTutorials={completedTutorials.GetStringRepresentation(true)}}}";

		protected override void DoManagedDispose()
		{
            // Parts are disposed and then dropped. Scalar fields go back to their defaults, so
            // isFirstEnter becomes true again.
            _lives?.Dispose();
            _lives = null;

			_settings?.Dispose();
			_settings = null;

            _inventory?.Dispose();
            _inventory = null;

			_cash = 0;
            _mouseName = null;
            _stars = 0;
			_introShowed = false;
			_appRate = 0;
			// An empty array rather than null, so the loop in CompleteTutorial and ToString keep
			// working.
			_completedTutorials = Array.Empty<ITutorialComplete>();
			_created = default(DateTime);
			_lastVisit = default(DateTime);
		}
	}
}
