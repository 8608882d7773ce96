using Zalrelor.Sherlock.Game.Model.Data;
using Zalrelor.UnityCoreLib.Core;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Model.Purchase
{
    /// <summary>
    /// Цена на товар в покупках.
    /// </summary>
    public interface IPrice : IBindableModel
    {
        /// <summary>
        /// Стоимость.
        /// </summary>
        uint value { get; }
        
        /// <summary>
        /// Валюта.
        /// </summary>
        [NotNull]
        ICurrency currency { get; }
        
        /// <summary>
        /// Множитель
        /// </summary>
        double multiplier { get; set; }
        
        /// <summary>
        /// Скачок цены
        /// </summary>
        uint shiftStep { get; set; }
        
        /// <summary>
        /// Форматирование стоимости в строку, зависит от целевой валюты.
        /// </summary>
        string Format();
    }
}
