/*
 * Serializable pair of a symbol count and a text size; Delayed makes the Unity inspector commit
 * each edited value only when editing ends.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UI.Text
{
    [Serializable]
    [ExcludeFromCodeCoverage]
    public struct TextSizeSetup
    {
        [SerializeField]
        [UnityEngine.Delayed]
        public int symbolsCount;

        [SerializeField]
        [UnityEngine.Delayed]
        public int textSize;

        public TextSizeSetup(int symbolsCount, int textSize)
        {
            this.symbolsCount = symbolsCount;
            this.textSize = textSize;
        }
    }
}
