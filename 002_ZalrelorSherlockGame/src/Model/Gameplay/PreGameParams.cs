using System;
using System.ComponentModel;
using Zalrelor.Sherlock.Game.Controller.Gameplay;

namespace Zalrelor.Sherlock.Game.Model.Gameplay
{
	/// <summary>
	/// Параметры до партии.
	/// </summary>
	/// <seealso cref="Model" />
	/// <seealso cref="IPreGameParams" />
	public class PreGameParams : Model, IPreGameParams
	{
		#region Fields

		private StartGameState _state;

		#endregion // Fields
		#region Constructors

		/// <summary>
		/// Создать экземпляр <see cref="PreGameParams" />.
		/// </summary>
		/// <param name="state">Состояние входа в игру.</param>
		/// <exception cref="ArgumentException">Если не заданы какие-либо обязательные данные или они заданных значениях превышают допустимые.</exception>
		public PreGameParams(StartGameState state)
		{
			// Like the goal type check, None is rejected even though it is a defined value, so a
			// real state is always required.
			if (!Enum.IsDefined(typeof(StartGameState), state) || state == StartGameState.None)
			{
				throw new InvalidEnumArgumentException(nameof(state), (int) state, typeof(StartGameState));
			}

			_state = state;
		}

		#endregion // Constructors
		#region Properties

		#region IPreGameParams Implementation

		/// <inheritdoc />
		public StartGameState state => _state;

		#endregion // IPreGameParams Implementation
		#region object Overrides

		/// <inheritdoc />
		public override string ToString() => $"{nameof(PreGameParams)}{{state={_state}}}";

		#endregion // object Overrides

		#endregion // Properties
		#region HasDataModel Overrides

		/// <inheritdoc />
		protected override void DoManagedDispose()
		{
			_state = StartGameState.None;
		}

		#endregion // HasDataModel Overrides
	}
}
