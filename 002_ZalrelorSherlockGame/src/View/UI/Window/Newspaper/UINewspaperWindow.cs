/*
 * Displays a newspaper article: title, author, logo, picture, and a body whose first lines are
 * indented. SetTextWithIndent lays the text out in a helper text component to find where the first
 * indentedLineCount lines end, then wraps just that part in an indent tag. indent and
 * indentedLineCount are serialized settings that can also be changed at runtime through their
 * properties.
 */
using System;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Model.Newspaper;
using Zalrelor.Sherlock.Game.View.UI.Image;
using Zalrelor.Sherlock.Game.View.UI.Text;
using Zalrelor.Sherlock.Game.View.UI.Window.Newspaper;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Newspaper
{
    public class UINewspaperWindow : UIWindow<object>, IUINewspaperWindow
    {
        public override SherlockWindow window
        {
            get { return SherlockWindow.Newspaper; }
        }

        public int indent
        {
            get { return _indent; }
            set { _indent = value; }
        }

        public int indentedLineCount
        {
            get { return _indentedLineCount; }
            set { _indentedLineCount = value; }
        }

        [SerializeField]
        private UITextMeshProField _textDisplay;

        [SerializeField]
        private UITextMeshProField _textIndentHelper;

        [SerializeField]
        private UITextMeshProField _titleDisplay;

        [SerializeField]
        private UITextMeshProField _authorDisplay;

        [SerializeField]
        private UIImageField _logoDisplay;

        [SerializeField]
        private UIImageField _imageDisplay;

        [SerializeField]
        private int _indent;

        [SerializeField]
        private int _indentedLineCount;

        public void Setup(INewspaper newspaper)
        {
            if (newspaper == null)
                throw new ArgumentNullException("newspaper");

            if (_titleDisplay?.value != null)
            {
                _titleDisplay.value.text = newspaper.localizedTitle;
            }

            SetTextWithIndent(newspaper.localizedArticle);

            if (_authorDisplay?.value != null)
            {
                _authorDisplay.value.text = newspaper.localizedAuthorName;
            }

            if (_logoDisplay?.value != null)
            {
                _logoDisplay.value.resource = newspaper.logoImageRes;
            }

            if (_imageDisplay?.value != null)
            {
                _imageDisplay.value.resource = newspaper.articleImageRes;
            }
        }

        public override string ToString()
        {
            return "UINewspaperWindow{name=" + name + "}";
        }

        /// <summary>
        /// With empty text, or with either text component missing, nothing is written and the
        /// display keeps its previous text. Otherwise the text is shortened word by word from the
        /// end in the helper until it fits the indented lines, and the length of that prefix marks
        /// where the indent closes.
        /// </summary>
        public void SetTextWithIndent(string text)
        {
            var helper = _textIndentHelper?.value;
            var display = _textDisplay?.value;
            if (!string.IsNullOrEmpty(text) && display != null && helper != null)
            {
                var t = text;

                // Activated only for the measuring loop and hidden again once the indented part is
                // found.
                helper.SetActive(true);

                var words = t.Split(new[] { ' ', '\n' });

                var lastWordIndex = words.Length - 1;
                for (var i = lastWordIndex; i >= 0; i--)
                {
                    helper.text = t;
                    helper.ForceMeshUpdate();
                    var lineCount = helper.GetTextInfo().lineCount;

                    var indentedLineCount = _indentedLineCount;
                    // Stops once the prefix fits in indentedLineCount lines, or on the first pass
                    // when the whole text needs just one line more. For example, with 3 indented
                    // lines a 4-line article is indented entirely, while a 6-line one is trimmed
                    // word by word until it wraps to 3 lines.
                    if (lineCount <= indentedLineCount
                        || (i == lastWordIndex && lineCount == indentedLineCount + 1))
                        break;

                    // Cuts from the character before the trailing occurrence of word i, dropping
                    // that word and the separator in front of it. Because t always ends with that
                    // word, the last occurrence is the one at the end.
                    t = t.Remove(t.LastIndexOf(words[i], StringComparison.Ordinal) - 1);
                }

                // The closing tag is inserted into the original text at the measured prefix
                // length, so only those lines are indented. For example, indent 40 gives
                // "<indent=40>" + prefix + "</indent>" + rest.
                text = "<indent=" + _indent + ">" + text.Insert(t.Length, "</indent>");
                display.text = text;
                helper.SetActive(false);
            }
        }

        protected override void DoClearOnClosed()
        {
        }

        protected override void DoManagedDispose()
        {
            _textDisplay?.Dispose();
            _textDisplay = null;

            _textIndentHelper?.Dispose();
            _textIndentHelper = null;

            _titleDisplay?.Dispose();
            _titleDisplay = null;

            _authorDisplay?.Dispose();
            _authorDisplay = null;

            _imageDisplay?.Dispose();
            _imageDisplay = null;

            _logoDisplay?.Dispose();
            _logoDisplay = null;
        }

        string IBehaviour.name
        {
            get { return base.name; }
            set { base.name = value; }
        }
    }
}
