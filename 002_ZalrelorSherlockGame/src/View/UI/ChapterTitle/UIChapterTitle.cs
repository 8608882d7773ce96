/*
 * Shows a chapter's number line and localized title in two text fields and fades the whole block
 * through a CanvasGroup. Assigning source rewrites both texts at once, and clears them when null.
 * Alpha goes to the CanvasGroup when it is available and is also cached locally, so reads still
 * return the last value without one. Disposal drops the source and disposes both text field
 * wrappers.
 */
using System;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.Model.Chapter;
using Zalrelor.Sherlock.Game.View.UI.Component;
using Zalrelor.Sherlock.Game.View.UI.Text;
using Zalrelor.Sherlock.Support.Attribute;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI.ChapterTitle
{
    [RequireComponent(typeof(CanvasGroup))]
    public class UIChapterTitle : UIComponent, IUIChapterTitle
    {
        [SerializeField]
        private UITextMeshProField _chapterNumDisplay;
        
        [SerializeField]
        private UITextMeshProField _chapterTitleDisplay;

        [SerializeField]
        private CanvasGroup _canvasGroup;

        private IChapter _source;

        /// <summary>
        /// Last value given to alpha; the getter returns it only when the CanvasGroup check fails.
        /// </summary>
        private float _alpha;

        public IChapter source
        {
            get { return this._source; }
            set
            {
                // There is no equality check: every assignment, even of the same chapter, rewrites
                // both texts.
                this._source = value;
                if (this._source != null)
                {
                    if (this._chapterNumDisplay?.value != null)
                    {
                        // A positive num selects the chapter format with season then num as
                        // arguments, e.g. season 2, num 3 fills {0}=2 and {1}=3. A num of 0 or
                        // below falls back to the season-only format with season as {0}.
                        if (value.num > 0)
                        {
                            this._chapterNumDisplay.value.text =
                                string.Format(Lang.numChapterTitle.ToString(), value.season, value.num);
                        }
                        else
                        {
                            this._chapterNumDisplay.value.text =
                                string.Format(Lang.numSeasonTitle.ToString(), value.season);
                        }
                    }
                    
                    if (this._chapterTitleDisplay?.value != null)
                    {
                        this._chapterTitleDisplay.value.text = this._source.localizedTitle;
                    }
                }
                else
                {
                    if (this._chapterNumDisplay?.value != null)
                    {
                        this._chapterNumDisplay.value.text = string.Empty;
                    }
                    
                    if (this._chapterTitleDisplay?.value != null)
                    {
                        this._chapterTitleDisplay.value.text = string.Empty;
                    }
                }
            }
        }

        public float alpha
        {
            get
            {
                // When the CanvasGroup check passes, its alpha is authoritative; otherwise the
                // cached value is returned.
                if (this.CheckRequiredComponent(ref this._canvasGroup))
                {
                    return this._canvasGroup.alpha;
                }
                
                return this._alpha;
            }
            set
            {
                this._alpha = value;
                if (this.CheckRequiredComponent(ref this._canvasGroup))
                {
                    this._canvasGroup.alpha = value;
                }
            }
        }

        protected override void DoManagedDispose()
        {
            this._source = null;

            this._chapterNumDisplay?.Dispose();
            this._chapterNumDisplay = null;
            this._chapterTitleDisplay?.Dispose();
            this._chapterTitleDisplay = null;
        }
    }

    [System.Serializable]
    public class UIChapterTitleField : SerializableField<UIChapterTitle, IUIChapterTitle>
    {
    }
}
