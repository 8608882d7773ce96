using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Model.Resources
{
  /// <summary>
  /// Тип локализационного файла.
  /// </summary>
  public enum LocalizationFileType
  {
    /// <summary>
    /// Unset value; a real file type is Main, Chapter or ChapterOriginComics.
    /// </summary>
    None,
    Main,
    Chapter,
    ChapterOriginComics
  }
}
