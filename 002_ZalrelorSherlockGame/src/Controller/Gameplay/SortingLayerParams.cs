/*
 * Holds the sorting layer names used by gameplay and UI rendering as string constants. They are
 * grouped by area with " - " as separator: game and field backgrounds, element layers from
 * structure to cover, animations, UI and effects.
 */
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay
{
	public static class SortingLayerParams
	{

		/// <summary>
		/// Declaration order here sets no draw order. The order of sorting layers comes from the
		/// project's layer settings, where each name must exist with the same spelling and spacing.
		/// </summary>
		public const string DEFAULT_LAYER_NAME = "Default";

		//
		// Game
		//
		public const string GAMEPLAY_GAMEBG_LAYER_NAME = "Gameplay - GameBg";
		public const string GAMEPLAY_FIELDBG_LAYER_NAME = "Gameplay - FieldBg";

		/// <summary>
		/// The element layer names follow the board layers listed in the Structure, Substrate,
		/// MainLayer and Cover position index enums.
		/// </summary>
		public const string GAMEPLAY_STRUCTURE_LOWER_ELEMENTS_LAYER_NAME = "Gameplay - Structure - Lower - Elements";
		public const string GAMEPLAY_STRUCTURE_UPPER_ELEMENTS_LAYER_NAME = "Gameplay - Structure - Upper - Elements";
		public const string GAMEPLAY_SUBSTRATE_ELEMENTS_LAYER_NAME = "Gameplay - Substrate - Elements";
		public const string GAMEPLAY_MAIN_LAYER_ELEMENTS_LAYER_NAME = "Gameplay - MainLayer - Elements";
		public const string GAMEPLAY_COVER_ELEMENTS_LAYER_NAME = "Gameplay - Cover - Elements";

		public const string GAMEPLAY_ANIMATIONS_LAYER_NAME = "Gameplay - Animations";
		
		public const string UI_ELEMENTS_LAYER_NAME = "UI - Elements";
		public const string UI_ELEMENTS_ANIMATIONS_LAYER_NAME = "UI - Elements - Animations";
		
		public const string UI_WINDOWS_LAYER_NAME = "UI - Windows";

		/// <summary>
		/// Effect layers exist only for the substrate, main and cover layers, not for structures.
		/// </summary>
		public const string GAMEPLAY_SUBSTRATE_EFFECT_LAYER_NAME = "Gameplay - Substrate - Effect";
		public const string GAMEPLAY_MAIN_LAYER_EFFECT_LAYER_NAME = "Gameplay - MainLayer - Effect";
		public const string GAMEPLAY_COVER_EFFECT_LAYER_NAME = "Gameplay - Cover - Effect";
		
	}
}
