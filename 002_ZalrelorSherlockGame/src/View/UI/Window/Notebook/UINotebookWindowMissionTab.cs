/*
 * Lists an investigation's available missions inside the notebook window. The data group display
 * and Setup can arrive in either order. Whichever comes second gives the group a fresh ModelList
 * of the available missions, so both orders end with the list shown. The renderer factory is
 * passed straight through to the data group.
 */
using System;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Model;
using Zalrelor.Sherlock.Game.Model.Investigation;
using Zalrelor.Sherlock.Game.View.Component.Data;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI.Window.Notebook
{
    public class UINotebookWindowMissionTab : UIComponent, IUINotebookWindowMissionTab
    {
        /// <summary>
        /// Because the value is not stored, a factory set before dataGroupDisplay is lost.
        /// </summary>
        public IDataRendererFactory<IMission> missionRendererFactory
        {
            // Does nothing while the field wrapper is missing or holds no value.
            set { _dataGroupField?.value?.SetDataRendererFactory(value); }
        }

        public IMissionTabDataGroup dataGroupDisplay
        {
            get { return _dataGroupField?.value; }
            // Accepts an existing empty wrapper and throws only when it already holds a group.
            set
            {
                if (_dataGroupField == null)
                {
                    _dataGroupField = new MissionTabDataGroupField();
                }
                else if (_dataGroupField.value != null)
                {
                    throw new InvalidOperationException("DataGroup display already set");
                }

                // Only when Setup has already run does the new group receive the available
                // missions right away.
                if (_investigation != null && value != null)
                {
                    var list = new ModelList<IMission>();
                    list.SetFrom(_investigation.GetAvailableMissions());
                    value.SetDataProvider(list);
                }

                _dataGroupField.value = value;
            }
        }

        [SerializeField]
        private MissionTabDataGroupField _dataGroupField;

        /// <summary>
        /// Set by Setup and not cleared on dispose, so a group assigned later still gets the
        /// missions.
        /// </summary>
        private IInvestigation _investigation;

        public void Setup(IInvestigation investigation)
        {
            if (investigation == null)
                throw new ArgumentNullException("investigation");

            _investigation = investigation;

            var group = dataGroupDisplay;
            if (group != null)
            {
                var list = new ModelList<IMission>(investigation.GetAvailableMissions());
                group.SetDataProvider(list);
            }
        }

        protected override void DoManagedDispose()
        {
            _dataGroupField?.Dispose();
            _dataGroupField = null;
        }

        string IBehaviour.name
        {
            get { return base.name; }
            set { base.name = value; }
        }
    }

    [Serializable]
    public class UINotebookWindowMissionTabField : SerializableField<UINotebookWindowMissionTab, IUINotebookWindowMissionTab>
    {
    }
}
