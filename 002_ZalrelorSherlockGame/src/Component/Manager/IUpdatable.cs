namespace Zalrelor.Sherlock.Game.Component.Manager
{
	/// <summary>
	/// Сущность, для которой необходимо вызывать <see cref="Update()"/>.
	/// </summary>
	public interface IUpdatable
	{
		/// <summary>
		/// Called once per frame by whatever the object is registered with.
		/// </summary>
		void Update();
	}
}
