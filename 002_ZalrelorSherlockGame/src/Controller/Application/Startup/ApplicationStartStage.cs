/*
 * Names startup stages, with None first; StartStagePass analytics events take these values.
 */
namespace Zalrelor.Sherlock.Game.Controller.Application.Startup
{
	public enum ApplicationStartStage
	{
		None,
		Launch,
		ShowProgress,
		MainAssetsLoaded,
		Auth,
		IntroPrepared,
		ChapterPreloaded,
		ShowMainLaunchScreen,
		RunInvestigation
	}
}
