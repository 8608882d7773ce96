/*
 * Keeps the file extensions, without a leading dot, and maps each asset kind to one of them.
 * Asset.GetFullName adds the dot.
 */
namespace Zalrelor.Sherlock.Game.Model.Resources
{
	public static class AssetExtension
	{
		public const string TXT = "txt";
		public const string PNG = "png";
		public const string JPG = "jpg";
		public const string DATA = "data";
		public const string PREFAB = "prefab";
		public const string MP3 = "mp3";
		public const string MP4 = "mp4";

		public static string GetScriptExtension()
		{
			return TXT;
		}

		public static string GetEmotionExtension()
		{
			return PNG;
		}

		public static string GetIconExtension()
		{
			return PNG;
		}

		public static string GetChapterCoverExtension()
		{
			return PNG;
		}

		public static string GetLevelDataExtension()
		{
			return DATA;
		}

		public static string GetNewspaperLogoExtension()
		{
			return PNG;
		}

		public static string GetNewspaperArticleImage()
		{
			return PNG;
		}

		public static string GetImageTimerWindowCharacterExtension()
		{
			return PNG;
		}

		/// <summary>
		/// Comics pages use JPG, while covers, icons, logos and emotions use PNG.
		/// </summary>
		public static string GetComicsPageImage()
		{
			return JPG;
		}
	}
}
