/*
 * Adds a positive number of coins to the shared PlayerData cash in memory. It then saves only the
 * cash entry through the base helper, and nothing runs after that call.
 */
using System;
using Zalrelor.Sherlock.Game.Controller.SQLite;
using Zalrelor.Sherlock.Game.Model.Player;
using Zalrelor.Sherlock.Game.Service.SQLite.Table;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Service.SQLite.Consume
{
    public class SQLiteConsumeCoinsTask : SQLiteConsumeTask<object>
    {
	    private int _numCoins;
	    private PlayerData _playerData;

	    public SQLiteConsumeCoinsTask([NotNull] ISQLiteController controller, [NotNull] ISQLiteTableTaskFactory tableTaskFactory, 
		    [NotNull] PlayerData playerData, int numCoins) : base(controller, tableTaskFactory)
	    {
		    if (playerData == null) throw new ArgumentNullException(nameof(playerData));
		    if (numCoins <= 0) throw new ArgumentOutOfRangeException(nameof(numCoins));;
		    _numCoins = numCoins;
		    _playerData = playerData;
	    }

	    protected override void DoExecute()
	    {
		    // Cash is raised in memory first because the save reads the value back from
		    // playerData, so 100 cash plus 50 saves 150.
		    _playerData.cash += _numCoins;
		    SavePlayerParamsAndComplete(_tableTaskFactory, _playerData, "cash");
	    }

	    protected override void DoInterrupt() {}

	    protected override void DoManagedDispose()
	    {
		    _playerData = null;
	    }
    }
}
