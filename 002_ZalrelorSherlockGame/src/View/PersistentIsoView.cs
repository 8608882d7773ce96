/*
 * Iso view that snapshots its direction, position and active state into typed save data and
 * restores them from it. ToSaveData builds fresh data through SetupData, and FromSaveData checks
 * the data's type before handing it to RestoreFromData. Subclasses extend both hooks to carry more
 * fields. The last snapshot taken by ResetChanged is the baseline that isChanged compares the live
 * state against.
 */
using System;
using Zalrelor.Sherlock.Game.Model.SceneSave;
using Zalrelor.Sherlock.Game.Model.SceneSave.SaveData;
using Zalrelor.Sherlock.Support.Extension;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.View
{
    /// <summary>
    /// IsoView supporting persistence.
    /// </summary>
    public abstract class PersistentIsoView<TSaveData> : IsoView, IPersistentIsoView where TSaveData : IsoViewSaveData, new()
    {
        /// <summary>
        /// Null until ResetChanged runs, and while null, isChanged is true.
        /// </summary>
        protected TSaveData _savedData = null;

        /// <summary>
        /// The last clause parses as (isActive == 1) != isSelfActive, so a stored 0 matches an
        /// inactive view.
        /// </summary>
        public virtual bool isChanged =>
            _savedData == null ||
            _savedData.GetIsoDirection() != isoDirection ||
            !_savedData.isoPosition.IsEquivalent(isoPosition) ||
            _savedData.isActive == 1 != isSelfActive;

        /// <summary>
        /// Reset changed flag.
        /// </summary>
        public void ResetChanged()
        {
            _savedData = ToSaveData() as TSaveData;
        }

        /// <summary>
        /// Create data object on serialization.
        /// </summary>
        public IEntrySaveData ToSaveData()
        {
            return SetupData(CreateSaveData());
        }

        /// <summary>
        /// Apply restored data.
        /// </summary>
        public void FromSaveData(IEntrySaveData data)
        {
            if (data == null)
                throw new ArgumentNullException(nameof(data));
            if (!(data is TSaveData realData))
                throw new ArgumentException(
                    $"Invalid data type. Expected: {typeof(TSaveData)}, got: {data.GetType()}.",
                    nameof(data));

            // Restoring does not update the snapshot, so isChanged keeps comparing against the
            // previous baseline until ResetChanged is called.
            RestoreFromData(realData);
        }

        protected override void DoManagedDispose()
        {
            base.DoManagedDispose();
            _savedData = default(TSaveData);
        }

        /// <summary>
        /// Create save data.
        /// </summary>
        protected TSaveData CreateSaveData()
        {
            return new TSaveData();
        }

        /// <summary>
        /// Setup saving data.
        /// </summary>
        protected virtual TSaveData SetupData(TSaveData data)
        {
            // The active state is stored as a byte, 1 for active and 0 otherwise.
            data.isActive = (byte) (isSelfActive ? 1 : 0);
            data.SetIsoDirection(isoDirection);
            data.isoPosition = new PositionSaveData(isoPosition);

            return data;
        }

        /// <summary>
        /// Restore necessary data from deserialized data.
        /// </summary>
        protected virtual void RestoreFromData([NotNull] TSaveData data)
        {
            SetActive(data.isActive == 1);
            isoDirection = data.GetIsoDirection();
            isoPosition = data.isoPosition.ToVector3();
        }
    }
}
