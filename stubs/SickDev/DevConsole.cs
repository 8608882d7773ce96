// Stand-in for the SickDev dev console: a small working replacement written from the calls that
// the game makes on it. The console component runs a typed line through the command registry,
// which is filled from the [Command] methods of the registered assemblies, and keeps what it
// printed.
using System;
using System.Collections.Generic;
using System.Linq;
using SickDev.CommandSystem;
using UnityEngine;

namespace SickDev.DevConsole
{
    /// <summary>The names of the assemblies whose commands the console loads.</summary>
    public static class DevConsoleAssembliesToRegister
    {
        private static readonly List<string> _names = new List<string>();

        public static IReadOnlyList<string> names => _names;

        public static void Add(string[] assemblyNames)
        {
            foreach (var name in assemblyNames)
                if (!_names.Contains(name)) _names.Add(name);
        }
    }

    public class Settings
    {
        public int fontSize = 12;
        public bool dontDestroyOnLoad = true;
    }

    /// <summary>
    /// The console window. Closed, it shows nothing; a line given to Execute runs whether it is open
    /// or not, as a line typed in it would.
    /// </summary>
    public class DevConsole : MonoBehaviour
    {
        public static Settings settings { get; } = new Settings();

        private CommandsManager _commands;
        private readonly List<string> _log = new List<string>();

        public bool isOpen { get; private set; }

        /// <summary>Each line that the console printed: the command typed, then its result or error.</summary>
        public IReadOnlyList<string> log => _log;

        private void Awake()
        {
            if (settings.dontDestroyOnLoad) DontDestroyOnLoad(gameObject);
        }

        public void Open()
        {
            isOpen = true;
        }

        public void Close()
        {
            isOpen = false;
        }

        /// <summary>Runs a typed line; what it returns, or why it failed, is printed.</summary>
        public void Execute(string line)
        {
            _log.Add("> " + line);
            try
            {
                var result = GetCommands().Execute(line);
                if (result != null) _log.Add(result.ToString());
            }
            catch (CommandSystemException e)
            {
                _log.Add(e.Message);
            }
            catch (Exception e)
            {
                _log.Add(e.ToString());
                Debug.LogException(e);
            }
        }

        private CommandsManager GetCommands()
        {
            if (_commands != null) return _commands;

            _commands = new CommandsManager();
            var assemblies = AppDomain.CurrentDomain.GetAssemblies();
            foreach (var name in DevConsoleAssembliesToRegister.names)
            {
                var assembly = assemblies.FirstOrDefault(a => a.GetName().Name == name);
                if (assembly != null) _commands.Load(assembly);
                else Debug.LogWarning("DevConsole: assembly not loaded: " + name);
            }

            return _commands;
        }
    }
}
