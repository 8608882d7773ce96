/*
 * Exposes the width and height of the main canvas's RectTransform rect. The explicit cast of
 * transform to RectTransform throws if the object only has a plain Transform.
 */
using Entitas;
using Zalrelor.Sherlock.Game.View.UI;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View
{
    /// <summary>
    /// Вьюха для основного канваса
    /// </summary>
    public class CanvasView : UIComponentView, ICanvasView
    {
        private RectTransform _rectTransform => (RectTransform) transform;

        public float width => _rectTransform.rect.width;

        public float height => _rectTransform.rect.height;

        public override string ToString()
        {
            return "CanvasView{name=" + name + "}";
        }
    }
}
