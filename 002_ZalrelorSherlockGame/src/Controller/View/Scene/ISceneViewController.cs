/*
 * Scene view controller: Setup gives it a task factory, and InitScene sets up the scene. Callers
 * can add or remove scene-change callbacks, and view may be null.
 */
using Zalrelor.Sherlock.Game.View.Scene;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;
using System;

namespace Zalrelor.Sherlock.Game.Controller.View.Scene
{
	public interface ISceneViewController : IViewController
	{
		[CanBeNull]
		ISceneView view { get; }

		void Setup(
			[NotNull] ISceneViewTaskFactory taskFactory);

		void InitScene();

		void AddSceneDidChangeCallback(Action callbackAction);
		void RemoveSceneDidChangeCallback(Action callbackAction);
	}
}
