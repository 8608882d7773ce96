/*
 * Holds inspector-assigned references to the game view, input view, camera, user interface view
 * and window prefab provider, and exposes them as interfaces through IInitReferenceProvider.
 * Disposing clears every reference. InitReferenceProviderField lets another serialized object
 * point at this component in the inspector and read it as IInitReferenceProvider.
 */
using System;
using Zalrelor.Sherlock.Game.View;
using Zalrelor.Sherlock.Game.View.Camera;
using Zalrelor.Sherlock.Game.View.Gameplay;
using Zalrelor.Sherlock.Game.View.Input;
using Zalrelor.Sherlock.Game.View.UI;
using Zalrelor.UnityCoreLib.Core;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Component
{
	public class InitReferenceProvider : DisposableEntityBehaviour, IInitReferenceProvider
	{
		[SerializeField] private GameView _gameView;
		[SerializeField] private InputView _inputView;
		[SerializeField] private CameraBehaviour _gameCamera;
		[SerializeField] private UserInterfaceView _userInterfaceView;
		[SerializeField] private Window.WindowPrefabProvider _windowPrefabProvider;

		/// <summary>
		/// Each getter returns its serialized field as is, so it is null when the field was left
		/// unassigned in the inspector and after DoManagedDispose.
		/// </summary>
		public IGameCamera gameCamera => _gameCamera;
		public IGameView gameView => _gameView;
		public IInputView inputView => _inputView;
		public IUserInterfaceView userInterfaceView => _userInterfaceView;
		public Window.IWindowPrefabProvider windowPrefabProvider => _windowPrefabProvider;

        public override string ToString()
        {
            return "InitReferenceProvider{}";
        }

        protected override void DoManagedDispose()
        {
            _gameView = null;
            _inputView = null;
            _gameCamera = null;
            _userInterfaceView = null;
            _windowPrefabProvider = null;
        }
    }

    [Serializable]
	public class InitReferenceProviderField : SerializableField<InitReferenceProvider, IInitReferenceProvider>
	{ }
}
