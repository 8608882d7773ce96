using System;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Component.Manager.Time;
using Zalrelor.Sherlock.Game.Controller.Chapter;
using Zalrelor.Sherlock.Game.Controller.Location;
using Zalrelor.Sherlock.Game.Controller.View.Scene;
using Zalrelor.Sherlock.Game.Model.Investigation;
using Zalrelor.Sherlock.Game.Model.SceneSave;
using Zalrelor.Sherlock.Game.Model.SceneSave.Restore;
using Zalrelor.Sherlock.Game.Service.EndPoint.Game;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.SceneSave
{
    /// <summary>
    /// Saves the current scene and rebuilds it from saved data or by replaying scripts.
    /// </summary>
    public interface ISceneSaveController : IController, IDisposable
    {
        /// <summary>
        /// All dependencies are required before saving or restoring.
        /// </summary>
        void Setup([NotNull] ISceneViewController sceneViewController, [NotNull] IChapterContoller chapterContoller,
            [NotNull] ILocationController locationController, [NotNull] ISerializationManager serializationManager,
            [NotNull] ITimeManager timeManager, [NotNull] ISceneSaveFactory sceneFactory,
            [NotNull] ISceneSaveTaskFactory taskFactory, [NotNull] IGameService gameService);

        // Сделать из текущей сцены сцену для восстановления и оставить её в памяти.
        // Использовать после успешного завершения локации.
        void StashScene();

        // Сохранить текущую сцену
        void Save();

        // Восстановить сцену
        [NotNull]
        ITask<object> CreateRestoreScene([NotNull, NotEmpty] string locationUid, [NotNull, NotEmpty] string data);

        // Восстанавливает сцену на основе SceneSaveData.
        [NotNull]
        ITask<object> CreateRestoreScene([NotNull] SceneSaveData data);

        // Восстанавливает сцену на основе встроенных скриптов в коде.
        // Тяжелая функция.
        // Запускает проигрывание всех встроенных скриптов, которые должны были вызваться к данному моменту.
        // Встроенные скрипты отвечают за сетап локаций и отображение разных событий.
        [NotNull]
        ITask<object> CreateRestoreSceneByScript([NotNull] IInvestigation investigation);

        /// <summary>
        /// Collects, without running them, the embedded script calls the investigation has reached
        /// so far; restore by script replays them.
        /// </summary>
        [NotNull]
        ITask<InvestigationScriptRestoreCallsData> CreateCollectScriptCallsByInvestigationProceed([NotNull] IInvestigation investigation);
    }
}
