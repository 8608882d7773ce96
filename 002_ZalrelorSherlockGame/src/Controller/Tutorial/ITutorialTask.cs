/*
 * A disposable tutorial task that carries the string id of its tutorial.
 */
using System;
using Zalrelor.UnityCoreLib.Task;

namespace Zalrelor.Sherlock.Game.Controller.Tutorial
{
	public interface ITutorialTask : ITask<object>, IDisposable
	{
		string tutorialId { get; }
	}
}
