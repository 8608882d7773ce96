/*
 * Converts an object to a non-null JSON string and parses a non-empty JSON string back into a
 * value of type TData.
 */
using JetBrains.Annotations;
using Zalrelor.Sherlock.Support.Attribute;

namespace Zalrelor.Sherlock.Game.Component.Manager
{
	public interface ISerializationManager
	{
		[NotNull] 
		string ToJson([NotNull] object obj);

		TData FromJson<TData>([NotNull, NotEmpty] string json);
	}
}
