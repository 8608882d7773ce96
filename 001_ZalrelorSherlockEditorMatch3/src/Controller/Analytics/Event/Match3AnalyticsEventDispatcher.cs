using System;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Controller.Application.Startup;
using Zalrelor.Sherlock.Game.Controller.Analytics.Event;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Finish;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo;
using Zalrelor.Sherlock.Game.Model.Booster;
using Zalrelor.Sherlock.Game.Model.Player.Item;
using Zalrelor.Sherlock.Game.Model.Purchase;
using Zalrelor.Sherlock.Game.Model.Social;
using Zalrelor.Sherlock.Game.View.UI.Window;

namespace Zalrelor.Sherlock.Editor.Match3.Controller.Analytics.Event
{
    /// <summary>
    /// Диспетчер событий аналитики, который ничего не отправляет
    /// </summary>
    public class Match3AnalyticsEventDispatcher : IAnalyticsEventDispatcher
    {
        /// <summary>
        /// Открытие окна
        /// 
        /// Посылается, когда открывается какое либо окно. В параметрах передаётся ссылка на открытое окно.
        /// </summary>
        /// <param name="window">Окно, которое открыли</param>
        public void WindowOpen(SherlockWindow window)
        {
        }

        /// <summary>
        /// Ответ по попап окну для разрешения нотификации
        /// 
        /// Посылается, когда игрок ответает. Отправляет да или нет
        /// </summary>
        /// <param name="yes">Да или нет</param>
        public void NotificationEnableAnswer(bool yes)
        {
        }

        /// <summary>
        /// Начала обучения
        /// </summary>
        /// <param name="tutorialId">Идентификатор туториала</param>
        public void TutorialStart(string tutorialId)
        {
        }

        /// <summary>
        /// Завершение обучения
        /// </summary>
        public void TutorialComplete(string tutorialId)
        {
        }

        /// <summary>
        /// Прохождение стадии запуска
        /// </summary>
        /// <param name="stage">Стадия запуска</param>
        public void StartStagePass(ApplicationStartStage stage)
        {
        }

        /// <summary>
        /// Началась проигрываться видео
        /// </summary>
        public void VideoPlay(string name)
        {
        }

        /// <summary>
        /// Просмотрено видео
        /// </summary>
        public void VideoViewed(string name)
        {
        }

        /// <summary>
        /// Событие ошибки
        /// </summary>
        /// <param name="fatal">критическая ошибка?</param>
        public void ErrorOccur(bool fatal)
        {
        }

        /// <summary>
        /// Событие предупреждения
        /// </summary>
        public void WarningOccur()
        {
        }

        /// <summary>
        /// Событие Старт уровня
        /// </summary>
        /// <param name="levelNum">Номер уровня</param>
        /// <param name="selectedBoosters">Выбранные бустеры</param>
        public void LevelStart(int levelNum, IList<BoosterType> selectedBoosters)
        {

        }

        /// <summary>
        /// Событие завершения уровня
        /// </summary>
        /// <param name="levelNum">Номер уровня</param>
        /// <param name="moves">Количество оставшихся ходов</param>
        public void LevelComplete(int levelNum, int moves)
        {
        }

        /// <summary>
        /// Событие проигрыша
        /// </summary>
        /// <param name="levelNum">Номер уровня</param>
        /// <param name="reason">Причина завершения уровня</param>
        /// <param name="moves">Количество оставшихся ходов</param>
        public void LevelFail(int levelNum, FinishGameReason reason, int moves)
        {
        }

        /// <summary>
        /// Событие отмены старта уровня
        /// </summary>
        /// <param name="levelNum">Номер уровня</param>
        public void LevelCancel(int levelNum)
        {
        }

        /// <summary>
        /// Highlight Origin (show chapter origin)
        /// </summary>
        /// <param name="season">Сезон</param>
        /// <param name="chapter">Глава</param>
        public void ShowChapterOrigin(ushort season, ushort chapter)
        {
        }

        /// <summary>
        /// Highlight Detective Page
        /// </summary>
        /// <param name="season">Сезон</param>
        /// <param name="chapter">Глава</param>
        public void ShowChapterOriginPage(ushort season, ushort chapter, int pageIndex)
        {
        }

        /// <summary>
        /// Событие Ивент Open
        /// </summary>
        /// <param name="season">Сезон</param>
        /// <param name="chapter">Глава</param>
        public void InvestigationStart(ushort season, ushort chapter)
        {
        }

        /// <summary>
        /// Event Open Complete (You completed Event)
        /// </summary>
        /// <param name="season">Сезон</param>
        /// <param name="chapter">Глава</param>
        public void InvestigationStartComplete(ushort season, ushort chapter)
        {
        }

        /// <summary>
        /// Mission Complete
        /// </summary>
        /// <param name="season">Сезон</param>
        /// <param name="chapter">Глава</param>
        /// <param name="missionNum">Номер миссии</param>
        /// <param name="actionIndex">Номер действия в главе</param>
        public void MissionActionComplete(ushort season, ushort chapter, ushort missionNum, ushort actionIndex)
        {
        }

