/*
 * Collects sorting-layer names as string constants, grouped by "Gameplay - " or "UI - " prefixes;
 * effect layers add a Substrate, MainLayer or Cover part.
 */
namespace Zalrelor.Sherlock.Game.View
{
    public static class RendererSortingLayer
    {
        /// <summary>
        /// Values are matched as exact strings, so a spelling change here isn't checked by the
        /// compiler.
        /// </summary>
        public const string GAME_BG = "Gameplay - GameBg";
        public const string FIELD_VIEW = "Gameplay - FieldView";
        public const string FIELD_BG = "Gameplay - FieldBg";
        public const string ANIMATIONS = "Gameplay - Animations";
        public const string UI_ELEMENTS = "UI - Elements";
        public const string UI_WINDOWS = "UI - Windows";
        public const string SUBSTRATE_EFFECT = "Gameplay - Substrate - Effect";
        public const string MAIN_LAYER_EFFECT = "Gameplay - MainLayer - Effect";
        public const string COVER_EFFECT = "Gameplay - Cover - Effect";
    }
}
