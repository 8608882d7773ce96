/*
 * Spends one unit of a booster from the player's inventory. Setup accepts only active booster
 * types. DoAddLoad queues a load of the whole inventory item list, and DoExecuteMethod scans that
 * list for the booster's entry, decrements its count and saves the item as a child task.
 * OnSaveInventoryItemData then succeeds with true or fails with the save error. A missing or empty
 * entry fails with error code 10.
 */
using System;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.Controller.SQLite;
using Zalrelor.Sherlock.Game.Service.SQLite.Table;
using Zalrelor.Sherlock.Game.Model.Booster;
using Zalrelor.Sherlock.Game.Model.Player.Inventory;
using Zalrelor.Sherlock.Game.Model.Response;
using Zalrelor.UnityCoreLib.Core.Error;
using Zalrelor.UnityCoreLib.Core.Result;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Service.SQLite.Impl.Game
{
    public class SQLiteUseBoosterTask : SQLiteServiceMethodTask<BoolResponseData>
    {
        private BoosterType _boosterType;
        /// <summary>
        /// Filled by the load queued in DoAddLoad; its value is read in DoExecuteMethod and may be
        /// null.
        /// </summary>
        private LoadedData<IList<InventoryItemData>> _inventoryItems;

        public SQLiteUseBoosterTask(
            [NotNull] ISQLiteController controller, 
            [NotNull] ISQLiteTableTaskFactory tableTaskFactory) : base(controller, tableTaskFactory)
        {
        }

        public void Setup(BoosterType boosterType)
        {
            if (!boosterType.IsActive())
            {
                throw new ArgumentOutOfRangeException("boosterType", $"Got not active booster <{boosterType}>");
            }

            _boosterType = boosterType;

            SetupComplete();
        }

        protected override void DoAddLoad()
        {
            _inventoryItems = AddLoadDataTask(tableTaskFactory.CreateLoadInventoryItemDataList());
        }

        protected override void DoExecuteMethod()
        {
            var index = -1;
            var inventoryItems = _inventoryItems.value;
            if (inventoryItems != null)
            {
                var count = inventoryItems.Count;
                // The booster enum's integer value is compared with itemId, so a booster whose
                // value is 3 matches the item with itemId 3.
                var boosterPrefyId = (int) _boosterType;
                for (var i = 0; i < count; i++)
                {
                    var inventoryItem = inventoryItems[i];
                    // Only the first entry with a positive count is taken, so a zero-count entry
                    // listed before a stocked one does not block the use.
                    if (inventoryItem.itemId == boosterPrefyId && inventoryItem.count > 0)
                    {
                        index = i;
                        break;
                    }
                }
            }
            
            if (index >= 0)
            {
                var inventoryItem = inventoryItems[index];
                // The count is reduced on the loaded item before the save is started, so the saved
                // row holds the new count.
                inventoryItem.count--;

                ExecuteChildTask(
                    tableTaskFactory.CreateSaveInventoryItemData(inventoryItem),
                    OnSaveInventoryItemData);
            }
            else
            {
                Fail();
            }
        }

        protected override void DoInterrupt()
        {
        }

        protected override void DoManagedDispose()
        {
            _boosterType = BoosterType.None;
        }
        
        private void OnSaveInventoryItemData(ITaskResult<ITask<object>, object> r)
        {
            // A save result that arrives after the task has left its working phase is ignored.
            if (!isWorkingPhase) { return; }

            if (r.error == null)
            {
                Succeed(new BoolResponseData { value = true });
            }
            else
            {
                Fail(r.error);
            }
        }

        private void Fail(IError parentError = null)
        {
            FailWith(errorDomain, 10, $"{_boosterType} booster hasn't been found (or not enough) in inventory",
                Lang.serviceErrorInventoryItemNotAvailableFailedMsg, parentError);
        }
    }
}
