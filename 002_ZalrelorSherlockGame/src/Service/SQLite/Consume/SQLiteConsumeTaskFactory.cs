using System;
using System.ComponentModel;

using JetBrains.Annotations;

using Zalrelor.Sherlock.Game.Controller;
using Zalrelor.Sherlock.Game.Controller.Options;
using Zalrelor.Sherlock.Game.Controller.SQLite;
using Zalrelor.Sherlock.Game.Controller.Time;
using Zalrelor.Sherlock.Game.Model.Player;
using Zalrelor.Sherlock.Game.Model.Prize;
using Zalrelor.Sherlock.Game.Service.SQLite.Table;

using Zalrelor.UnityCoreLib.Task;

namespace Zalrelor.Sherlock.Game.Service.SQLite.Consume
{
	/// <summary>Фабрика для создания задач локального получения призов.</summary>
	public class SQLiteConsumeTaskFactory : Factory, ISQLiteConsumeTaskFactory
	{
		/// <summary>Контроллер для работы с базой sqlite.</summary>
		private ISQLiteController _controller;

		/// <summary>Контроллер времени.</summary>
		private ITimeController _timeController;

		/// <summary>Контроллер настроек.</summary>
		private IOptionsController _optionsController;

		/// <summary>Фабрика задач по работе с таблицами</summary>
		private ISQLiteTableTaskFactory _tableTaskFactory;

		/// <summary>Инициализирует новый экземпляр класса <see cref="SQLiteConsumeTaskFactory"/>.</summary>
		/// <param name="controller">Контроллер для работы с базой sqlite.</param>
		/// <param name="optionsController">Контроллер настроек.</param>
		/// <param name="timeController">Контроллер времени.</param>
		/// <param name="tableTaskFactory">Фабрика задач по работе с таблицами.</param>
		public SQLiteConsumeTaskFactory(
			[NotNull] ISQLiteController controller,
			[NotNull] IOptionsController optionsController,
			[NotNull] ITimeController timeController,
			[NotNull] ISQLiteTableTaskFactory tableTaskFactory)
		{
			if (controller == null)
			{
				throw new ArgumentNullException("controller");
			}
			if (optionsController == null)
			{
				throw new ArgumentNullException("optionsController");
			}
			if (timeController == null)
			{
				throw new ArgumentNullException("timeController");
			}
			if (tableTaskFactory == null)
			{
				throw new ArgumentNullException("tableTaskFactory");
			}

			_controller = controller;
			_timeController = timeController;
			_tableTaskFactory = tableTaskFactory;
			_optionsController = optionsController;
		}

		/// <summary>Создает задачу для восстановления жизней.</summary>
		/// <param name="playerData">Данные игрока, которому необходимо восстановить жизни.</param>
		/// <returns>Задача для восстановления жизней.</returns>
		public ITask<object> CreateRestoreLives(PlayerData playerData)
		{
			if (playerData == null)
			{
				throw new ArgumentNullException("playerData");
			}

			// Only this task gets the options controller and the time manager; the coins, stars,
			// booster and unlimited-lives tasks are built from the controller and table task
			// factory alone.
			return new SQLiteConsumeRestoreLivesTask(_controller, _optionsController, _timeController.timeManager, _tableTaskFactory, playerData);
		}

		/// <summary>Создает задачу для получения бустера.</summary>
		/// <param name="type">Тип бустера.</param>
		/// <param name="count">Количество бустеров.</param>
		/// <returns>Задачу для получения бустера.</returns>
		public ITask<Model.Player.Inventory.InventoryItemData> CreateBooster(Model.Booster.BoosterType type, int count)
		{
			// The type is not checked here, so a caller going straight to this method can pass a
			// zero or undefined booster type; only CreateConsume screens it.
			return new SQLiteConsumeBoosterTask(_controller, _tableTaskFactory, type, count);
		}

		/// <summary>Создает задачу для получения монет.</summary>
		/// <param name="playerData">Данные игрока, которому необходимо начислить монеты.</param>
		/// <param name="numCoins">Количество монет.</param>
		/// <returns>Задача для получения монет.</returns>
		public ITask<object> CreateCoins(PlayerData playerData, int numCoins)
		{
			// Unlike CreateRestoreLives, playerData is not checked for null here; the
			// CreateConsume extension does that check.
			return new SQLiteConsumeCoinsTask(_controller, _tableTaskFactory, playerData, numCoins);
		}

		/// <summary>Создает задачу для получения звезд.</summary>
		/// <param name="playerData">Данные игрока, которому необходимо начислить звезды.</param>
		/// <param name="numStars">Количество звезд.</param>
		/// <returns>Задача для получения звезд.</returns>
		public ITask<object> CreateStars(PlayerData playerData, int numStars)
		{
			return new SQLiteConsumeStarsTask(_controller, _tableTaskFactory, playerData, numStars);
		}

