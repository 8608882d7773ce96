namespace Zalrelor.Sherlock.Debug
{
    /// <summary>
    /// Receives the button that closed a debug alert.
    /// </summary>
    public delegate void AlertResultCallBack(Alert.Result result);
}
