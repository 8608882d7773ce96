/*
 * Builds the local-database tasks for purchases, checkout of purchased products, product lookups
 * and loading the player, handing each new task only the dependencies it uses. The five
 * collaborators come in through the constructor, are checked for null there and are shared by
 * every task created. Nothing is run here; the caller starts the returned tasks. DoManagedDispose
 * drops all five references, so the Create methods are only usable before disposal.
 */
using System;
using System.Collections.Generic;

using JetBrains.Annotations;

using Zalrelor.Sherlock.Game.Controller;
using Zalrelor.Sherlock.Game.Controller.Options;
using Zalrelor.Sherlock.Game.Controller.SQLite;
using Zalrelor.Sherlock.Game.Controller.Time;
using Zalrelor.Sherlock.Game.Model.Player;
using Zalrelor.Sherlock.Game.Model.Purchase;
using Zalrelor.Sherlock.Game.Service.SQLite.Consume;
using Zalrelor.Sherlock.Game.Service.SQLite.GetInfo;
using Zalrelor.Sherlock.Game.Service.SQLite.Purchase;
using Zalrelor.Sherlock.Game.Service.SQLite.Table;

using Zalrelor.UnityCoreLib.Task;

namespace Zalrelor.Sherlock.Game.Service.SQLite
{
	/// <summary>Фабрика общих задач локальной базы: игрок, продукты и покупки.</summary>
	public class SQLiteCommonTaskFactory : Factory, ISQLiteCommonTaskFactory
	{
		/// <summary>Контроллер для работы с базой sqlite.</summary>
		private ISQLiteController _controller;

		/// <summary>Контроллер настроек.</summary>
		private IOptionsController _optionsController;

		/// <summary>Контроллер времени.</summary>
		private ITimeController _timeController;

		/// <summary>Фабрика задач по работе с таблицами.</summary>
		private ISQLiteTableTaskFactory _tableTaskFactory;

		/// <summary>Фабрика задач списания.</summary>
		private ISQLiteConsumeTaskFactory _consumeTaskFactory;

		/// <summary>
		/// Every dependency is required; the first null one, in parameter order, throws and nothing
		/// is stored.
		/// </summary>
		public SQLiteCommonTaskFactory(
			[NotNull] ISQLiteController controller,
			[NotNull] IOptionsController optionsController,
			[NotNull] ITimeController timeController,
			[NotNull] ISQLiteTableTaskFactory tableTaskFactory,
			[NotNull] ISQLiteConsumeTaskFactory consumeTaskFactory)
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
			if (consumeTaskFactory == null)
			{
				throw new ArgumentNullException("consumeTaskFactory");
			}

			_controller = controller;
			_optionsController = optionsController;
			_timeController = timeController;
			_tableTaskFactory = tableTaskFactory;
			_consumeTaskFactory = consumeTaskFactory;
		}

		public ITask<object> CreatePurchase(PlayerData playerData, ProductData productData)
		{
			// A purchase needs both the table and the consume factories; playerData and
			// productData are passed on as given.
			return new SQLitePurchaseTask(_controller, _tableTaskFactory, _consumeTaskFactory, playerData, productData);
		}

		public ITask<string> CreateCheckoutPurchasedProduct(PlayerData playerData, ProductData productData)
		{
			// The time manager is read from the time controller at each call, so the task gets
			// whatever manager the controller holds when it is created.
			return new SQLiteCheckoutPurchasedTask(_controller, _timeController.timeManager, _consumeTaskFactory,
				playerData, productData);
		}

		/// <summary>Products are looked up in the service's own product data.</summary>
		public ITask<ProductData> CreateGetProductData(string productUid)
		{
			// GetProductsData is evaluated here, when the task is created, not when it runs.
			return new SQLiteGetProductDataTask(_controller, _controller.GetProductsData(), productUid);
		}

		public ITask<IList<ProductData>> CreateGetProductDataList(PurchaseItemType purchaseItemType)
		{
			// Same product source as CreateGetProductData, filtered by purchase type.
			return new SQLiteGetProductDataListByTypeTask(_controller, _controller.GetProductsData(), purchaseItemType);
		}

		public ITask<PlayerData> CreateGetPlayer()
		{
			// Loading the player uses the options, the time manager and the table factory, but not
			// the consume factory.
			return new SQLiteGetPlayerTask(_controller, _optionsController, _timeController.timeManager, _tableTaskFactory);
		}

		protected override void DoManagedDispose()
		{
			_controller = null;
			_optionsController = null;
			_timeController = null;
			_tableTaskFactory = null;
			_consumeTaskFactory = null;
		}
	}
}