		/// <summary>Создает задачу для активации бессмертия.</summary>
		/// <param name="playerData">Данные игрока, для которого необходимо активировать бессмертие.</param>
		/// <param name="infTime">Время окончания действия бессмертия.</param>
		/// <returns>Задача для активации бессмертия.</returns>
		public ITask<object> CreateUnlimLives(PlayerData playerData, DateTime infTime)
		{
			// infTime is the moment unlimited lives end, not a duration: a prize of one hour must
			// be passed as the current time plus one hour.
			return new SQLiteConsumeInfinityLivesTask(_controller, _tableTaskFactory, playerData, infTime);
		}

		/// <summary>Выполняет действия, необходимые для уничтожения объекта.</summary>
		protected override void DoManagedDispose()
		{
			// Clearing the references makes any later Create call pass null dependencies into the
			// new task.
			_controller = null;
			_timeController = null;
			_tableTaskFactory = null;
			_optionsController = null;
		}
	}

	/// <summary>Расширение <see cref="SQLiteConsumeTaskFactory"/>.</summary>
	public static class SQLiteConsumeTaskFactoryExtension
	{
		/// <summary>Создает задачу для получения приза.</summary>
		/// <param name="factory">Фабрика.</param>
		/// <param name="playerData">Данные игрока.</param>
		/// <param name="prizeData">Данные призов.</param>
		/// <returns>Задача.</returns>
		/// <exception cref="ArgumentException">Не поддерживаемый тип приза.</exception>
		public static ITask<object> CreateConsume(
			[NotNull] this ISQLiteConsumeTaskFactory factory,
			[NotNull] PlayerData playerData,
			[NotNull] PrizeData prizeData)
		{
			if (factory == null)
			{
				throw new ArgumentNullException("factory");
			}
			if (playerData == null)
			{
				throw new ArgumentNullException("playerData");
			}
			if (prizeData == null)
			{
				throw new ArgumentNullException("prizeData");
			}

			// Only coins, stars and boosters are handled; every other prize type, including the
			// one for unlimited lives, falls through to the ArgumentException below.
			switch (prizeData.type)
			{
				case PrizeType.Coins:
					return factory.CreateCoins(playerData, prizeData.count);
				case PrizeType.Stars:
					return factory.CreateStars(playerData, prizeData.count);
				case PrizeType.Booster:
					int itemId = prizeData.itemId;
					// Zero is refused even though it is a defined value, so it acts as "no
					// booster"; an itemId of 0 or one outside the enum throws.
					if (!Enum.IsDefined(typeof(Model.Booster.BoosterType), itemId) || itemId == 0)
					{
						// InvalidEnumArgumentException derives from ArgumentException, so
						// AddConsume wraps this error the same way as an unsupported prize type.
						throw new InvalidEnumArgumentException("BoosterType", itemId, typeof(Model.Booster.BoosterType));
					}
					var boosterType = (Model.Booster.BoosterType)itemId;

					return factory.CreateBooster(boosterType, prizeData.count);
			}

			throw new ArgumentException("Consume for type <" + prizeData.type + "> is undefined", "prizeData");
		}

		/// <summary>Добавляет задачу получения призов в общую.</summary>
		/// <param name="factory">Фабрика.</param>
		/// <param name="compositeTask">Общая задача.</param>
		/// <param name="playerData">Данные игрока.</param>
		/// <param name="prizeDataList">Данные призов.</param>
		/// <exception cref="ArgumentException">Не поддерживаемый тип приза.</exception>
		public static ICompositeTask<object> AddConsume(
			[NotNull] this ISQLiteConsumeTaskFactory factory,
			[NotNull] ICompositeTask<object> compositeTask,
			[NotNull] PlayerData playerData,
			params PrizeData[] prizeDataList)
		{
			if (factory == null)
			{
				throw new ArgumentNullException("factory");
			}
			if (compositeTask == null)
			{
				throw new ArgumentNullException("compositeTask");
			}
			if (playerData == null)
			{
				throw new ArgumentNullException("playerData");
			}

			// A null prizeDataList throws NullReferenceException here; an empty array adds nothing
			// and returns the composite task unchanged.
			for (int i = 0, l = prizeDataList.Length; i < l; i++)
			{
				ITask<object> task;
				try
				{
					task = factory.CreateConsume(playerData, prizeDataList[i]);
				}
				catch (ArgumentException ex)
				{
					// Tasks for earlier prizes stay in the composite task when a later prize
					// fails, so the composite is left partly filled.
					throw new ArgumentException("Invalid prize data", "prizeDataList", ex);
				}

				compositeTask.Add(task);
			}

			return compositeTask;
		}
	}
}
