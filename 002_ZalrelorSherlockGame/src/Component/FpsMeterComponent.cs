/*
 * Draws an on-screen frames-per-second readout. Update accumulates each frame's rate, and a
 * coroutine started in Start averages and resets that total every frequency seconds. OnGUI draws
 * the latest text until a right click hides it.
 */
using System.Collections;
using Zalrelor.Sherlock.Game.View;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Component
{
    public class FpsMeterComponent : MonoBehaviour
    {
        public Rect startRect = new Rect(10, 10, 75, 30);
        public bool updateColor = true;
        public bool allowDrag = true;
        public float frequency = 0.5f;
        public int nbDecimal = 1;

        private float _accum = 0f;
        private int _frames = 0;
        private Color _color = Color.white;
        private string _sFps = string.Empty;
        private GUIStyle _style;
        private bool _hidden = false;

        private Object target => this;
        private bool isDestroyed => target == null;

        void Start()
        {
            StartCoroutine(Fps());
        }

        void Update()
        {
            // Adds this frame's rate scaled by time scale. At timeScale 1 and deltaTime 0.02 this
            // adds 50.
            _accum += Time.timeScale / Time.deltaTime;
            ++_frames;
        }

        IEnumerator Fps()
        {
            while (!isDestroyed)
            {
                // This is the average rate since the last tick. On the first tick, which runs in
                // Start before any Update, both values are zero, so 0/0 gives NaN, shown as 0.
                float fps = _accum / _frames;
                if (float.IsNaN(fps)) fps = 0;
                // nbDecimal 1 gives the format "f1", so 59.87 shows as 59.9.
                _sFps = fps.ToString("f" + Mathf.Clamp(nbDecimal, 0, 10));

                _color = (fps >= 30) ? Color.green : ((fps > 10) ? Color.red : Color.yellow);

                _accum = 0f;
                _frames = 0;

                yield return new WaitForSeconds(frequency);
            }
        }

        private void OnGUI()
        {
            if (_style == null)
            {
                _style = new GUIStyle(GUI.skin.label);
                _style.normal.textColor = Color.white;
                _style.alignment = TextAnchor.MiddleCenter;
            }

            var e = Event.current;
            // The right mouse button toggles visibility, and the averages keep updating while
            // hidden.
            if ((e.type == EventType.MouseDown) && (e.button == 1))
            {
                _hidden = !_hidden;
            }

            if (!_hidden)
            {
                _style.normal.textColor = updateColor ? _color : Color.white;
                GUI.Label(startRect, _sFps + " FPS", _style);
            }
        }
    }
}
