namespace Zalrelor.Sherlock.Game.Model.Dialog
{
    /// <summary>
    /// Единица диалога.
    /// </summary>
    public interface IDialogUnit
    {
    }
}
