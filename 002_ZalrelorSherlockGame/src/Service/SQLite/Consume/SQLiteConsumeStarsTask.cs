/*
 * Adds a positive number of stars to the shared PlayerData in memory, then saves only the stars
 * entry through the base helper, and nothing runs after that call.
 */
using System;
using Zalrelor.Sherlock.Game.Controller.SQLite;
using Zalrelor.Sherlock.Game.Model.Player;
using Zalrelor.Sherlock.Game.Service.SQLite.Table;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Service.SQLite.Consume
{
    public class SQLiteConsumeStarsTask : SQLiteConsumeTask<object>
    {
	    private int _numStars;
	    private PlayerData _playerData;

	    public SQLiteConsumeStarsTask([NotNull] ISQLiteController controller, [NotNull] ISQLiteTableTaskFactory tableTaskFactory, 
		    [NotNull] PlayerData playerData, int numStars) : base(controller, tableTaskFactory)
	    {
		    if (playerData == null) throw new ArgumentNullException(nameof(playerData));
		    // Only positive counts get past here. For example, 10 stars plus 4 saves 14.
		    if (numStars <= 0) throw new ArgumentOutOfRangeException(nameof(numStars));;
		    
		    _numStars = numStars;
		    _playerData = playerData;
	    }

	    protected override void DoExecute()
	    {
		    _playerData.stars += _numStars;
		    SavePlayerParamsAndComplete(_tableTaskFactory, _playerData, "stars");
	    }

	    protected override void DoInterrupt() {}

	    protected override void DoManagedDispose()
	    {
		    _playerData = null;
	    }
    }
}
