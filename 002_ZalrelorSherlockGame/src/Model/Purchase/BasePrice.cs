/*
 * Abstract base that exposes only an unsigned price value, which subclasses supply.
 */
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Model.Purchase
{
	public abstract class BasePrice
	{
		public abstract uint value { get; }
	}
}
