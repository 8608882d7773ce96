/*
 * Displays how many of a mission's actions are complete as a "done/total" label, and feeds the
 * same actions to a group of per-action progress markers. Setup stores the mission, recounts
 * completions and pushes the results to whichever displays are already attached. The display
 * setters push the stored mission's data when a display arrives later, so Setup and the setters
 * may come in either order. Dispose clears the mission, the displays and the counts.
 */
namespace Zalrelor.Sherlock.Game.View.UI.Window.Notebook
{
    using Zalrelor.Sherlock.Game.Component;
    using Zalrelor.Sherlock.Game.Model.Investigation;
    using Zalrelor.Sherlock.Game.Model;
    using Zalrelor.Sherlock.Game.View.UI.Text;
    using Zalrelor.Sherlock.Support.Attribute;
    using JetBrains.Annotations;
    using UnityEngine;

    public class UIMissionProgressBar : UIComponent, IUIMissionProgressBar
    {
        [SerializeField] UITextMeshProField _label;
        [SerializeField] MissionActionProgressDataGroupField _dataGroup;

        /// <summary>
        /// Both counts are cached by Setup; the label is built from these values rather than from
        /// the mission at the time it is read.
        /// </summary>
        ushort _completeCount;
        ushort _count;

        [DisposeMode(DisposeModeType.Required)]
        IMission _mission;

        /// <summary>
        /// Returns the text already shown when a label display exists; otherwise it builds the text
        /// from the cached counts.
        /// </summary>
        public string label => this._label?.value?.text ?? this.GenerateLabel();

        public ushort completeCount => _completeCount;

        public ushort count => _count;

        public void Setup(IMission mission)
        {
            if (mission == null) throw new System.ArgumentNullException(nameof(mission));

            this._mission = mission;

            var actions = this._mission.actions;

            // The action count is cast to ushort.
            this._count = (ushort)actions.Length;

            ushort completeCount = 0;
            // Completions are recounted on every call. For example, 4 actions with 1 completed
            // give completeCount 1 and the label 1/4.
            for (int i = 0; i < actions.Length; i++)
            {
                if (actions[i].isCompleted)
                {
                    completeCount++;
                }
            }
            this._completeCount = completeCount;

            if (this._label?.value != null)
            {
                this.UpdateLabel();
            }

            if (this._dataGroup?.value != null)
            {
                // A new list is built on each call and handed to the data group as its provider.
                var dataProvider = new ModelList<IMissionAction>();
                dataProvider.SetFrom(actions);
                this._dataGroup.value.SetDataProvider(dataProvider);
            }
        }

        public IUITextMeshPro labelDisplay
        {
            get => this._label?.value;
            set
            {
                if (this._label == null)
                {
                    this._label = new UITextMeshProField();
                }

                this._label.value = value;

                // The label is filled only when Setup has already run; otherwise Setup fills it
                // later.
                if (this._mission != null)
                {
                    this.UpdateLabel();
                }
            }
        }

        public IMissionActionProgressDataGroup dataGroupDisplay
        {
            get => this._dataGroup?.value;
            set
            {
                if (this._dataGroup == null)
                {
                    this._dataGroup = new MissionActionProgressDataGroupField();
                }

                // A group attached after Setup receives the stored mission's actions at once.
                if (this._mission != null)
                {
                    var actions = this._mission.actions;
                    var dataProvider = new ModelList<IMissionAction>();
                    dataProvider.SetFrom(actions);
                    value.SetDataProvider(dataProvider);
                }

                this._dataGroup.value = value;
            }
        }

        protected override void DoManagedDispose()
        {
            this._mission?.Dispose();
            this._mission = null;

            this._label?.Dispose();
            this._label = null;

            this._dataGroup?.Dispose();
            this._dataGroup = null;

            // The counts are reset to zero, so a label generated afterwards reads 0/0.
            this._count = 0;
            this._completeCount = 0;
        }

        private void UpdateLabel()
        {
            this._label.value.text = this.GenerateLabel();
        }

        private string GenerateLabel()
        {
            return this.completeCount.ToString()
                + "/"
                + this.count.ToString();
        }
    }
    [System.Serializable]
    public class UIMissionProgressBarField : SerializableField<UIMissionProgressBar, IUIMissionProgressBar>
    {
    }
}
