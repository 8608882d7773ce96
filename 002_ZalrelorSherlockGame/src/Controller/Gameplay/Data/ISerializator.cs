/*
 * Turns an object into a serialized object value.
 */
namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Data
{
	public interface ISerializator
	{
		object Serialize(object value);
	}
}
