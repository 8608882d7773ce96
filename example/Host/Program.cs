// The start example: does Unity's part for the game. It makes the scene's root objects, as the game's
// scene holds them, and runs the UnityEngine stand-in's frame loop until the launch is done.
using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Zalrelor.Sherlock.Game.Component;

namespace Sherlock.Example.Host
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            // The data that ships with the game is read from the repo; the writable folders stay under
            // SHERLOCK_UNITY_ROOT (by default in the user's local application data).
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("SHERLOCK_UNITY_DATA")))
                Environment.SetEnvironmentVariable("SHERLOCK_UNITY_DATA", DataFolder());

            // The scene object holding the references (its fields are filled as Unity would deserialize them).
            var references = new GameObject("InitReferenceProvider").AddComponent<InitReferenceProvider>();

            // The object with AppInitComponent, its reference provider field pointing at the object above.
            var app = new GameObject("App");
            app.SetActive(false);
            var appInit = app.AddComponent<AppInitComponent>();
            var field = (InitReferenceProviderField)typeof(AppInitComponent)
                .GetField("_referenceProvider", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(appInit);
            field.target = references;
            app.SetActive(true);

            EngineLoop.RunFrames(600);
            return 0;
        }

        private static string DataFolder([CallerFilePath] string programFile = "") =>
            Path.GetFullPath(Path.Combine(Path.GetDirectoryName(programFile), "..", "..", "002_ZalrelorSherlockGame", "Data"));
    }
}
