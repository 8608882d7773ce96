/*
 * Holds the directory names used to lay out bundle content and formats the per-chapter folder name
 * from season and chapter numbers. The constants are only path segments; they are not combined
 * here.
 */
namespace Zalrelor.Sherlock.Game.Model.Resources
{
    public static class AssetDir
	{
		/// <summary>
		/// Root prefix of bundle content; the other constants are single segments without slashes.
		/// </summary>
		public const string BUNDLE_ASSETS_PATH = "Assets/BundlesContent/";

		public const string SCRIPTS = "Scripts";
		public const string LOCALIZATIONS = "Localizations";
		public const string EMOTIONS = "Emotions";
		public const string ICONS = "Icons";
		public const string LEVEL_DATA = "LevelData";
		// Common icons
		public const string ICONS_CHAPTERS = "Chapters";
		public const string PRODUCTS = "Products";
		public const string COIN_PACK = "CoinPack";
		public const string GAMEPLAY = "Gameplay";
		public const string GAME_BACKGROUND = "Backgrounds";
		public const string ACCUMULATIVE_BONUS_ICON = "AccBonus";
		public const string GOAL_ICON = "Goals";
		public const string BOOSTER_ICON = "Boosters";
		public const string COMBO_ICON = "Combo";
		public const string GAMEPLAY_ELEMENT = "Elements";
		public const string GAMEPLAY_ANIMATION = "Animations";
		/// <summary>
		/// Holds the same string as GAMEPLAY_ANIMATION.
		/// </summary>
		public const string ANIMATIONS = "Animations";
		public const string ANIMATIONS_STORY = "Story";
		public const string PRIZE_ICONS = "Prizes";
		// Comics
		public const string COMICS = "Comics";
		public const string DATA = "Data";
		// Main scene
		public const string UI = "UI";
		public const string IMAGES = "Images";
		public const string IMAGES_CHAPTERS = "Chapters";
		public const string IMAGES_WINDOWS = "Windows";

		public const string NEWSPAPER_HEADERS = "NewspaperHeaders";

		// Audio
		public const string SOUNDTRACK = "Soundtrack";
		public const string SFX = "SFX";

		// Videos
		public const string VIDEO = "Video";
		public const string VIDEO_INTRO = "Intro";

		// Prefabs
		public const string PREFABS = "Prefabs";

		// Locations
		public const string LOCATIONS = "Locations";

		/// <summary>
		/// D2 pads each number to at least two digits. Season 1 chapter 5 gives "s01c05"; season 12
		/// chapter 3 gives "s12c03"; values of 100 or more keep all their digits.
		/// </summary>
		private const string SEASON_AND_CHAPTER = "s{0:D2}c{1:D2}";
		
		public static string GetSeasonAndChapterDir(int season, int chapter)
		{
			return string.Format(SEASON_AND_CHAPTER, season, chapter);
		}
	}
}
