/*
 * Lists the tutorial kinds; Investigation has the implicit value 0 and Match3 has 1.
 */
namespace Zalrelor.Sherlock.Game.Controller.Tutorial
{
	public enum TutorialId
	{
		Investigation,
		Match3,
	}
}
