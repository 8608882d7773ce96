/*
 * Error domain and integer codes for dialog failures; every dialog task returns this domain as its
 * errorDomain, and ShowDialogLineTask fails with the panel and character codes.
 */
namespace Zalrelor.Sherlock.Game.Controller.Dialog
{
    public class DialogErrorCode
    {
        public static readonly string domain = "Zalrelor.Sherlock.Dialog";
        
        public const int UNKNOWN = 0;
        public const int DIALOG_UNIT_TASK_CREATION_FAILED = 1;
        public const int DIALOG_PANEL_NOT_FOUND = 2;
        public const int CURRENT_CHARACTER_NOT_FOUND = 3;

    }
}
