namespace Zalrelor.Sherlock.Game.View.Character
{
    /// <summary>
    /// Изометрический персонаж с анимациями Mecanim.
    /// </summary>
    public interface IIsoCharacter3DView : IIsoCharacterView
    {
    }
}
