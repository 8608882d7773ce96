using System;

namespace Zalrelor.Sherlock.Game.Model.Investigation
{
	/// <summary>
	/// Аргументы для событий с <see cref="IMissionAction" />.
	/// </summary>
	/// <seealso cref="EventArgs" />
	public class MissionActionEventArgs : EventArgs
	{
		/// <summary>
		/// The action is stored as given; null is not rejected here.
		/// </summary>
		private readonly IMissionAction _action;

		/// <summary>
		/// Действие.
		/// </summary>
		public IMissionAction action => _action;

		/// <summary>
		/// Создать экземпляр  <see cref="MissionActionEventArgs" />.
		/// </summary>
		/// <param name="missionAction">Действие в расследовании.</param>
		public MissionActionEventArgs(IMissionAction missionAction)
		{
			_action = missionAction;
		}
	}
}