        /// <summary>
        /// Mission Complete
        /// </summary>
        /// <param name="season">Сезон</param>
        /// <param name="chapter">Глава</param>
        /// <param name="missionNum">Номер миссии</param>
        public void MissionComplete(ushort season, ushort chapter, ushort missionNum)
        {
        }

        /// <summary>
        /// Event Reed Complete (You completed the Event)
        /// </summary>
        /// <param name="season">Сезон</param>
        /// <param name="chapter">Глава</param>
        public void InvestigationComplete(ushort season, ushort chapter)
        {
        }

        /// <summary>
        /// Event Next Time introduced (Show next Chapter / Night timer)
        /// </summary>
        /// <param name="season">Сезон</param>
        /// <param name="chapter">Глава</param>
        public void NextChapter(ushort season, ushort chapter)
        {
        }

        /// <summary>
        /// Получен игровой предмет (player Item Acquired)
        /// 
        /// Полученны все предметы игрока монеты/звёзды/универсальный бустер и т.д.
        /// </summary>
        /// <param name="type">Тип предмета</param>
        /// <param name="context">Откуда получили предмет</param>
        /// <param name="count">Количество</param>
        /// <param name="levelNum">Уровень игрока</param>
        /// <param name="season">Номер сезона</param>
        /// <param name="chapter">Номер главы</param>
        /// <param name="itemId">Идентификатор предмета</param>
        /// <param name="transactionId">Идентификатор транзакции</param>
        public void PlayerItemAcquire(PlayerItemType type, ItemAcquireContext context, int count, int levelNum, ushort season, ushort chapter, string itemId, string transactionId = null)
        {
        }

        /// <summary>
        /// Потрачен игровой предмет (Player Item Spend)
        /// 
        /// Потрачены все предметы игрока монеты/звёзды/универсальный бустер и т.д.
        /// </summary>
        /// <param name="type">Тип предмета</param>
        /// <param name="context">На что потратили</param>
        /// <param name="count">Количество</param>
        /// <param name="levelNum">Уровень игрока</param>
        /// <param name="season">Номер сезона</param>
        /// <param name="chapter">Номер главы</param>
        /// <param name="itemId">Идентификатор предмета</param>
        /// <param name="transactionId">Идентификатор транзакции</param>
        public void PlayerItemSpend(PlayerItemType type, ItemSpendContext context, int count, int levelNum, ushort season, ushort chapter, string itemId, string transactionId = null)
        {
        }

        /// <summary>
        /// Открылся магазин (Store Open)
        /// </summary>
        /// <param name="itemType">Тип покупаемого предмета (звезды, монеты, бустеры и т.д.)</param>
        /// <param name="currencyType">Тип валюты, за которую покупают предметы</param>
        public void StoreOpen(PurchaseItemType itemType, CurrencyType currencyType)
        {
        }

        /// <summary>
        /// Покупка в магазине
        /// </summary>
        /// <param name="uid">Уникальный идентификатор покупки</param>
        /// <param name="type">Тип покупаемого предмета (звезды, монеты, бустеры и т.д.)</param>
        /// <param name="price">Цена</param>
        /// <param name="currencyType">Тип валюты, за которую покупают предметы</param>
        /// <param name="currencyUid">Код валюты в магазине. Например RUB</param>
        /// <param name="count">Количество покупаемых предметов</param>
        /// <param name="itemId">Идентификатор покупаемого предмета</param>
        public void ProductPurchase(string uid, PurchaseItemType type, int price, CurrencyType currencyType, string currencyUid, int count, string itemId = null)
        {
        }

        /// <summary>
        /// Вход в аккаунт через соц. сеть
        /// 
        /// Соц. сеть определяется по вкладке социальной авторизации
        /// </summary>
        /// <param name="network">Социальная сеть</param>
        public void SocialLogin(SocialNetwork network)
        {
        }

        /// <summary>
        /// Событие согласия на получение уведомлений в PN системе
        /// </summary>
        public void PushNotificationEnable()
        {
        }

        /// <summary>
        /// Сообщает об успешной или неудачной загрузке после повторных попыток скачать файл (bundles)
        /// </summary>
        public void BundlesLoaded(string filePath, int attempts)
        {
            // Unlike every other event here, this one throws, so bundle-loading paths must not
            // report through this dispatcher in the editor.
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Использован кристалл
        /// </summary>
        /// <param name="level">Номер уровня</param>
        /// <param name="count">Количество</param>
        /// <param name="capacity">Всего доступно</param>
        public void CrystalsUsed(int level, int count, int capacity)
        {
        }

        /// <summary>
        /// Оценка рейта в попапе
        /// </summary>
        /// <param name="stars">Количество звезд</param>
        public void RateApp(int stars)
        {
        }

        /// <summary>
        /// Рейт в стор
        /// </summary>
        public void RateAppExternal()
        {
        }

        /// <summary>
        /// Holds nothing, so disposing is a no-op and can be repeated.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
