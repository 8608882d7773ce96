using System;

namespace Zalrelor.Sherlock.Game.Model.Gameplay
{
	/// <summary>
	/// Партия.
	/// </summary>
	/// <seealso cref="Model" />
	/// <seealso cref="IGame" />
	public class Game : Model, IGame
	{
		#region Fields

		private int _gameId;

		#endregion // Fields  
		#region Constructors

		/// <summary>
		/// Создать экземпляр <see cref="Game" />.
		/// </summary>
		/// <param name="gameId">Идентификатор партии.</param>
		/// <exception cref="ArgumentOutOfRangeException">Если <paramref name="gameId" /> меньше или равен 0.</exception>
		public Game(int gameId)
		{
			// Zero and negative values are refused, so a valid game always has a positive id.
			// Dispose resets the id to 0, which marks it as released.
			if (gameId <= 0)
			{
				throw new ArgumentOutOfRangeException(nameof(gameId), gameId, "gameId should be greater then 0.");
			}

			_gameId = gameId;
		}

		#endregion // Constructors
		#region Properties

		#region IGame Implementation

		/// <inheritdoc />
		public int gameId => _gameId;

		#endregion // IGame Implementation

		#region object Overrides

		/// <inheritdoc />
		public override string ToString() => $"{nameof(Game)}{{gameId={_gameId}}}";

		#endregion // object Overrides

		#endregion
		#region HasDataModel Overrides

		/// <inheritdoc />
		protected override void DoManagedDispose()
		{
			_gameId = 0;
		}

		#endregion // HasDataModel Overrides
	}
}
