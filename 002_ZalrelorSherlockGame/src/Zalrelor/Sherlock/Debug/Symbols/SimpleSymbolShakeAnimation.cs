/*
 * Rocks the object back and forth around its local z axis by speed degrees per frame. The
 * direction flips once _counter exceeds steps; since the check uses the value before the
 * increment, steps 5 flips on the seventh frame, so each swing lasts seven frames.
 */
using System.Diagnostics.CodeAnalysis;
using UnityEngine;

namespace Zalrelor.Sherlock.Debug.Symbols
{
    [ExcludeFromCodeCoverage]
    public class SimpleSymbolShakeAnimation : Zalrelor.Sherlock.Game.View.View
    {
        public float speed = 2f;
        public float steps = 5f;

        bool _reverce = false;
        int _counter = 0;
        public void Update()
        {
            if (_reverce)
            {
                transform.Rotate(Vector3.forward * speed, Space.Self);
            }
            else
            {
                transform.Rotate(Vector3.forward * -speed, Space.Self);
            }

            if (_counter++ > steps)
            {
                _counter = 0;
                _reverce = !_reverce;
            }
        }
    }
}
