namespace Zalrelor.Sherlock.Game.Model.Resources
{
    /// <summary>
    /// Icon of one level goal.
    /// </summary>
    public interface IGoalIconAsset : IAsset
    {
    }
}
