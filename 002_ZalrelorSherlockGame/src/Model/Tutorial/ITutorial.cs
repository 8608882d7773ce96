namespace Zalrelor.Sherlock.Game.Model.Tutorial
{
    /// <summary>
    /// Модель Tutorial.
    /// </summary>
    public interface ITutorial : IModel
    {
    }
}
