namespace Zalrelor.Sherlock.Debug
{
    /// <summary>
    /// Click handler of a debug button.
    /// </summary>
    public delegate void OnButtonClickHandler();
}
