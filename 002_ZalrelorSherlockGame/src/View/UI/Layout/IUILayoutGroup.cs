using DG.Tweening;
using JetBrains.Annotations;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI.Layout
{
    /// <summary>
    /// Групповой компонент
    /// </summary>
    public interface IUILayoutGroup
    {
        /// <summary>
        /// Расстояние между элементами
        /// </summary>
        float spacing { set; get; }
    }
}
