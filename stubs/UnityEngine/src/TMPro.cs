// Stands in for TextMesh Pro (namespace TMPro, shipped with Unity): a plain replacement that lets the project's code run outside Unity.
// Text components hold their text and settings; textInfo counts the lines the text breaks into.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_TextInfo
    {
        public int lineCount;
    }

    /// <summary>
    /// Base of TextMesh Pro labels. Lines are counted from explicit line breaks and, when the rect has a width,
    /// from word wrapping with an estimated width of 0.5 x fontSize per character.
    /// </summary>
    public abstract class TMP_Text : MaskableGraphic
    {
        [SerializeField] protected string m_text = string.Empty;
        [SerializeField] protected float m_fontSize = 36f;
        [SerializeField] protected Material m_sharedMaterial;
        [NonSerialized] private readonly TMP_TextInfo _textInfo = new TMP_TextInfo();

        public virtual string text
        {
            get => m_text;
            set => m_text = value ?? string.Empty;
        }

        public float fontSize { get => m_fontSize; set => m_fontSize = value; }
        public virtual Material fontSharedMaterial { get => m_sharedMaterial; set => m_sharedMaterial = value; }

        /// <summary>Counted again on each read, as a mesh update would.</summary>
        public TMP_TextInfo textInfo
        {
            get
            {
                ForceMeshUpdate();
                return _textInfo;
            }
        }

        private float CharacterWidth => m_fontSize * 0.5f;

        public void ForceMeshUpdate() => _textInfo.lineCount = string.IsNullOrEmpty(m_text) ? 0 : Lines().Count;

        private List<string> Lines()
        {
            var width = rectTransform != null ? rectTransform.rect.width : 0f;
            var lines = new List<string>();
            foreach (var paragraph in m_text.Replace("\r", "").Split('\n'))
            {
                if (width <= 0f || paragraph.Length * CharacterWidth <= width)
                {
                    lines.Add(paragraph);
                    continue;
                }
                var perLine = Math.Max(1, (int)(width / CharacterWidth));
                var current = "";
                foreach (var word in paragraph.Split(' '))
                {
                    var candidate = current.Length == 0 ? word : current + " " + word;
                    if (candidate.Length <= perLine || current.Length == 0)
                    {
                        current = candidate;
                    }
                    else
                    {
                        lines.Add(current);
                        current = word;
                    }
                }
                lines.Add(current);
            }
            return lines;
        }
    }

    [RequireComponent(typeof(RectTransform))]
    public class TextMeshProUGUI : TMP_Text
    {
    }

    /// <summary>A TextMesh Pro text field; text set from code fires onValueChanged, as in Unity.</summary>
    public class TMP_InputField : Selectable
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
}
