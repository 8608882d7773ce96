/*
 * Exposes pointer input as settable mouse down, up and click handlers, each given a position, a
 * screen position and the IView under the pointer. It also has two separate on/off switches, one
 * keyed by a holder object and the other by owner and reason.
 */
using System.Runtime.CompilerServices;

using JetBrains.Annotations;

using UnityEngine;

using Zalrelor.Sherlock.Game.Controller.View.Scene;
using Zalrelor.Sherlock.Game.View;
using Zalrelor.Sherlock.Game.View.Input;

namespace Zalrelor.Sherlock.Game.Controller.Input
{
	public interface IInputController : IController
	{
		OnMouseButtonActionHandler onMouseDown { get; set; }
		OnMouseButtonActionHandler onMouseUp   { get; set; }
		OnMouseButtonActionHandler onMouseClick { get; set; }
		bool enabled { get; }
		bool isEventInputEnabled { get; }

		void Setup([NotNull] IInputView inputView, [NotNull] ISceneViewController sceneViewController);
		void DisableInteraction(object holder);
		void EnableInteraction(object holder);
		/// <summary>
		/// When callerName is left out, the compiler fills in the calling member's name through
		/// CallerMemberName.
		/// </summary>
		void DisableEventInputInteraction(object owner, string reason, [CallerMemberName] string callerName = null);
		void EnableEventInputInteraction(object owner, string reason, [CallerMemberName] string callerName = null);
	}

	public delegate void OnMouseButtonActionHandler(Vector3 position, Vector3 screenPosition, IView viewUnderMouse);
}
