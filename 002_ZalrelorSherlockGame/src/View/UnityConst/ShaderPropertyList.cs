/*
 * Shader property names, plus the integer ID of the color property, computed once when the class
 * is first used.
 */
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.UnityConst
{
    public static class ShaderPropertyList
    {
        public const string MAIN_TEXTURE = "_MainTex";
        public const string COLOR = "_Color";

        public static readonly int color = Shader.PropertyToID(COLOR);
    }
}
