/*
 * Lazily provides one shared overlay canvas and an EventSystem for debug widgets. The singleton
 * and the canvas accessors call CreateBaseElements. It reuses an EventSystem found in the scene or
 * creates one with a StandaloneInputModule, and it reuses a canvas named DEBUG_UI or builds a
 * screen-space overlay canvas. On every active scene change, the cached references are dropped and
 * rebuilt, so canvas and canvasTransform should be read again after a scene switch.
 */
using System.Diagnostics.CodeAnalysis;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Canvas = UnityEngine.Canvas;
using Object = UnityEngine.Object;

namespace Zalrelor.Sherlock.Debug
{
    [ExcludeFromCodeCoverage]
    public class DebugUI
    {
        public static DebugUI instance
        {
            get
            {
                // The first access creates the object and builds its UI elements straight away.
                if (_instance == null)
                {
                    _instance = new DebugUI();
                    _instance.CreateBaseElements();
                }

                return _instance;
            }
        }

        private static DebugUI _instance;

        private Canvas _canvas;
        private EventSystem _eventSystem;

        public Canvas canvas
        {
            get
            {
                // UnityEngine.Object compares equal to null once destroyed, so this check also
                // rebuilds after a scene unload has destroyed the canvas.
                if (_canvas == null)
                {
                    CreateBaseElements();
                }

                return _canvas;
            }
        }

        public RectTransform canvasTransform
        {
            get
            {
                if (_canvas == null)
                {
                    CreateBaseElements();
                }

                return _canvas.transform as RectTransform;
            }
        }

        private void CreateBaseElements()
        {
            if (_eventSystem == null)
            {
                _eventSystem = Object.FindObjectOfType<EventSystem>();
                if (_eventSystem == null)
                {
                    var eventSystem = new GameObject("EventSystem");
                    _eventSystem = eventSystem.AddComponent<EventSystem>();
                    eventSystem.AddComponent<StandaloneInputModule>();
                }
            }

            if (_canvas == null)
            {
                var canvases = Object.FindObjectsOfType<Canvas>();
                for (int i = 0, cnt = canvases.Length; i < cnt; i++)
                {
                    var c = canvases[i];
                    if (c.name == "DEBUG_UI")
                    {
                        _canvas = c;
                        break;
                    }
                }

                // If no canvas named DEBUG_UI is found, a new one is built; its GraphicRaycaster
                // is what lets UI on it receive pointer events.
                if (_canvas == null)
                {
                    var canvasGo = new GameObject("Canvas");
                    _canvas = canvasGo.AddComponent<Canvas>();
                    canvasGo.AddComponent<CanvasScaler>();
                    canvasGo.AddComponent<GraphicRaycaster>();

                    _canvas.renderMode = RenderMode.ScreenSpaceOverlay;
                }
            }

            // Removing the handler before adding it keeps exactly one subscription, however many
            // times this runs.
            SceneManager.activeSceneChanged -= SceneManagerOnActiveSceneChanged;
            SceneManager.activeSceneChanged += SceneManagerOnActiveSceneChanged;
        }

        private void SceneManagerOnActiveSceneChanged(Scene arg0, Scene scene)
        {
            // Clearing both references makes CreateBaseElements search the new scene instead of
            // keeping objects from the old one.
            _eventSystem = null;
            _canvas = null;
            
            CreateBaseElements();
        }
    }
}
