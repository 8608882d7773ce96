/*
 * Detects and parses season-and-chapter tokens such as s01c05 inside a string, the two-digit form
 * LocalizationFileAsset produces for chapter files.
 */
using System.Text.RegularExpressions;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Core.Exception;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Model.Resources
{
  public static class SeasonChapterNameUtil
  {
    private const string SEASON_AND_CHAPTER_PATTERN = "s([0-9]{2})c([0-9]{2})";

    public static bool GetSeasonChapterStringParams(
        [NotNull, NotEmpty] string value, out int season, out int chapter)
    {
      if (string.IsNullOrEmpty(value))
        throw new ArgumentNullOrEmptyException("value", value);

      // Both outputs stay -1 when no token is found.
      season = -1;
      chapter = -1;
      
      // The token may sit anywhere in the string and only the first match counts. For example,
      // Level_s02c07_x yields season 2 and chapter 7.
      var matches = new Regex(SEASON_AND_CHAPTER_PATTERN).Matches(value);
      if (matches.Count > 0)
      {
        var matchGroups = matches[0].Groups;
        if (matchGroups.Count == 3)
        {
          season = int.Parse(matchGroups[1].Value);
          chapter = int.Parse(matchGroups[2].Value);

          return true;
        }
      }

      return false;
    }

    public static bool IsSeasonChapterString([NotNull, NotEmpty] string value)
    {
      int season;
      int chapter;
      return GetSeasonChapterStringParams(value, out season, out chapter);
    }
  }
}
