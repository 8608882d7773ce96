// Stands in for the Unity engine (UnityEngine.UI): a plain replacement that lets the project's code run outside Unity.
// Widgets hold the values the code sets and reads; nothing is drawn. A Button invokes its onClick listeners
// when it receives a pointer click (ExecuteEvents), if it is active and interactable.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public interface ILayoutElement
    {
        float minWidth { get; }
        float preferredWidth { get; }
        float flexibleWidth { get; }
        float minHeight { get; }
        float preferredHeight { get; }
        float flexibleHeight { get; }
        int layoutPriority { get; }
        void CalculateLayoutInputHorizontal();
        void CalculateLayoutInputVertical();
    }

    /// <summary>Receives the geometry a graphic builds; nothing builds any here.</summary>
    public class VertexHelper : IDisposable
    {
        public void Clear()
        {
        }

        public void Dispose() => Clear();
    }

    /// <summary>Base of drawable UI elements.</summary>
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        [SerializeField] protected Material m_Material;
        [SerializeField] private Color m_Color = Color.white;

        public virtual Color color
        {
            get => m_Color;
            set => m_Color = value;
        }

        public RectTransform rectTransform => transform as RectTransform;
        public Canvas canvas => GetComponentInParent<Canvas>();

        public virtual Material material
        {
            get => m_Material;
            set => m_Material = value;
        }

        /// <summary>Where a graphic builds its quad; never called, as nothing is drawn.</summary>
        protected virtual void OnPopulateMesh(VertexHelper vh) => vh.Clear();

        public virtual void SetNativeSize()
        {
        }

        public virtual void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha) =>
            CrossFadeColor(targetColor, duration, ignoreTimeScale, useAlpha, true);

        /// <summary>Applies the target colour at once (no fade).</summary>
        public virtual void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha, bool useRGB)
        {
            var c = m_Color;
            if (useRGB)
            {
                c.r = targetColor.r;
                c.g = targetColor.g;
                c.b = targetColor.b;
            }
            if (useAlpha) c.a = targetColor.a;
            // Unity tints the CanvasRenderer and leaves color as it was set, but this stub writes
            // the tint into m_Color. After a Selectable's state transition, color therefore reads
            // the tint (white times colorMultiplier 1 in the normal state), and the earlier value
            // is lost.
            m_Color = c;
        }
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Image : MaskableGraphic
    {
        [SerializeField] private Sprite m_Sprite;
        [SerializeField] private float m_FillAmount = 1f;

        public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }
        public float fillAmount { get => m_FillAmount; set => m_FillAmount = Mathf.Clamp01(value); }
        public float pixelsPerUnit => m_Sprite != null ? m_Sprite.pixelsPerUnit / 100f : 1f;

        /// <summary>Sizes the rect to the sprite's pixel size.</summary>
        public override void SetNativeSize()
        {
            if (m_Sprite == null || rectTransform == null) return;
            rectTransform.sizeDelta = new Vector2(m_Sprite.rect.width / pixelsPerUnit, m_Sprite.rect.height / pixelsPerUnit);
        }
    }

    /// <summary>A text label.</summary>
    public class Text : MaskableGraphic
    {
        [SerializeField] protected string m_Text = string.Empty;
        [SerializeField] private int m_FontSize = 14;

        public virtual string text
        {
            get => m_Text;
            set => m_Text = value ?? string.Empty;
        }

        public int fontSize { get => m_FontSize; set => m_FontSize = value; }
    }

    public class Shadow : UIBehaviour
    {
        [SerializeField] private Color m_EffectColor = new Color(0f, 0f, 0f, 0.5f);

        public Color effectColor { get => m_EffectColor; set => m_EffectColor = value; }
    }

    [Serializable]
    public struct ColorBlock
    {
        public Color normalColor { get; set; }
        public Color highlightedColor { get; set; }
        public Color pressedColor { get; set; }
        public Color disabledColor { get; set; }
        public float colorMultiplier { get; set; }
        public float fadeDuration { get; set; }

        internal static ColorBlock defaultColorBlock => new ColorBlock
        {
            normalColor = Color.white,
            highlightedColor = new Color(0.96f, 0.96f, 0.96f),
            pressedColor = new Color(0.78f, 0.78f, 0.78f),
            disabledColor = new Color(0.78f, 0.78f, 0.78f, 0.5f),
            colorMultiplier = 1f,
            fadeDuration = 0.1f
        };
    }

    /// <summary>
    /// Base of interactive widgets. Its visual state goes through DoStateTransition whenever it changes
    /// (when enabled, disabled, or interactable is set).
    /// </summary>
    public class Selectable : UIBehaviour
    {
        public enum Transition
        {
            ColorTint = 1
        }

        protected enum SelectionState
        {
            Normal = 0,
            Highlighted = 1,
            Pressed = 2,
            Disabled = 4
        }

        [SerializeField] private Transition m_Transition = Transition.ColorTint;
        [SerializeField] private ColorBlock m_Colors = ColorBlock.defaultColorBlock;
        [SerializeField] private bool m_Interactable = true;
        [SerializeField] private Graphic m_TargetGraphic;

        public Transition transition { get => m_Transition; set => m_Transition = value; }
        public ColorBlock colors { get => m_Colors; set => m_Colors = value; }
        public Graphic targetGraphic { get => m_TargetGraphic; set => m_TargetGraphic = value; }

        public bool interactable
        {
            get => m_Interactable;
            set
            {
                if (m_Interactable == value) return;
                m_Interactable = value;
                DoStateTransition(CurrentState, false);
            }
        }

        /// <summary>Interactable, and not switched off by an enclosing CanvasGroup.</summary>
        public virtual bool IsInteractable()
        {
            if (!m_Interactable) return false;
            // Every enclosing CanvasGroup up to the root is checked. Unity stops climbing at a
            // group whose ignoreParentGroups is set, which this stub does not look at.
            for (var t = transform; t != null; t = t.parent)
            {
                foreach (var group in t.GetComponents<CanvasGroup>())
                {
                    if (group.enabled && !group.interactable) return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Only Normal or Disabled is ever chosen. This stub tracks no pointer hover or press, so
        /// unlike Unity the highlighted and pressed colours are never applied.
        /// </summary>
        private SelectionState CurrentState => IsInteractable() ? SelectionState.Normal : SelectionState.Disabled;

        protected override void Awake()
        {
            if (m_TargetGraphic == null) m_TargetGraphic = GetComponent<Graphic>();
        }

        protected override void OnEnable() => DoStateTransition(CurrentState, true);

        /// <summary>
        /// Unity resets the tint to white at once when a Selectable is disabled. This stub applies
        /// the current state's tint instead, and does nothing if the object is already inactive in
        /// the hierarchy.
        /// </summary>
        protected override void OnDisable() => DoStateTransition(CurrentState, true);

        /// <summary>Applies the state's tint to the target graphic.</summary>
        protected virtual void DoStateTransition(SelectionState state, bool instant)
        {
            if (!gameObject.activeInHierarchy || m_Transition != Transition.ColorTint || m_TargetGraphic == null) return;
            Color tint;
            switch (state)
            {
                case SelectionState.Highlighted: tint = m_Colors.highlightedColor; break;
                case SelectionState.Pressed: tint = m_Colors.pressedColor; break;
                case SelectionState.Disabled: tint = m_Colors.disabledColor; break;
                default: tint = m_Colors.normalColor; break;
            }
            m_TargetGraphic.CrossFadeColor(tint * m_Colors.colorMultiplier, instant ? 0f : m_Colors.fadeDuration, true, true);
        }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        [SerializeField] private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick
        {
            get => m_OnClick;
            set => m_OnClick = value;
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left || !IsActive() || !IsInteractable()) return;
            m_OnClick.Invoke();
        }
    }

    /// <summary>An on/off switch.</summary>
    public class Toggle : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        [SerializeField] private bool m_IsOn;
        public ToggleEvent onValueChanged = new ToggleEvent();

        public bool isOn
        {
            get => m_IsOn;
            set
            {
                if (m_IsOn == value) return;
                m_IsOn = value;
                onValueChanged.Invoke(m_IsOn);
            }
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left || !IsActive() || !IsInteractable()) return;
            isOn = !isOn;
        }
    }

    /// <summary>
    /// Holds no toggles and enforces nothing. Unlike Unity, turning one Toggle on here never turns
    /// another off, and Toggle has no group to join.
    /// </summary>
    public class ToggleGroup : UIBehaviour
    {
    }

    public class Slider : Selectable
    {
        [SerializeField] private float m_MinValue;
        [SerializeField] private float m_MaxValue = 1f;
        [SerializeField] protected float m_Value;

        /// <summary>Setting a limit clamps the value into the new range, as in Unity.</summary>
        public float minValue
        {
            get => m_MinValue;
            set
            {
                m_MinValue = value;
                Set(m_Value);
            }
        }

        public float maxValue
        {
            get => m_MaxValue;
            set
            {
                m_MaxValue = value;
                Set(m_Value);
            }
        }

        public virtual float value
        {
            get => m_Value;
            set => Set(value);
        }

        /// <summary>
        /// Unlike Unity's Slider, there is no wholeNumbers rounding and no onValueChanged event, so
        /// a change is never reported. The range runs from the smaller limit to the larger, so min
        /// 5 and max 1 clamp 7 to 5.
        /// </summary>
        private void Set(float input)
        {
            m_Value = Mathf.Clamp(input, Mathf.Min(m_MinValue, m_MaxValue), Mathf.Max(m_MinValue, m_MaxValue));
        }
    }

    /// <summary>A text field; text set from code fires onValueChanged, as in Unity.</summary>
    public class InputField : Selectable
    {
        [Serializable]
        public class OnChangeEvent : UnityEvent<string>
        {
        }

        [SerializeField] protected string m_Text = string.Empty;
        [SerializeField] private OnChangeEvent m_OnValueChanged = new OnChangeEvent();

        public OnChangeEvent onValueChanged { get => m_OnValueChanged; set => m_OnValueChanged = value; }

        public string text
        {
            get => m_Text;
            set
            {
                var v = value ?? string.Empty;
                if (m_Text == v) return;
                m_Text = v;
                m_OnValueChanged.Invoke(v);
            }
        }
    }

    [RequireComponent(typeof(Canvas))]
    public class GraphicRaycaster : UIBehaviour
    {
    }

    [RequireComponent(typeof(Canvas))]
    public class CanvasScaler : UIBehaviour
    {
    }

    public class LayoutElement : UIBehaviour, ILayoutElement
    {
        [SerializeField] private float m_MinWidth = -1f;
        [SerializeField] private float m_MinHeight = -1f;
        [SerializeField] private float m_PreferredWidth = -1f;
        [SerializeField] private float m_PreferredHeight = -1f;
        [SerializeField] private float m_FlexibleWidth = -1f;
        [SerializeField] private float m_FlexibleHeight = -1f;
        [SerializeField] private int m_LayoutPriority = 1;

        public virtual float minWidth { get => m_MinWidth; set => m_MinWidth = value; }
        public virtual float minHeight { get => m_MinHeight; set => m_MinHeight = value; }
        public virtual float preferredWidth { get => m_PreferredWidth; set => m_PreferredWidth = value; }
        public virtual float preferredHeight { get => m_PreferredHeight; set => m_PreferredHeight = value; }
        public virtual float flexibleWidth { get => m_FlexibleWidth; set => m_FlexibleWidth = value; }
        public virtual float flexibleHeight { get => m_FlexibleHeight; set => m_FlexibleHeight = value; }
        public virtual int layoutPriority { get => m_LayoutPriority; set => m_LayoutPriority = value; }

        public virtual void CalculateLayoutInputHorizontal()
        {
        }

        public virtual void CalculateLayoutInputVertical()
        {
        }
    }

    /// <summary>
    /// Places the active children left to right from the top-left corner, spacing apart, each at its
    /// preferred size (the largest preferred size among its layout elements, else its own size).
    /// </summary>
    [RequireComponent(typeof(RectTransform))]
    public class HorizontalLayoutGroup : UIBehaviour
    {
        [SerializeField] protected float m_Spacing;

        public float spacing { get => m_Spacing; set => m_Spacing = value; }

        private static float Preferred(RectTransform rect, int axis)
        {
            var best = -1f;
            foreach (var element in rect.GetComponents<ILayoutElement>())
            {
                if (element is Behaviour b && !b.isActiveAndEnabled) continue;
                // Unlike Unity's LayoutUtility, layoutPriority and the min sizes are not
                // consulted, so the largest preferred value wins: of 80 and 120 on one child, 120
                // is taken.
                best = Mathf.Max(best, axis == 0 ? element.preferredWidth : element.preferredHeight);
            }
            return best >= 0f ? best : rect.sizeDelta[axis];
        }

        internal void Arrange()
        {
            var x = 0f;
            foreach (var child in transform.children.ToArray())
            {
                if (!(child is RectTransform rect) || !child.gameObject.activeInHierarchy) continue;
                var size = new Vector2(Preferred(rect, 0), Preferred(rect, 1));
                rect.anchorMin = new Vector2(0f, 1f);
                rect.anchorMax = new Vector2(0f, 1f);
                rect.sizeDelta = size;
                rect.anchoredPosition = new Vector2(x + size.x * rect.pivot.x, -size.y * (1f - rect.pivot.y));
                x += size.x + m_Spacing;
            }
        }
    }

    public static class LayoutRebuilder
    {
        /// <summary>Calculates the layout elements and arranges the layout groups of the rect and its children, children first.</summary>
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot)
        {
            if (layoutRoot == null) return;
            foreach (var child in layoutRoot.children.ToArray())
            {
                if (child is RectTransform rect && child.gameObject.activeInHierarchy) ForceRebuildLayoutImmediate(rect);
            }
            foreach (var element in layoutRoot.GetComponents<ILayoutElement>())
            {
                element.CalculateLayoutInputHorizontal();
                element.CalculateLayoutInputVertical();
            }
            foreach (var group in layoutRoot.GetComponents<HorizontalLayoutGroup>())
            {
                if (group.isActiveAndEnabled) group.Arrange();
            }
        }
    }
}
