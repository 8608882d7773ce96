namespace Zalrelor.Sherlock.Game.Component
{
	/// <summary>
	/// Игровой объект с основным компонентом.
	/// </summary>
	public interface IGameObject<out TComponent> : IGameObject where TComponent : class
	{
		TComponent component { get; }
	}
}
