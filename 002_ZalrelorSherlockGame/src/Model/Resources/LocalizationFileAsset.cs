/*
 * Describes a localization text file for a locale: either the main file, named sherlock, or a
 * per-chapter file named from season and chapter. Both public constructors choose the name and
 * pass it to the protected one. That constructor hands locale.language to the LocalizedAsset base
 * and checks the file type.
 */
using System;
using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.Controller.Localization;

namespace Zalrelor.Sherlock.Game.Model.Resources
{
  public class LocalizationFileAsset : LocalizedAsset, ILocalizationFileAsset
  {
    /// <summary>
    /// Season and chapter are zero-padded to two digits, so season 1, chapter 5 gives s01c05.
    /// </summary>
    private const string NAME_BY_CHAPTER = "s{0:D2}c{1:D2}";

    private LocalizationFileType _fileType;
    private ILocale _locale;

    public LocalizationFileType fileType => _fileType;
    public ILocale locale => _locale;

    public LocalizationFileAsset([NotNull] ILocale locale)
        : this(LocalizationFileType.Main, "sherlock", locale) { }

    /// <summary>
    /// Only Chapter and ChapterOriginComics are accepted here; GetNameByChapter throws for any
    /// other type.
    /// </summary>
    public LocalizationFileAsset(LocalizationFileType fileType, [NotNull] ILocale locale,
        ushort season, ushort chapter)
        : this(fileType, GetNameByChapter(fileType, season, chapter), locale, season, chapter) { }

    protected LocalizationFileAsset(
        LocalizationFileType fileType,
        [NotNull] string name,
        [NotNull] ILocale locale,
        ushort season = 0, ushort chapter = 0
    )
        : base(AssetType.LocalizationFile, locale.language, name, "txt", season, chapter)
    {
      if (locale == null)
        throw new ArgumentNullException("locale");

      // None and values outside the enum are both rejected.
      if (!Enum.IsDefined(typeof(LocalizationFileType), fileType) || fileType == LocalizationFileType.None)
        throw new System.ComponentModel.InvalidEnumArgumentException("fileType", (int) fileType,
            typeof(LocalizationFileType));

      _fileType = fileType;
      _locale = locale;
    }

    private static string GetNameByChapter(LocalizationFileType fileType, ushort season, ushort chapter)
    {
      if (fileType != LocalizationFileType.ChapterOriginComics && fileType != LocalizationFileType.Chapter)
      {
        throw new ArgumentOutOfRangeException("fileType", "Must be localization file by chapter");
      }

      var result = string.Format(NAME_BY_CHAPTER, season, chapter);

      // Origin comics files take a suffix, so season 1, chapter 5 gives s01c05_origin.
      if (fileType == LocalizationFileType.ChapterOriginComics)
        result += "_origin";

      return result;
    }
  }
}
