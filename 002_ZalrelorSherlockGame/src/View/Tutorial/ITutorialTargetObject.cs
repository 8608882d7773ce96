/*
 * Bounds object that also reports a corner radius as a float.
 */
using Zalrelor.UnityCoreLib.Core;

namespace Zalrelor.Sherlock.Game.View.Tutorial
{
	public interface ITutorialTargetObject : IBoundsObject
	{
		float cornersRadius { get; }
	}
}
