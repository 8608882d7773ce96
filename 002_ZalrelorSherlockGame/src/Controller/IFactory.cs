using System;

namespace Zalrelor.Sherlock.Game.Controller
{
	/// <summary>
	/// Base for factories; the owner disposes a factory when it is no longer needed.
	/// </summary>
	public interface IFactory : IDisposable
	{
	}
}
