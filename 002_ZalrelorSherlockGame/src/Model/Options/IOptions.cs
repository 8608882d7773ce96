using Zalrelor.UnityCoreLib.Core;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Model.Options
{
    /// <summary>
    /// Глобальные параметры игры.
    /// </summary>
    /// <remarks>
    /// При добавлении свойств также не забыть добавить их
    /// в класс OptionsData.
    /// </remarks>
    public interface IOptions : IModel, IStringRepresentable,
        IGameplayOptions, IContentOptions, IRewardOptions, ICommunityOptions, IAssetOptions, INotifyOptions
    {
        /// <summary>
        /// Стартовое количество монет в игре.
        /// </summary>
        int startCash { get; }

        /// <summary>
        /// Макимальное количество жизней у игрока.
        /// </summary>
        int livesMax { get; }

        /// <summary>
        /// Время восстановления жизни, сек.
        /// </summary>
        int lifeTimeRestoreSeconds { get; }
        
        /// <summary>
        /// Количество звезд требуемое для доступа к следующей главе
        /// </summary>
        ushort nextChapterStars { get; }

        /// <summary>
        /// Обновить.
        /// </summary>
        /// <param name="data"></param>
        void Update([NotNull] OptionsData data);
    }
}
