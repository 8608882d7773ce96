/*
 * Gives startup code read-only access to five scene-level objects: the camera, the game, input and
 * user interface views, and the window prefab provider.
 */
using Zalrelor.Sherlock.Game.View.Camera;
using Zalrelor.Sherlock.Game.View.Gameplay;
using Zalrelor.Sherlock.Game.View.Input;
using Zalrelor.Sherlock.Game.View.UI;

namespace Zalrelor.Sherlock.Game.Component
{
	/// <summary>
	/// Scene references that startup code needs.
	/// </summary>
	public interface IInitReferenceProvider
	{
		IGameCamera gameCamera { get; }
		IGameView gameView { get; }
		IInputView inputView { get; }
		IUserInterfaceView userInterfaceView { get; }
		Window.IWindowPrefabProvider windowPrefabProvider { get; }
	}
}
