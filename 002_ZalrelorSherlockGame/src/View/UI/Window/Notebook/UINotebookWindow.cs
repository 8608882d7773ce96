/*
 * Shows a chapter's notebook: title, season and chapter number, investigation progress with a
 * completion icon, the chapter cover as tab icon, and a mission tab listing the investigation's
 * missions. Each display comes either from a serialized field or from a setter that creates the
 * field wrapper on first assignment and refuses a second one. Setup fills only the displays
 * present when it runs, so displays must be assigned before it; it then hands the investigation to
 * the mission tab. The mission renderer factory and context are forwarded to the tab and the
 * mission data group instead of being stored here.
 */
using System;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Controller.Investigation;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.Model;
using Zalrelor.Sherlock.Game.Model.Chapter;
using Zalrelor.Sherlock.Game.Model.Investigation;
using Zalrelor.Sherlock.Game.View.Component.Data;
using Zalrelor.Sherlock.Game.View.UI.Image;
using Zalrelor.Sherlock.Game.View.UI.Slider;
using Zalrelor.Sherlock.Game.View.UI.State;
using Zalrelor.Sherlock.Game.View.UI.Text;
using Zalrelor.Sherlock.Game.View.UI.Window.Notebook;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Notebook
{
    public class UINotebookWindow : UIWindow<object>, IUINotebookWindow
    {
        public override SherlockWindow window
        {
            get { return SherlockWindow.Notebook; }
        }

        /// <summary>
        /// Write-only and dropped silently when no mission tab is present, so the tab has to be
        /// assigned first.
        /// </summary>
        public IDataRendererFactory<IMission> missionRendererFactory
        {
            set
            {
                var missionTab = _missionTabField?.value;
                if (missionTab != null)
                {
                    missionTab.missionRendererFactory = value;
                }
            }
        }

        public IUITextMeshPro chapterTitleDisplay
        {
            get { return _chapterTitleDisplay?.value; }
            // Like the other display setters here, this throws whenever the wrapper object exists,
            // even if it holds no value. The mission tab's dataGroupDisplay setter checks only the
            // value.
            set
            {
                if (_chapterTitleDisplay == null)
                {
                    _chapterTitleDisplay = new UITextMeshProField();
                }
                else
                {
                    throw new InvalidOperationException("Chapter title display already set");
                }

                _chapterTitleDisplay.value = value;
            }
        }

        public IUIImage chapterTitleBarDisplay
        {
            get { return _chapterTitleBarDisplay?.value; }
            set
            {
                if (_chapterTitleBarDisplay == null)
                {
                    _chapterTitleBarDisplay = new UIImageField();
                }
                else
                {
                    throw new InvalidOperationException("Chapter title display already set");
                }

                _chapterTitleBarDisplay.value = value;
            }
        }

        public IUITextMeshPro titleDisplay
        {
            get { return _titleDisplay?.value; }
            set
            {
                if (_titleDisplay == null)
                {
                    _titleDisplay = new UITextMeshProField();
                }
                else
                {
                    throw new InvalidOperationException("Title display already set");
                }

                _titleDisplay.value = value;
            }
        }

        public IUISlider progressDisplay
        {
            get { return _progressDisplay?.value; }
            set
            {
                if (_progressDisplay == null)
                {
                    _progressDisplay = new UISliderField();
                }
                else
                {
                    throw new InvalidOperationException("Progress display already set");
                }

                _progressDisplay.value = value;
            }
        }

        public IUIImage tabIconDisplay
        {
            get { return _tabIconDisplay?.value; }
            set
            {
                if (_tabIconDisplay == null)
                {
                    _tabIconDisplay = new UIImageField();
                }
                else
                {
                    throw new InvalidOperationException("Tab icon display already set");
                }

                _tabIconDisplay.value = value;
            }
        }

        /// <summary>
        /// Forwarded to the serialized mission data group and ignored when that group is not
        /// assigned.
        /// </summary>
        public IMissionActionContext context
        {
            set
            {
                if (_missionTabDataGroup != null)
                {
                    _missionTabDataGroup.SetContext(value);
                }
            }
        }

        public IUINotebookWindowMissionTab missionTabDisplay
        {
            get { return _missionTabField?.value; }
            set
            {
                if (_missionTabField == null)
                {
                    _missionTabField = new UINotebookWindowMissionTabField();
                }
                else
                {
                    throw new InvalidOperationException("Mission tab display already set");
                }

                _missionTabField.value = value;
            }
        }

        [SerializeField]
        private UITextMeshProField _chapterTitleDisplay;

        [SerializeField]
        private UIImageField _chapterTitleBarDisplay;

        [SerializeField]
        private UITextMeshProField _titleDisplay;

        [SerializeField]
        private UISliderField _progressDisplay;

        [SerializeField]
        private UINotebookWindowMissionTabField _missionTabField;

        [SerializeField]
        private UIImageField _tabIconDisplay;

        [SerializeField]
        private MissionTabDataGroup _missionTabDataGroup;

        [SerializeField]
        private UINotebookProgressIconStateBehaviourField _progressIconStateBehaviour;

        public void Setup(IChapter chapter, IInvestigation investigation)
        {
            if (chapter == null)
                throw new ArgumentNullException("chapter");

            if (investigation == null)
                throw new ArgumentNullException("investigation");

            if (titleDisplay != null)
            {
                titleDisplay.text = chapter.localizedTitle;
            }

            // The title bar is shown only for chapter numbers above zero. A chapter numbered 0
            // hides it, yet the numbered title below is still written.
            chapterTitleBarDisplay?.SetActive(chapter.num > 0);

            if (chapterTitleDisplay != null)
            {
                // The localized format receives the season as argument 0 and the chapter number as
                // argument 1.
                var format = Lang.numChapterTitle.ToString();
                chapterTitleDisplay.text = string.Format(format, chapter.season, chapter.num);
            }

            if (progressDisplay != null)
            {
                // The percentage goes to the slider unchanged, and the icon counts as completed
                // only at exactly 100. For example, 99 shows the slider at 99 with the icon not
                // completed. The icon is updated only when a progress display exists.
                progressDisplay.value = investigation.progressPct;
                _progressIconStateBehaviour?.value?.SetCompleted(investigation.progressPct == 100);
            }

            // Sets the tab icon from the cover resource's loaded data rather than assigning the
            // resource itself.
            tabIconDisplay?.SetSprite(chapter.coverRes.data);

            // The mission tab builds its mission list from the same investigation.
            _missionTabField?.value?.Setup(investigation);
        }

        public override string ToString()
        {
            return "UINotebookWindow{name=" + name + "}";
        }

        /// <summary>
        /// Nothing is cleared on close; displays keep their content until the next Setup.
        /// </summary>
        protected override void DoClearOnClosed()
        {
        }

        protected override void DoManagedDispose()
        {
            _chapterTitleDisplay?.Dispose();
            _chapterTitleDisplay = null;

            _chapterTitleBarDisplay?.Dispose();
            _chapterTitleBarDisplay = null;

            _titleDisplay?.Dispose();
            _titleDisplay = null;

            _progressDisplay?.Dispose();
            _progressDisplay = null;

            _missionTabField?.Dispose();
            _missionTabField = null;

            _tabIconDisplay?.Dispose();
            _tabIconDisplay = null;

            _progressIconStateBehaviour?.Dispose();
            _progressIconStateBehaviour = null;

            // The mission data group is held directly rather than through a field wrapper, so it
            // is disposed itself.
            if (_missionTabDataGroup != null)
            {
                _missionTabDataGroup.Dispose();
                _missionTabDataGroup = null;
            }
        }

        string IBehaviour.name
        {
            get { return base.name; }
            set { base.name = value; }
        }
    }
}
