/*
 * Base for disposable controllers, exposing whether their setup has completed.
 */
using System;

namespace Zalrelor.Sherlock.Game.Controller
{
	public interface IController : IDisposable
	{
		bool isSetupCompeted { get; }
	}
}
