using System;
using Zalrelor.Sherlock.Game.Model.Data;
using Zalrelor.Sherlock.Game.Model.Timer;
using Zalrelor.UnityCoreLib.Core;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Model.Player.Lives
{
    /// <summary>
    /// Жизни игрока.
    /// </summary>
    public interface IPlayerLives : IBindableModel
    {
        /// <summary>
        /// Cобытие необходимости выполнить восстановление жизней.
        /// </summary>
        event RestoreLivesCallback LivesRestored;
        
        /// <summary>
        /// Количество жизней.
        /// </summary>
        int count { get; set; }
        
        /// <summary>
        /// isUnlimited and isRestoring report whether the matching timer is running.
        /// </summary>
        bool isUnlimited { get; }
        bool isRestoring { get; }
        
        /// <summary>
        /// Null when lives are not restoring.
        /// </summary>
        [CanBeNull]
        ITimer restoreTimer { get; }
        
        /// <summary>
        /// Null when unlimited lives are not active.
        /// </summary>
        [CanBeNull]
        ITimer unlimitedTimer { get; }
        
        /// <summary>
        /// Set the end times used by the restore and unlimited-lives timers.
        /// </summary>
        void SetRestoreTime(DateTime dateTime);
        void SetUnlimitedTime(DateTime dateTime);
        
        /// <summary>
        /// Replaces the lives state with loaded data.
        /// </summary>
        void Update(LivesData data);
        
        /// <summary>
        /// Запустить таймер восстановления.
        /// </summary>
        void StartRestore();
    }
    
    /// <summary>
    /// Делегат обработчика события необходимости выполнить восстановления жизней.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="countRestoredLives">
    /// Количество восстановленных жизней.
    /// </param>
    /// <param name="countLivesBeforeRestore">
    /// Количество жизней до восстановления.
    /// </param>
    public delegate void RestoreLivesCallback(IPlayerLives sender, int countRestoredLives, int countLivesBeforeRestore);
}
