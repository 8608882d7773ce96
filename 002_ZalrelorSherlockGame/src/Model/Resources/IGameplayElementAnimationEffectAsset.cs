namespace Zalrelor.Sherlock.Game.Model.Resources
{
    /// <summary>
    /// Animation effect prefab of one gameplay element type.
    /// </summary>
    public interface IGameplayElementAnimationEffectAsset : IAsset
    {
    }
}
