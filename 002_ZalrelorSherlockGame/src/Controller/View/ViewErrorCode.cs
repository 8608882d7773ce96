/*
 * Error codes, and the domain string under which UITranslateTask and the move tasks report
 * failures.
 */
namespace Zalrelor.Sherlock.Game.Controller.View {
  public class ViewErrorCode {
    public const int UNKNOWN = 0;
    public const int VIEW_NOT_FOUND = 1;
    public const int UI_VIEW_NOT_FOUND = 2;
    public const int SCENE_VIEW_NOT_FOUND = 3;
    public const int TARGET_SCENE_OBJECT_NOT_FOUND = 4;

    public static readonly string domain = "Zalrelor.Sherlock.View";
  }
}
