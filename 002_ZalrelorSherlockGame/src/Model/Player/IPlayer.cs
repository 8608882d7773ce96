using System;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Model.Data;
using Zalrelor.Sherlock.Game.Model.Player.Inventory;
using Zalrelor.Sherlock.Game.Model.Player.Lives;
using Zalrelor.Sherlock.Game.Model.Player.Settings;
using Zalrelor.Sherlock.Game.Model.Player.Tutorial;
using Zalrelor.Sherlock.Game.Model.User;
using Zalrelor.UnityCoreLib.Core;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Model.Player
{
    /// <summary>
    /// Игрок.
    /// </summary>
    /// <remarks>
    /// При добавлении полей, не забыть добавить их в PlayerData.
    /// </remarks>
    public interface IPlayer : IUser, IBindableModel
    {
        /// <summary>
        /// Жизни.
        /// </summary>
        IPlayerLives lives { get; }

        /// <summary>
        /// Политики.
        /// </summary>
        IPlayerSettings settings { get; }

        /// <summary>
        /// The player's inventory of boosters.
        /// </summary>
        IPlayerInventory inventory { get; }

        /// <summary>
        /// Виртуальные монеты.
        /// </summary>
        int cash { get; }

        /// <summary>
        /// Уровень.
        /// </summary>
        int level { get; set; }

        /// <summary>
        /// Псевдоним игрока.
        /// </summary>
        [CanBeNull]
        string mouseName { get; set; }

        /// <summary>
        /// Количество звезд.
        /// </summary>
        int stars { get; }

        /// <summary>
        /// Интро пройдено?
        /// </summary>
        bool introShowed { get; set; }

        /// <summary>
        /// Признак, что юзер оценил(0) или отказался оценивать приложение(-1).
        /// </summary>
        int appRate { get; set; }
        
        /// <summary>
        /// Дата создания.
        /// </summary>
        DateTime created { get; }

        /// <summary>
        /// Последнее прохождение.
        /// </summary>
        DateTime lastVisit { get; }

        /// <summary>
        /// Завершенные туториалы.
        /// </summary>
        [NotNull]
        ITutorialComplete[] completedTutorials { get; }

        /// <summary>
        /// Первый вход?
        /// </summary>
        bool isFirstEnter { get; }

        /// <summary>
        /// Обновить.
        /// </summary>
        /// <param name="data"></param>
        /// <param name="tutorialComplete"></param>
        void Update([NotNull] PlayerData data, [CanBeNull] IList<TutorialCompleteData> tutorialComplete);

        /// <summary>
        /// Set absolute totals for stars and cash, not increments.
        /// </summary>
        void SetStars(int value);
        void SetCash(int value);
        
        /// <summary>
        /// Отметить завершение туториала.
        /// </summary>
        /// <param name="data"></param>
        void CompleteTutorial([NotNull] ITutorialComplete data);
    }
}
