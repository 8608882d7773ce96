using Entitas;

using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI
{
    /// <summary>
    /// Представляет ui компонент на сцене.
    /// </summary>
    public abstract class UIComponent : DisposableEntityBehaviour, IDisposableUIComponent
    {
        #region Свойства

        /// <summary>
        /// Позиция объекта на сцене.
        /// </summary>
        public virtual Vector3 position 
        {
            // This is the world-space position, not the local one.
            get => this.transform.position;
            set => this.transform.position = value;
        }

        /// <summary>
        /// Масштаб по x.
        /// </summary>
        public float scaleX
        {
            get => this.transform.localScale.x;
            set
            {
                var tr = this.transform;
                // Vector3 is a struct, so the scale is copied, changed and assigned back; only x
                // changes, y and z are kept.
                var sc = tr.localScale;
                sc.x   = value;
                tr.localScale = sc;
            }
        }

        /// <summary>
        /// Масштаб по y.
        /// </summary>
        public float scaleY
        {
            get => this.transform.localScale.y;
            set
            {
                var tr = this.transform;
                var sc = tr.localScale;
                sc.y   = value;
                tr.localScale = sc;
            }
        }

        /// <summary>
        /// Активность объекта.
        /// </summary>
        public bool isSelfActive => this.gameObject.activeSelf;

        /// <summary>
        /// Активность объекта в иерархии.
        /// </summary>
        public bool isActiveInHierarchy => this.gameObject.activeInHierarchy;

        /// <summary>
        /// Имя объекта.
        /// </summary>
        string IBehaviour.name
        {
            // This explicit implementation maps IBehaviour.name onto the Unity object name.
            get => base.name;
            set => base.name = value;
        }
        
        #endregion

        #region Методы
        /// <summary>
        /// Установить активность объекта.
        /// </summary>
        public void SetActive(bool value) => this.gameObject.SetActive(value);

        # endregion

        /// <summary>
        /// Subclasses return the same fixed text "UIComponent{}" unless they override it.
        /// </summary>
        public override string ToString() => nameof(UIComponent) + "{}";
    }
}
