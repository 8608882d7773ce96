/*
 * Turns an asset description into the location it is loaded from. GetPath switches on asset.type
 * and hands the asset's full name, plus its season, chapter, character or atlas sub-path where
 * needed, to a private builder for that kind. The builders produce one of four roots: the
 * streaming assets path, an Assets/BundlesContent/ project path, a remote URL built from the
 * options' assets base URL, or the temporary data path for downloaded video. A type with no case
 * leaves the path null, and GetPath reports that as an ArgumentException.
 */
using System;
using JetBrains.Annotations;

using Zalrelor.UnityCoreLib.Core;
using Zalrelor.Sherlock.Game.Controller.Options;
using Zalrelor.Sherlock.Game.Component.Manager;

namespace Zalrelor.Sherlock.Game.Model.Resources
{
  public class PathResolver : Disposable, IPathResolver
  {
    /// <summary>
    /// Inserted between the options' base URL and the asset path, so a base URL B gives B +
    /// Remote/Comics/... for comics pages.
    /// </summary>
    private const string REMOTE_URL_PART = "Remote/";

    private const string SEP = "/";

    /// <summary>
    /// Both dependencies are nulled in DoManagedDispose, so builders that read them only work
    /// before disposal.
    /// </summary>
    private IOptionsController _optionsController;
    private IApplicationManager _applicationManager;

    public PathResolver(
        [NotNull] IOptionsController optionsController,
        [NotNull] IApplicationManager applicationManager)
    {
      if (optionsController == null)
        throw new ArgumentNullException("optionsController");
      if (applicationManager == null)
        throw new ArgumentNullException("applicationManager");

      _optionsController = optionsController;
      _applicationManager = applicationManager;
    }

    public override string ToString()
    {
      return "PathResolver{}";
    }

    public string GetPath(IAsset asset)
    {
      if (asset == null)
        throw new ArgumentNullException("asset");

      // Stays null for asset types without a case, so the check after the switch catches them.
      string path = null;

      switch (asset.type)
      {
        case AssetType.LocalizationFile:
          // The as cast yields null when the asset does not implement the expected interface; the
          // builder turns that into an ArgumentException.
          path = GetLocalizationPath(asset as ILocalizationFileAsset);
          break;

        case AssetType.Script:
          path = GetScriptDir(asset.GetFullName(), asset.season, asset.chapter);
          break;

        case AssetType.Emotion:
          path = GetEmotionDir(asset.GetFullName(), asset.characterUid, asset.season, asset.chapter);
          break;

        case AssetType.MissionIcon:
        // Mission icons and chapter covers share the per-chapter icon folder.
        case AssetType.ChapterCover:
          path = GetIconDir(asset.GetFullName(), asset.season, asset.chapter);
          break;

        case AssetType.NextChapterMission:
          // Uses the Chapters icon folder with no season or chapter subfolder.
          path = GetCommonChaptersIconDir(asset.GetFullName());
          break;

        case AssetType.CoinPackIcon:
          path = GetProductCoinPackIconDir(asset.GetFullName());
          break;

        case AssetType.GameBackground:
          path = GetGameBackgroundDir(asset.GetFullName());
          break;

        case AssetType.LevelData:
          path = GetLevelDataDir(asset.GetFullName());
          break;

        case AssetType.GoalIcon:
          path = GetGoalIconDir(asset.GetFullName());
          break;

        case AssetType.PrizeIcon:
          path = GetPrizeIconDir(asset.GetFullName());
          break;

        case AssetType.Icon:
          // The folder here depends on iconType, not on the asset name.
          path = GetIconDir(asset as IIconAsset);
          break;

        case AssetType.BoosterImage:
          path = GetBoosterImageDir(asset.GetFullName());
          break;

        case AssetType.NewspaperLogo:
          path = GetNewspaperLogoDir(asset.GetFullName());
          break;

        case AssetType.OriginComicsPageImage:
        case AssetType.KeyPointComicsPageImage:
          path = GetComicsPageImageDir(asset.GetFullName(), asset.season, asset.chapter);
          break;

        case AssetType.OriginComicsData:
          path = GetDataByChapterPath(asset.GetFullName(), asset.season, asset.chapter);
          break;

        case AssetType.ComboIcon:
          path = GetComboIconDir(asset.GetFullName());
          break;

        case AssetType.NewspaperArticleImage:
        case AssetType.TimerWindowCharacterImage:
          path = GetUIImageByChapterDir(asset.GetFullName(), asset.season, asset.chapter);
          break;

        case AssetType.GameplayElement:
        case AssetType.GameplayElementAnimationEffect:
          path = GetGameplayElementDir(asset.GetFullName());
          break;

        case AssetType.GameplayAnimation:
          path = GetGameplayAnimationDir(asset.GetFullName());
          break;

        case AssetType.AudioClip:
          // Picks the soundtrack or the sound effects folder. An audio-typed asset without
          // IAudioAsset throws here instead of falling through to the generic error.
          var audioAsset = asset as IAudioAsset;
          if (audioAsset != null)
          {
            path = audioAsset.isSoundtrack
                ? GetSoundtrackDir(asset.GetFullName())
                : GetSoundEffectDir(asset.GetFullName());
          }
          else
          {
            throw new ArgumentException("Invalid argument type, expected: IAudioAsset", "asset");
          }

          break;

        case AssetType.LocationTimerMarker:
          path = GetLocationTimeMarkerDir(asset.GetFullName());
          break;

        case AssetType.VideoClip:
          // Whether the video was downloaded decides between a remote URL and a local temporary
          // file.
          path = GetVideoAssetPath(asset as IVideoClipAsset);
          break;

        case AssetType.UILocalizedImage:
          path = GetUISpriteSheetPath(asset as ISpiteInLocalizedSheetAsset);
          break;
        case AssetType.UIPrefab:
          path = GetUIPrefabDir(asset.GetFullName());
          break;
      }

      // Reached for every type the switch does not handle.
      if (path == null)
        throw new ArgumentException($"There is no way to build a path for {asset.type}", "asset");

      return path;
    }

