using Zalrelor.Sherlock.Game.View;
using Zalrelor.Sherlock.Support.Attribute;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Component
{
    /// <summary>Свитчер текстур. Позволяет переключаться между спрайтами, имитируя покадровую анимацию.</summary>
    public interface ISpriteSwitcher
    {
        /// <summary>Индекс текущего спрайта.</summary>
        int spriteIndex { get; set; }
    }
}
