/*
 * Turns a serialized object value back into an object.
 */
namespace Zalrelor.Sherlock.Game.Controller.Gameplay.Data
{
	public interface IDeserializator
	{
		object Deserialize(object value);
	}
}
