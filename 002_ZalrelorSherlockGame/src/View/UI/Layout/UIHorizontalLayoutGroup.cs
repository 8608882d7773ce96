using System;
using UnityEngine.UI;

namespace Zalrelor.Sherlock.Game.View.UI.Layout
{
    /// <summary>
    /// Компонент горизонтального расположения элементов UI по группам.
    /// </summary>
    public class UIHorizontalLayoutGroup : HorizontalLayoutGroup, IUILayoutGroup
    {
        #region - IUILayoutGroup -

        /// <summary>
        /// Explicit implementation maps the interface onto the spacing of Unity's
        /// HorizontalLayoutGroup, which rebuilds the layout when it changes.
        /// </summary>
        float IUILayoutGroup.spacing
        {
            get => spacing;
            set => spacing = value;
        }

        #endregion
    }

    /// <summary>
    /// Поле UIHorizontalLayoutGroup.
    /// </summary>
    [Serializable]
    public class UIHorizontalLayoutGroupField : Zalrelor.Sherlock.Game.Component.SerializableField<UIHorizontalLayoutGroup, IUILayoutGroup>
    {
    }
}
