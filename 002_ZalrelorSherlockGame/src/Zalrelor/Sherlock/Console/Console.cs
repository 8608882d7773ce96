/*
 * Owns the in-game developer console. CreateAndAttach registers the command assembly with
 * DevConsole, spawns the console prefab and closes it, and disposal destroys that object. The
 * instance is published through the static SetInstance, separately from construction, and
 * SetApplication supplies the application that command classes reach through instance.app.
 * MarkAsDontDestroyOnLoad works only after CreateAndAttach has created the object.
 */
using System;
using JetBrains.Annotations;
using NotNullAttribute = JetBrains.Annotations.NotNullAttribute;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Model.Application;
using Zalrelor.Sherlock.Game.Controller.Entity;
using SickDev.CommandSystem;
using SickDev.DevConsole;
using System.Diagnostics.CodeAnalysis;

namespace Zalrelor.Sherlock.Console
{
	public class Console : 
		Zalrelor.UnityCoreLib.Core.Disposable, IConsole
	{
		const string INSTANCE_NAME = "Console";
		
		private static IConsole _instance;
		
		private IResourceManager _resourceManager = default;
		private IObjectManager _objectManager = default;
		private IApplication _application = default;
		private DevConsole _window = null;
		private object _console = default;
		
		[CanBeNull]
		public static IConsole instance => _instance;

		public static void SetInstance(IConsole value) => _instance = value;

		public Console(
			[NotNull] IResourceManager resourceManager,
			[NotNull] IObjectManager objectManager)
		{
			if (resourceManager == null)
				throw new ArgumentNullException(nameof(resourceManager));
			if (objectManager == null)
				throw new ArgumentNullException(nameof(objectManager));
			
			_resourceManager = resourceManager;
			_objectManager = objectManager;
		}

		public IApplication app => _application;

		[ExcludeFromCodeCoverage]
		public void CreateAndAttach()
		{
			// Registers the assembly that holds the console command classes, so DevConsole can
			// pick up their [Command] methods.
			DevConsoleAssembliesToRegister.Add(new []
			{
				typeof(Command.ConsoleCommand).Assembly.GetName().Name
			});
			
			var settings = DevConsole.settings;
			settings.fontSize = 14;
			// Keeping the console alive across scene loads is left to MarkAsDontDestroyOnLoad
			// instead.
			settings.dontDestroyOnLoad = false;

			var consolePrefab = _resourceManager.Load<UnityEngine.GameObject>(ConsolePrefabName.CONSOLE);
			UnityEngine.GameObject console;

			try
			{
				console = _objectManager.Instantiate(consolePrefab);
			}
			catch (Exception ex)
			{
				// If instantiation throws, the method returns after this warning with _console and
				// _window still null, so Show and Hide do nothing and MarkAsDontDestroyOnLoad
				// throws.
				Zalrelor.UnityCoreLib.Core.Logger.ULog.Warn("Console instantiate was failed: " + ex);
				return;
			}

			
			console.name = INSTANCE_NAME;
            
			_console = console;
			
			_window = console.GetComponent<DevConsole>();
			if (_window == null)
				Zalrelor.UnityCoreLib.Core.Logger.ULog.Error("Console window is null");
			
			// The console starts closed, and Show opens it.
			Hide();
		}

		public void SetApplication(IApplication value)
		{
			_application = value;
		}
		
		public void Show()
		{
			if (_window != null) _window.Open();
		}
		public void Hide()
		{
			if (_window != null) _window.Close();
		}

		public void MarkAsDontDestroyOnLoad(IEntityController entityController)
		{
			if (entityController == null)
				throw new ArgumentNullException(nameof(entityController));
			
			if (_console == null)
				throw new InvalidOperationException(
					"Console object hasn't been created yet! CreateAndAttach invocation is required!");

			entityController.DontDestroyOnLoad(_console);
		}

		protected override void DoManagedDispose()
		{
			Hide();

			// The object is destroyed only when both the manager and the object exist; the
			// remaining references are cleared either way.
			if (_objectManager != null && _console != null)
			{
				_objectManager.Destroy(_console);
				
				_objectManager = default;
				_console = default;
			}

			_window = default;
			_application = default;
			_resourceManager = default;
		}
	}
}
