/*
 * Receives the prize list at game finish, together with a non-null leave delegate and a non-null
 * callback that consumes the prize. The prize list itself is not marked NotNull.
 */
using System;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Model.Prize;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Finish
{
	public interface IFinishGameHandler
	{
		void Finished(
			IReadOnlyList<IPrize> prizeList,
			[NotNull] ILeaveGameDelegate leaveGameDelegate,
			[NotNull] Action consumePrize
		);
	}
}
