/*
 * Refills lives to the configured maximum. When lives are below options.livesMax, it sets lives to
 * that maximum, stamps livesRestore with the time manager's current time, and saves both entries
 * in one child task through the base helper. At or above the maximum it succeeds without writing
 * anything.
 */
using System;
using Zalrelor.Sherlock.Game.Component.Manager.Time;
using Zalrelor.Sherlock.Game.Controller.Options;
using Zalrelor.Sherlock.Game.Controller.SQLite;
using Zalrelor.Sherlock.Game.Model.Player;
using Zalrelor.Sherlock.Game.Service.SQLite.Table;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Service.SQLite.Consume
{
    public class SQLiteConsumeRestoreLivesTask : SQLiteConsumeTask<object>
    {
	    private IOptionsController _optionsController;
	    private ITimeManager _timeManager;
	    private PlayerData _playerData;

	    public SQLiteConsumeRestoreLivesTask([NotNull] ISQLiteController controller,
		    [NotNull] IOptionsController optionsController,
		    [NotNull] ITimeManager timeManager, 
		    [NotNull] ISQLiteTableTaskFactory tableTaskFactory, 
		    [NotNull] PlayerData playerData) : base(controller, tableTaskFactory)
	    {
		    if (optionsController == null) throw new ArgumentNullException(nameof(optionsController));
		    if (timeManager == null) throw new ArgumentNullException(nameof(timeManager));
		    if (playerData == null) throw new ArgumentNullException(nameof(playerData));
		    
		    _optionsController = optionsController;
		    _timeManager = timeManager;
		    _playerData = playerData;
	    }

	    protected override void DoExecute()
	    {
		    var maxLives = _optionsController.options.livesMax;
		    
		    // With livesMax 5 and 2 lives, lives becomes 5 and both fields are saved. With 5 or 7
		    // lives nothing changes and no save runs.
		    if (_playerData.lives < maxLives)
		    {
			    _playerData.lives = maxLives;
			    _playerData.livesRestore = _timeManager.currentTime;
			    SavePlayerParamsAndComplete(_tableTaskFactory, _playerData, "lives", "livesRestore");
		    }
			else
		    {
			    Succeed();
		    }
	    }

	    protected override void DoInterrupt() {}

	    protected override void DoManagedDispose()
	    {
		    _optionsController = null;
		    _timeManager = null;
		    _playerData = null;
	    }
    }
}
