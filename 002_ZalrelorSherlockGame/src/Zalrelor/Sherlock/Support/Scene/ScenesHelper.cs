/*
 * Builds asset-relative scene paths from fixed folder names. It searches the disk under
 * Assets/Scenes/Locations for location scenes, and it forms a fixed path for the main scene.
 */
using System.IO;
using System.Linq;
using Zalrelor.Sherlock.Support.Extension;
using UnityEngine;
using UnityDebug = UnityEngine.Debug;

namespace Zalrelor.Sherlock.Support.Scene {
    public static class ScenesHelper {
        private const string PATH_ASSETS = "Assets";
        private const string DIR_SCENES = "Scenes";
        private const string DIR_LOCATIONS = "Locations";
        private const string DS = "/";

        /// <summary>
        /// Returns asset-relative paths of every .unity file under Assets/Scenes/Locations,
        /// including subfolders. The full folder path below Locations is kept, so a
        /// scene at Locations/A/B/x.unity comes out as Assets/Scenes/Locations/A/B/x.unity.
        /// </summary>
        public static string[] SearchLocationScenes() {
            var dirModules = DIR_SCENES + DS + DIR_LOCATIONS;
            // In the editor, Application.dataPath is the project's Assets folder; GetFiles throws
            // if the Locations folder does not exist.
            var rootDir = new DirectoryInfo(Application.dataPath + DS + dirModules);
            var files = rootDir.GetFiles("*.unity", SearchOption.AllDirectories);
            var count = files.Length;
            var scenes = new string[count];
            for (var i = 0; i < count; ++i) {
                var file = files[i];
                // Cutting the root's length off the full name leaves the part below Locations;
                // backslashes become '/' so that Windows paths match Unity's asset path form.
                var relPath = file.FullName.Substring(rootDir.FullName.Length).TrimStart('\\', '/').Replace('\\', '/');
                scenes[i] = PATH_ASSETS + DS + dirModules + DS + relPath;
            }

            return scenes;
        }

        public static string GetMainScene() {
            return GetScenesPath("Main.unity");
        }

        private static string GetScenesPath(params string[] parts) {
            return PATH_ASSETS + DS + DIR_SCENES + DS + parts.Join(DS);
        }
    }
}
