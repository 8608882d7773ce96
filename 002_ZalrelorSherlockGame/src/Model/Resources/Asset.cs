/*
 * Builds descriptors for the game's loadable files, each identified by a type, a base name, an
 * extension, an optional season and chapter, and an optional character uid. The static factory
 * methods check their inputs and fill in names and extensions from AssetExtension. Some return a
 * plain Asset; others return a subclass that computes its own name. The constructor enforces
 * non-empty name and extension for every asset, subclasses included. GetFullName joins name, an
 * optional subclass suffix and extension into a file name. Equals and GetHashCode use the same six
 * base values, so equal descriptors can serve as dictionary or cache keys.
 */
using System;
using System.ComponentModel;
using System.Text;
using Zalrelor.Sherlock.Game.Controller;
using Zalrelor.Sherlock.Game.Controller.Audio;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo;
using Zalrelor.Sherlock.Game.Controller.Localization;
using Zalrelor.Sherlock.Game.Controller.Video;
using Zalrelor.Sherlock.Game.Model.AccumulativeBonus;
using Zalrelor.Sherlock.Game.Model.Booster;
using Zalrelor.Sherlock.Game.Model.Chapter;
using Zalrelor.Sherlock.Game.Model.Character;
using Zalrelor.Sherlock.Game.Model.Gameplay;
using Zalrelor.Sherlock.Game.Model.Goal;
using Zalrelor.Sherlock.Game.Model.Goal.ElementGoal;
using Zalrelor.Sherlock.Game.Model.Prize;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Core;
using Zalrelor.UnityCoreLib.Core.Exception;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Model.Resources
{
	public class Asset : IAsset, IStringRepresentable
	{
		/// <summary>
		/// Separator that subclasses use to join name parts, as in CoinPackProductIconAsset where
		/// pid 7 gives "CoinPack_7".
		/// </summary>
		protected const string SEP = "_";

		private readonly AssetType _type;

		private readonly string _name, _ext;

		/// <summary>
		/// Season and chapter default to 0 for assets not tied to a chapter; Emotion also uses 0/0
		/// for emotions shared across chapters.
		/// </summary>
		private readonly ushort _season, _chapter;

		/// <summary>
		/// Null when the asset belongs to no character; the constructor rejects an empty string but
		/// accepts null.
		/// </summary>
		private readonly string _characterUid;

		public static ILocalizationFileAsset MainLocalization([NotNull] ILocale locale)
		{
			return new LocalizationFileAsset(locale);
		}

		public static ILocalizationFileAsset ChapterLocalization(ushort season, ushort chapter, [NotNull] Controller.Localization.ILocale locale)
		{
			return new LocalizationFileAsset(LocalizationFileType.Chapter, locale, season, chapter);
		}

		public static ILocalizationFileAsset ChapterOriginComicsLocalization(ushort season, ushort chapter, [NotNull] Controller.Localization.ILocale locale)
		{
			return new LocalizationFileAsset(LocalizationFileType.ChapterOriginComics, locale, season, chapter);
		}

		/// <summary>
		/// Every chapter cover has the same name, "ChapterCover", so only season and chapter tell
		/// two covers apart.
		/// </summary>
		public static IAsset ChapterCover(ushort season, ushort chapter)
		{
			return new Asset(AssetType.ChapterCover, "ChapterCover",
				AssetExtension.GetChapterCoverExtension(), season, chapter);
		}

		public static IAsset NewspaperLogo(string uid)
		{
			return new Asset(AssetType.NewspaperLogo, uid + "Logo",
				AssetExtension.GetNewspaperLogoExtension());
		}

		public static IAsset NewspaperArticleImage(ushort season, ushort chapter)
		{
			return new Asset(AssetType.NewspaperArticleImage, "NewspaperImg",
				AssetExtension.GetNewspaperArticleImage(), season, chapter);
		}

		public static IAsset OriginComicsPageImage(ushort season, ushort chapter, ushort pageNum)
		{
			// The page number is part of the name, so page 3 gives the full name "Origin_3.jpg".
			return new Asset(AssetType.OriginComicsPageImage, "Origin_" + pageNum,
				AssetExtension.GetComicsPageImage(), season, chapter);
		}

		public static IAsset OriginComicsData(ushort season, ushort chapter)
		{
			// Extension is written literally here instead of coming from
			// AssetExtension.GetScriptExtension, though both give "txt".
			return new Asset(AssetType.OriginComicsData, "origin", "txt", season, chapter);
		}

		public static IAsset KeyPointComicsPageImage(ushort season, ushort chapter, ushort pageNum)
		{
			return new Asset(AssetType.KeyPointComicsPageImage, "KeyPoint_" + pageNum,
				AssetExtension.GetComicsPageImage(), season, chapter);
		}

		public static IMissionIconAsset MissionIcon(ushort mission, ushort season, ushort chapter)
		{
			return new MissionIconAsset(mission, season, chapter);
		}

		public static IAsset NextChapterMissionIcon()
		{
			return new Asset(AssetType.NextChapterMission, "NextChapterMission", "png");
		}

		public static IAsset MainScript(ushort season, ushort chapter)
		{
			// A chapter's main script is the script named "script", giving the full name
			// "script.txt" under that season and chapter.
			return Script("script", season, chapter);
		}

		public static IAsset Script(string name, ushort season, ushort chapter)
		{
			return new Asset(AssetType.Script, name, AssetExtension.GetScriptExtension(), season, chapter);
		}

		[NotNull]
		public static ICoinPackProductIconAsset CoinPackIcon(ushort pid)
		{
			return new CoinPackProductIconAsset(pid);
		}

		[NotNull]
		public static ILevelDataAsset LevelData(int level, LevelDataLayer layer = LevelDataLayer.Default)
		{
			return new LevelDataAsset(layer, level);
		}

		/// <summary>
		/// Resolves an emotion image for a character. The emotionUid prefix decides whether the
		/// image belongs to the given chapter or is shared by all chapters.
		/// </summary>
		public static IAsset Emotion([NotNull] string emotionUid, [NotNull] ICharacter character, [NotNull] IChapter chapter)
		{
			if (string.IsNullOrEmpty(emotionUid))
			{
				throw new ArgumentNullOrEmptyException(nameof(emotionUid), emotionUid);
			}

			if (character == null)
			{
				throw new ArgumentNullException(nameof(character));
			}

			if (chapter == null)
			{
				throw new ArgumentNullException(nameof(chapter));
			}

			// A null uid passes this check; only an empty one is rejected here, matching the
			// constructor's rule for characterUid.
			if (character.uid == string.Empty)
			{
				throw new ArgumentException("Character have empty uid.", nameof(character));
			}

			ushort season, chapterNum;
			string emotionName;

			// The same prefix check as AssetUtil.IsSpecEmotionName. For "spec:angry" in season 1
			// chapter 4, the result has name "angry", season 1 and chapter 4.
			if (emotionUid.StartsWith("spec:"))
			{
				season = chapter.season;
				chapterNum = chapter.num;
				emotionName = emotionUid.Substring("spec:".Length);
			}
			else
			{
				// Without the prefix, season and chapter stay 0, so "angry" yields one asset
				// shared by every chapter for that character.
				season = 0;
				chapterNum = 0;
				emotionName = emotionUid;
			}

			return new Asset(AssetType.Emotion,
				emotionName, AssetExtension.GetEmotionExtension(), season, chapterNum, character.uid);
		}

		[NotNull]
		public static IGameBackgroundAsset GameBackground()
		{
			return new GameBackgroundAsset();
		}

		public static IIconByIdAsset Icon(IconAssetType iconType, int iconId)
		{
			return new IconByIdAsset(iconType, iconId);
		}

		[NotNull]
		public static IComboIconAsset ComboIcon(ComboType type)
		{
			return new ComboIconAsset(type);
		}

		[NotNull]
		public static IIconAsset BoosterIcon(BoosterType boosterType, ImageSize size = ImageSize.Large)
		{
			// Both undefined values and None are rejected; the icon name is the enum member's
			// name.
			if (!Enum.IsDefined(typeof(BoosterType), boosterType) || boosterType == BoosterType.None)
				throw new InvalidEnumArgumentException(nameof(boosterType), (int)boosterType, typeof(BoosterType));

			return new IconAsset(IconAssetType.Booster, boosterType.ToString(), size, true);
		}

		[NotNull]
		public static IBoosterAsset BoosterImage(BoosterType boosterType)
		{
			// The name is the booster's enum name plus "Img". BoosterAsset validates the enum only
			// after the base constructor has run.
			return new BoosterAsset(boosterType, AssetType.BoosterImage, boosterType + "Img");
		}

		[NotNull]
		public static IGoalIconAsset GoalIcon([NotNull] IGoal goal)
		{
			if (goal == null)
			{
				throw new ArgumentNullException(nameof(goal));
			}

			return new GoalIconAsset(goal);
		}

		[NotNull]
		public static IIconAsset AccumulativeBonusIcon(AccumulativeBonusType type, ImageSize size = ImageSize.Large)
		{
			if (!Enum.IsDefined(typeof(AccumulativeBonusType), type) || type == AccumulativeBonusType.None)
				throw new InvalidEnumArgumentException(nameof(type), (int)type, typeof(AccumulativeBonusType));

			return new IconAsset(IconAssetType.AccumulativeBonus, type.ToString(), size, true);
		}

		[NotNull]
		public static IGameplayElementAsset GameplayElement(ElementType type)
		{
			// A size of (1,1) adds no size suffix to the element's name.
			return new GameplayElementAsset(type, ComboType.None, UnityEngine.Vector2Int.one);
		}

		[NotNull]
		public static IGameplayElementAsset GameplayElement(ElementType type, UnityEngine.Vector2Int size)
		{
			return new GameplayElementAsset(type, ComboType.None, size);
		}

		[NotNull]
		public static IGameplayElementAsset GameplayElement(ComboType comboType)
		{
			// Combo elements are named after the combo type, not after ElementType.Combo.
			return new GameplayElementAsset(ElementType.Combo, comboType, UnityEngine.Vector2Int.one);
		}

		[NotNull]
		public static IGameplayElementAnimationEffectAsset GameplayElementAnimationEffect(ElementType type)
		{
			return new GameplayElementAnimationEffectAsset(type);
		}

		[NotNull]
		public static IAsset GameplayAnimation(AnimationId animationId)
		{
			// Both overloads use the GameplayAnimation type and the prefab extension. An
			// AnimationId and a GameplayPrefabId with the same member name therefore give equal
			// assets.
			return new Asset(AssetType.GameplayAnimation, animationId.ToString(), AssetExtension.PREFAB);
		}

		[NotNull]
		public static IAsset GameplayAnimation(GameplayPrefabId prefabId)
		{
			return new Asset(AssetType.GameplayAnimation, prefabId.ToString(), AssetExtension.PREFAB);
		}

		[NotNull]
		public static IAsset GetPrizeIcon([NotNull] IPrize prize)
		{
			if (prize == null)
			{
				throw new ArgumentNullException(nameof(prize));
			}

			var prizeType = prize.type;
			// The enum is validated before the switch, so None and undefined values throw
			// InvalidEnumArgumentException, not ArgumentOutOfRangeException.
			if (!Enum.IsDefined(typeof(PrizeType), prizeType) || prizeType == PrizeType.None)
				throw new InvalidEnumArgumentException(nameof(prize), (byte)prizeType, typeof(PrizeType));

			// Only Coins and Booster produce an icon. For Booster, itemId is cast to BoosterType,
			// and BoosterIcon then rejects undefined values and None.
			switch (prize.type)
			{
				case PrizeType.Coins:
					return new PrizeIconAsset("Coins");
				case PrizeType.Booster:
					return BoosterIcon((BoosterType)prize.itemId);
				case PrizeType.Lives:
				case PrizeType.Stars:
					throw new ArgumentOutOfRangeException(nameof(type));
				default:
					throw new ArgumentOutOfRangeException(nameof(type));
			}
		}

		// Timer window

		public static IAsset GetTimerWindowCharacterImage(ushort missionNum, ushort season, ushort chapter)
		{
			return new TimerWindowCharacterImageAsset(missionNum, season, chapter);
		}

		// Audio
		[NotNull]
		public static IAudioAsset Soundtrack(int trackNum, bool isLocation)
		{
			// Soundtracks are always requested as MPEG, which AudioAsset maps to the "mp3"
			// extension.
			return new AudioAsset(trackNum, isLocation, UnityEngine.AudioType.MPEG);
		}

		[NotNull]
		public static IAudioAsset SoundEffect(Controller.Audio.SoundEffect soundEffect)
		{
			return new AudioAsset(soundEffect, UnityEngine.AudioType.MPEG);
		}

		[NotNull]
		public static IVideoClipAsset IntroVideo(Language language, VideoResolution resolution, bool isTemporaryDownloaded = false)
		{
			return new VideoClipAsset(language, "Intro", resolution, isTemporaryDownloaded);
		}

		// Location
		public static IAsset LocationTimeMarker()
		{
			return new LocationTimerMarkerAsset();
		}

		// Scenes, windows

		public static IAsset UIPrefab([NotNull, NotEmpty] string name)
		{
			return new UIPrefabAsset(name);
		}

		// Sprite

		public static ISpiteInLocalizedSheetAsset LocalizedSprite([NotNull, NotEmpty] string spriteName, [NotNull] string atlasName, [NotNull] string atlasPath, Language language)
		{
			return new SpiteInLocalizedSheetAsset(spriteName, atlasName, atlasPath, language);
		}

		/// <summary>
		/// Throws on an undefined type, a null or empty name or extension, or an empty
		/// characterUid. Subclasses reach this through base(...), so their computed names must be
		/// non-empty.
		/// </summary>
		public Asset(AssetType type, [NotNull] string name,
			[NotNull] string ext, ushort season = 0, ushort chapter = 0, string characterUid = null)
		{
			if (!Enum.IsDefined(typeof(AssetType), type))
			{
				throw new ArgumentException("type is not exists in AssetType.", nameof(type));
			}

			if (string.IsNullOrEmpty(name))
			{
				throw new ArgumentNullOrEmptyException(nameof(name), name);
			}

			if (string.IsNullOrEmpty(ext))
			{
				throw new ArgumentNullOrEmptyException(nameof(ext), ext);
			}

			// Written as string.Empty.Equals so a null characterUid is not dereferenced and stays
			// allowed.
			if (string.Empty.Equals(characterUid))
			{
				throw new ArgumentException("characterUid can't be empty.", nameof(characterUid));
			}

			_type = type;
			_name = name;
			_ext = ext;
			_season = season;
			_chapter = chapter;
			_characterUid = characterUid;
		}

		public AssetType type
		{
			get { return _type; }
		}

		[NotNull]
		public string name
		{
			get { return _name; }
		}

		[NotNull]
		public string ext
		{
			get { return _ext; }
		}

		public ushort season
		{
			get { return _season; }
		}

		public ushort chapter
		{
			get { return _chapter; }
		}

		public string characterUid
		{
			get { return _characterUid; }
		}

		/// <summary>
		/// For an Asset named "ChapterCover" with extension "png", this returns "ChapterCover.png".
		/// Subclasses can insert text before the dot by overriding AddExtraSuffixToName.
		/// </summary>
		public virtual string GetFullName()
		{
			var sb = new StringBuilder(name);

			AddExtraSuffixToName(sb);

			sb.Append(".");
			sb.Append(ext);
			
			return sb.ToString();
		}

		/// <summary>
		/// Equality compares only the six base values. Fields added by subclasses, such as an audio
		/// type or a booster type, play no part.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (!(obj is Asset))
			{
				return false;
			}

			var a = (Asset)obj;
			return type == a.type && name == a.name && ext == a.ext && season == a.season && chapter == a.chapter
				   && characterUid == a.characterUid;
		}

		public override int GetHashCode()
		{
			// XOR of the same values that Equals compares, so equal assets always get equal hash
			// codes.
			var hashCode = type.GetHashCode() ^ name.GetHashCode() ^ ext.GetHashCode()
						   ^ season.GetHashCode() ^ chapter.GetHashCode();
			// A null characterUid contributes nothing, in line with Equals, which treats two null
			// uids as equal.
			if (characterUid != null)
			{
				hashCode ^= characterUid.GetHashCode();
			}

			return hashCode;
		}

		public override string ToString()
		{
			return "Asset{type=" + type + ", " +
				   "name=" + name + ", ext=" + ext + ", season=" + season + ", chapter=" + chapter +
				   ", characterUid=" + (characterUid ?? "null") + "}";
		}

		/// <summary>
		/// Empty by default; an override appends text to the name before GetFullName adds the dot
		/// and extension.
		/// </summary>
		protected virtual void AddExtraSuffixToName(StringBuilder stringBuilder)
		{
		}
	}
}
