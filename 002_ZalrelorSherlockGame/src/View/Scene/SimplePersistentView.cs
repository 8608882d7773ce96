/*
 * Two persistent views: an iso variant that stores IsoViewSaveData, and a plain view whose only
 * saved state is its own active flag, kept as a byte of 1 or 0.
 */
using System;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Model.SceneSave;
using Zalrelor.Sherlock.Game.Model.SceneSave.SaveData;

namespace Zalrelor.Sherlock.Game.View.Scene
{
    public class SimplePersistentIsoView : PersistentIsoView<IsoViewSaveData>
    {
    }
    
    public class SimplePersistentView : View, IPersistentEntity
    {
        protected ViewSaveData _savedData;
        /// <summary>
        /// Compares the snapshot from ResetChanged with the current state. A saved 1 while
        /// self-active gives false, a saved 0 while self-active gives true, and with no snapshot
        /// yet it always counts as changed.
        /// </summary>
        public bool isChanged => _savedData == null || !(_savedData.isActive == 1 == isSelfActive);
        public void ResetChanged() => _savedData = ToSaveData() as ViewSaveData;

        public IEntrySaveData ToSaveData()
        {
            return new ViewSaveData()
            {
                isActive = (byte) (isSelfActive ? 1 : 0)
            };
        }

        public void FromSaveData(IEntrySaveData data)
        {
            if (data == null) throw new ArgumentNullException(nameof(data));

            if (!(data is ViewSaveData viewSaveData))
            {
                throw new ArgumentException("Invalid data type. Expected: " + typeof(ViewSaveData) +
                                            ", got: " + data.GetType() + ".",
                    nameof(data));
            }

            SetActive(viewSaveData.isActive == 1);
        }
    }
}