    protected override void DoManagedDispose()
    {
      _applicationManager = null;
      _optionsController = null;
    }

    private string GetIconDir(IIconAsset asset)
    {
      if (asset == null)
      {
        throw new ArgumentException("Invalid argument type, expected: IIconByIdAsset", "asset");
      }

      string dirName;
      // Community uses the enum name as its folder, so name N gives
      // Assets/BundlesContent/Icons/Community/N. Booster gives Icons/Gameplay/Boosters/N.
      switch (asset.iconType)
      {
        case IconAssetType.Community:
          dirName = asset.iconType.ToString();
          break;
        case IconAssetType.Booster:
          dirName = "Gameplay/Boosters";
          break;
        case IconAssetType.AccumulativeBonus:
          dirName = "Gameplay/AccBonus";
          break;
        default:
          // Any other icon type fails with InvalidOperationException rather than
          // ArgumentException.
          throw new InvalidOperationException(
            $"Unhandled icon asset type <{asset.iconType}>");
      }

      return GetIconDir(dirName + SEP + asset.GetFullName());
    }

    private string GetLocalizationPath(ILocalizationFileAsset asset)
    {
      if (asset == null)
      {
        throw new ArgumentException("Invalid argument type, expected: ILocalizationFileAsset", "asset");
      }

      var result = _applicationManager.streamingAssetsPath + "/Localizations/";
      // Season 0 marks the main file, which sits directly in Localizations/. Chapter files go in
      // the subfolder built by AssetDir.
      if (asset.season > 0)
        result += AssetDir.GetSeasonAndChapterDir(asset.season, asset.chapter) + "/";

      return result + asset.GetFullName();
    }

    private string GetScriptDir(string fullName, int season, int chapter)
    {
      return _applicationManager.streamingAssetsPath + "/Scripts/" +
          AssetDir.GetSeasonAndChapterDir(season, chapter) + "/" + fullName;
    }

    private string GetEmotionDir(string fullName, string characterUid, int season, int chapter)
    {
      // Emotions are grouped per character, with an optional chapter subfolder under the same
      // season-0 rule as localization.
      var result = "Assets/BundlesContent/Emotions/" + characterUid + "/";

      if (season > 0)
      {
        result += AssetDir.GetSeasonAndChapterDir(season, chapter) + "/";
      }

      return result + fullName;
    }

    private string GetProductCoinPackIconDir(string fullName)
    {
      // Nested prefixes add up, so name N gives Assets/BundlesContent/Icons/Products/CoinPack/N.
      return GetProductIconDir("CoinPack/" + fullName);
    }

    private string GetProductIconDir(string fullName)
    {
      return GetIconDir("Products/" + fullName);
    }

    /// <summary>
    /// Common root for every icon builder in this class.
    /// </summary>
    private string GetIconDir(string fullName)
    {
      return "Assets/BundlesContent/" + "Icons/" + fullName;
    }

    private string GetIconDir(string fullName, int season, int chapter)
    {
      return GetIconDir(
          "Chapters/" + AssetDir.GetSeasonAndChapterDir(season, chapter) + "/" + fullName);
    }

    private string GetCommonChaptersIconDir(string fullName)
    {
      return GetIconDir("Chapters/" + fullName);
    }

