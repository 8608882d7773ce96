/*
 * Declares a model that exposes every listed controller through a read-only getter, so controllers
 * can be read but not replaced through this interface. It is marked Obsolete. The attribute's
 * message names IDependencyInjection, which IApplication exposes as depInj, as the way to get
 * controllers. It also says that new controllers are no longer added to this interface.
 */
using System;

using Zalrelor.Sherlock.Game.Controller.Application;
using Zalrelor.Sherlock.Game.Controller.Animation;
using Zalrelor.Sherlock.Game.Controller.Bank;
using Zalrelor.Sherlock.Game.Controller.Camera;
using Zalrelor.Sherlock.Game.Controller.Character;
using Zalrelor.Sherlock.Game.Controller.Chapter;
using Zalrelor.Sherlock.Game.Controller.Dialog;
using Zalrelor.Sherlock.Game.Controller.Entity;
using Zalrelor.Sherlock.Game.Controller.EmbeddedScript;
using Zalrelor.Sherlock.Game.Controller.Gameplay;
using Zalrelor.Sherlock.Game.Controller.Gameplay.UI;
using Zalrelor.Sherlock.Game.Controller.Input;
using Zalrelor.Sherlock.Game.Controller.Investigation;
using Zalrelor.Sherlock.Game.Controller.Localization;
using Zalrelor.Sherlock.Game.Controller.Location;
using Zalrelor.Sherlock.Game.Controller.LocationLifeSimulation;
using Zalrelor.Sherlock.Game.Controller.Notebook;
using Zalrelor.Sherlock.Game.Controller.Options;
using Zalrelor.Sherlock.Game.Controller.Player;
using Zalrelor.Sherlock.Game.Controller.Player.Inventory;
using Zalrelor.Sherlock.Game.Controller.Player.Lives;
using Zalrelor.Sherlock.Game.Controller.Popup;
using Zalrelor.Sherlock.Game.Controller.Product;
using Zalrelor.Sherlock.Game.Controller.Purchase;
using Zalrelor.Sherlock.Game.Controller.Resource;
using Zalrelor.Sherlock.Game.Controller.SceneSave;
using Zalrelor.Sherlock.Game.Controller.Settings;
using Zalrelor.Sherlock.Game.Controller.SQLite;
using Zalrelor.Sherlock.Game.Controller.Time;
using Zalrelor.Sherlock.Game.Controller.View.Scene;
using Zalrelor.Sherlock.Game.Controller.View.UI;
using Zalrelor.Sherlock.Game.Controller.Window;
using Zalrelor.UnityCoreLib.Core;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Model.Application
{
    /// <summary>
    /// Хелпер для получения контроллеров.
    /// </summary>
    [Obsolete("Все контроллеры теперь получаются через IDependencyInjection. Новые контроллеры в эту модель уже не добавляются.")]
    public interface IControllers : IModel
    {
        IApplicationController application { get; }

        /// <summary>
        /// Возвращает IChapterContoller.
        /// </summary>
        IChapterContoller chapter { get; }

        IInvestigationController investigation { get; }

        IDialogController dialog { get; }

        ICharacterController character { get; }

        /// <summary>
        /// This is the same controller type that IWindowController.Setup takes as its first
        /// argument.
        /// </summary>
        IInputController input { get; }

        /// <summary>
        /// Возвращает ILocationController.
        /// </summary>
        ILocationController location { get; }

        INotebookController notebook { get; }

        /// <summary>
        /// A separate controller from location, with its own LocationLifeSimulation namespace.
        /// </summary>
        ILocationLifeSimulationController locationLifeSimulation { get; }

        IEmbeddedScriptController embeddedScript { get; }

        /// <summary>
        /// The IWindowController declared above. Its Setup call also takes the input and ui
        /// controllers exposed here.
        /// </summary>
        IWindowController window { get; }

        /// <summary>
        /// Контроллер отображения сцены.
        /// </summary>
        ISceneViewController sceneView { get; }

        /// <summary>
        /// Возвращает ISceneSaveController.
        /// </summary>
        ISceneSaveController sceneSave { get; }

        /// <summary>
        /// Возвращает IUIController.
        /// </summary>
        IUIController ui { get; }

        /// <summary>
        /// Возвращает IResourceController.
        /// </summary>
        IResourceController resource { get; }

        ILocalizationController localization { get; }

        IAnimationController animation { get; }

        IEntityController entity { get; }

        /// <summary>
        /// Возвращает ICameraController.
        /// </summary>
        ICameraController camera { get; }
        ITimeController time { get; }
        ILivesController lives { get; }
        IInventoryController inventory { get; }
        IOptionsController options { get; }
        IPlayerController player { get; }
        /// <summary>
        /// This is a controller and differs from IServices.purchase, which is an IPurchaseService
        /// endpoint.
        /// </summary>
        IPurchaseController purchase { get; }
        IProductStorageController productStorage { get; }
        IBankController bank { get; }
        /// <summary>
        /// IGameController from the Gameplay namespace; it differs from IServices.game, which is an
        /// IGameService.
        /// </summary>
        IGameController game { get; }
        ISettingsController settings { get; }
        ISQLiteController sqLite { get; }
        /// <summary>
        /// Differs from ui. This type comes from Controller.Gameplay.UI, while ui is the
        /// IUIController from Controller.View.UI.
        /// </summary>
        IGameUIController gameUI { get; }
    }
}
