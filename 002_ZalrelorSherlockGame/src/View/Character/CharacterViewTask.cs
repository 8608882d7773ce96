using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Controller.Character;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;

namespace Zalrelor.Sherlock.Game.View.Character
{
	/// <summary>
	/// Base class for character view tasks.
	/// </summary>
	public abstract class CharacterViewTask<TResultData> : ViewTask<TResultData> where TResultData : class
	{
		/// <summary>
		/// Creates an instance of <see cref="CharacterViewTask"/>.
		/// </summary>
		/// <param name="coroutineRunner">It can be null if you do not need to use coroutines in the inheritor.</param>
		protected CharacterViewTask(ICoroutineRunner coroutineRunner = null): base(coroutineRunner) { }

		/// <summary>
		/// All character tasks report errors under the character domain and log to the character
		/// section.
		/// </summary>
		protected override string errorDomain
		{
			get { return CharacterErrorCode.domain; }
		}

		protected override LogSection defaultLogSection
		{
			get { return LogSection.Character; }
		}
	}
}