    private string GetGameBackgroundDir(string fullName)
    {
      return _applicationManager.streamingAssetsPath + "/Gameplay/Backgrounds/" + fullName;
    }

    private string GetBoosterImageDir(string fullName)
    {
      return _applicationManager.streamingAssetsPath + "/UI/Images/Boosters/" + fullName;
    }

    private string GetComicsPageImageDir(string fullName, ushort season, ushort chapter)
    {
      // Comics pages are fetched remotely, so the path is base URL + Remote/Comics/ +
      // season-and-chapter folder + / + full name.
      return GetRemoteAssetUrl("Comics/" + AssetDir.GetSeasonAndChapterDir(season, chapter) + "/") + fullName;
    }

    private string GetDataByChapterPath(string fullName, ushort season, ushort chapter)
    {
      return _applicationManager.streamingAssetsPath + "/Data/"
          + AssetDir.GetSeasonAndChapterDir(season, chapter) + "/" + fullName;
    }

    private string GetNewspaperLogoDir(string fullName)
    {
      return _applicationManager.streamingAssetsPath + "/UI/Windows/NewspaperHeaders/" + fullName;
    }

    private string GetUIImageByChapterDir(string fullName, ushort season, ushort chapter)
    {
      return "Assets/BundlesContent/UI/Images/Chapters/" +
          AssetDir.GetSeasonAndChapterDir(season, chapter) + "/" + fullName;
    }

    private string GetComboIconDir(string fullName)
    {
      return GetIconDir("Gameplay/Combo/" + fullName);
    }

    private string GetLevelDataDir(string fullName)
    {
      return _applicationManager.streamingAssetsPath + "/LevelData/" + fullName;
    }

    private string GetGoalIconDir(string fullName)
    {
      return GetIconDir("Gameplay/Goals/" + fullName);
    }

    private string GetPrizeIconDir(string fullName)
    {
      return GetIconDir("Prizes/" + fullName);
    }

    private string GetSoundtrackDir(string fullName)
    {
      return "Assets/BundlesContent/Soundtrack/" + fullName;
    }

    private string GetSoundEffectDir(string fullName)
    {
      return "Assets/BundlesContent/SFX/" + fullName;
    }

    /// <summary>
    /// Elements and their animation effects share this folder.
    /// </summary>
    private string GetGameplayElementDir(string name)
    {
      return "Assets/BundlesContent/" + "Prefabs/" + "Gameplay/Elements/" + name;
    }

    private string GetGameplayAnimationDir(string name)
    {
      return "Assets/BundlesContent/" + "Prefabs/" + "Gameplay/Animations/" + name;
    }

    private string GetLocationTimeMarkerDir(string name)
    {
      return
          $"Assets/BundlesContent/Prefabs/UI/Locations/{name}";
    }

    private string GetUIPrefabDir(string name)
    {
      // No subfolder is added, so any folder below BundlesContent must be part of the asset's full
      // name.
      return
        $"Assets/BundlesContent/{name}";
    }

    private string GetVideoAssetPath(IVideoClipAsset asset)
    {
      if (asset == null)
      {
        throw new ArgumentException("Invalid argument type, expected: IVideoClipAsset", "asset");
      }

      var fullName = asset.GetFullName();
      // A video that is not downloaded resolves to base URL + Remote/Video/<name>/<full name>. A
      // downloaded one resolves to <temporary data path>/Video/<full name>, without the name
      // folder.
      if (!asset.isTemporaryDownloaded)
        return GetVideoAssetDir(asset.name, fullName);

      return GetTemporaryVideoPath(fullName);
    }

    private string GetVideoAssetDir(string name, string fullName)
    {
      return GetRemoteAssetUrl($"Video/{name}/") + fullName;
    }

    private string GetTemporaryVideoPath(string fileName)
    {
      return
        $"{_applicationManager.temporaryDataPath}/Video/{fileName}";
    }

    /// <summary>
    /// Atlas sub-path S with name N gives Assets/BundlesContent/UI/S/N.
    /// </summary>
    private string GetUISpriteSheetPath(string subPath, string fullName)
    {
      return "Assets/BundlesContent/" +
          "UI/" + subPath + SEP + fullName;
    }

    private string GetUISpriteSheetPath(ISpiteInLocalizedSheetAsset asset)
    {
      if (asset == null)
      {
        throw new ArgumentException("Invalid argument type, expected: ISpriteInSheetAsset", "asset");
      }

      return GetUISpriteSheetPath(asset.atlasSubPath, asset.GetFullName());
    }

    private string GetRemoteAssetUrl(string assetPath)
    {
      // Reads the options on every call instead of caching the base URL.
      return _optionsController.options.assetsBaseUrl + REMOTE_URL_PART + assetPath;
    }
  }
}
