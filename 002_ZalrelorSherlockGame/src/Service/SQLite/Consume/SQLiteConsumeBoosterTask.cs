/*
 * Adds boosters of one type to the inventory. After checking the type and a positive count, it
 * loads the stored booster row as a child task. It then creates the row or raises its count, and
 * saves it as a child task that completes this task with the updated item.
 */
using System;
using System.ComponentModel;
using Zalrelor.Sherlock.Game.Controller.SQLite;
using Zalrelor.Sherlock.Game.Model.Booster;
using Zalrelor.Sherlock.Game.Model.Player.Inventory;
using Zalrelor.Sherlock.Game.Service.SQLite.Table;
using Zalrelor.UnityCoreLib.Core.Error;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Service.SQLite.Consume
{
    public class SQLiteConsumeBoosterTask : SQLiteConsumeTask<InventoryItemData>
    {
        private BoosterType _type;
        private int _count;

	    public SQLiteConsumeBoosterTask([NotNull] ISQLiteController controller,
	        [NotNull] ISQLiteTableTaskFactory tableTaskFactory,
	        BoosterType type, int count) : base(controller, tableTaskFactory)
	    {
		    // Values outside the enum are rejected, and so is None, because the type's int value
		    // becomes the inventory itemId.
		    if (!Enum.IsDefined(typeof(BoosterType), type) || type == BoosterType.None)
		        throw new InvalidEnumArgumentException(nameof(type), (int)type, typeof(BoosterType));
			
		    if (count <= 0)
			    throw new ArgumentOutOfRangeException(nameof(count));
		    
		    _type = type;
		    _count = count;
	    }

	    protected override void DoExecute()
	    {
		    this.ExecuteChildTask(_tableTaskFactory.CreateLoadInventoryItemData(InventoryItemType.Booster, (int) _type), OnLoadInventoryItemData); 
	    }
	    
	    protected override void DoInterrupt() {}

	    protected override void DoManagedDispose()
	    {
		    _tableTaskFactory = null;
		    _count = 0;
		    _type = BoosterType.None;
	    }
	    
		    private void OnLoadInventoryItemData(ITaskResult<ITask<InventoryItemData>, InventoryItemData> res)
	    {
		    // A late callback after the task has stopped working must not fail the task or save
		    // anything.
		    if (!this.isWorkingPhase) return;
					    
		    if (res.error != null)
		    {
			    LoadDataFailed(parentError: res.error, description: GetReason($"Load booster {_type} from inventory failed"));
		    }
		    else
		    {
			    var itemData = res.data;
				    
			    // No stored row means none are owned yet, so a new row starts at _count. Otherwise
			    // the counts add: 2 stored plus 3 requested saves 5.
			    if (itemData == null)
			    {
				    itemData = new InventoryItemData
				    {
					    type = InventoryItemType.Booster,
					    itemId = (int)_type,
					    count = _count
				    };
			    }
			    else
			    {
				    itemData.count += _count;
			    }

			    this.ExecuteSaveChildTaskAndComplete(errorDesc: GetReason($"Save booster {_type} failed."), value: _tableTaskFactory.CreateSaveInventoryItemData(itemData), succeedData: itemData);
		    }
	    }
    }
}
