/*
 * Holds the checked setup for one play session. That setup is the level data, one or two goals,
 * active and passive booster lists, an optional accumulative bonus and an optional color
 * probability set. The constructor checks its arguments and builds the goal list and the
 * probability set. Everything else is stored as the reference passed in and exposed read-only
 * through IGameParams, except selectedBoosters, which starts empty and can be edited through the
 * returned list. Move count, level number and revision are read from the level data on each
 * access, and difficulty is fixed at Normal.
 */
using System;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Data;
using Zalrelor.Sherlock.Game.Model.AccumulativeBonus;
using Zalrelor.Sherlock.Game.Model.Booster;
using Zalrelor.Sherlock.Game.Model.Goal;
using Zalrelor.Sherlock.Game.Model.Player.Inventory;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.Sherlock.Support.Random;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Model.Gameplay
{
	/// <summary>
	/// Параметры партии.
	/// </summary>
	/// <seealso cref="Model" />
	/// <seealso cref="IGameParams" />
	public class GameParams : Model, IGameParams
	{
		#region Fields

		/// <summary>
		/// Readonly and not cleared on dispose, so movesCount, levelNum, revision and levelData can
		/// still be read afterwards.
		/// </summary>
		[NotNull]
		private readonly LevelData _levelData;

		/// <summary>
		/// Built from the constructor's goals array, so it holds one or two goals.
		/// </summary>
		private IModelList<IGoal> _goals;
		private IAccumulativeBonus _accumulativeBonus;

		/// <summary>
		/// On dispose this list is emptied instead of set to null, so selectedBoosters still
		/// returns a list afterwards.
		/// </summary>
		[DisposeMode(DisposeModeType.Empty)]
		private IList<BoosterType> _selectedBoosters;

		/// <summary>
		/// Stays null when the level data has no color probability set, so readers of
		/// colorProbabilitySet must handle null.
		/// </summary>
		[CanBeNull]
		private IProbabilitySet _colorProbabilitySet;

		/// <summary>
		/// Both booster lists keep the references passed to the constructor, and dispose sets these
		/// fields to null.
		/// </summary>
		private IModelList<IInventoryItem<BoosterType, IBoosterProduct>> _activeBoosters;
		private IModelList<IInventoryItem<BoosterType, IBoosterProduct>> _passiveBoosters;

		#endregion // Fields

		#region Constructors

		/// <summary>
		/// Создать экземпляр <see cref="GameParams" />.
		/// </summary>
		/// <param name="goals">Цели для уровня. Число целей должно быть больше 0 и не больше 2ух.</param>
		/// <param name="levelData">Данные об уровне.</param>
		/// <param name="activeBoosters">Активные бустеры.</param>
		/// <param name="passiveBoosters">Пассивные бустеры.</param>
		/// <exception cref="ArgumentNullException">Если <paramref name="goals" /> или <paramref name="levelData" /> или <paramref name="passiveBoosters" />] имеет значение <see langword="null" />.</exception>
		/// <exception cref="ArgumentOutOfRangeException">Если <paramref name="levelData" /> содержит некорректные данные или количество заданных целей больше 2 или равно 0.</exception>
		public GameParams([NotNull, NotEmpty] IGoal[] goals, [NotNull] LevelData levelData,
			[NotNull] IModelList<IInventoryItem<BoosterType, IBoosterProduct>> activeBoosters, [NotNull] IModelList<IInventoryItem<BoosterType, IBoosterProduct>> passiveBoosters, [CanBeNull] IAccumulativeBonus accumulativeBonus)
		{
			// Checks run in a fixed order: null goals, null level data, non-positive move count,
			// non-positive level number, goal count, then null passive boosters. The first rule
			// that fails decides which exception is thrown.
			if (goals == null)
			{
				throw new ArgumentNullException(nameof(goals));
			}

			if (levelData == null)
			{
				throw new ArgumentNullException(nameof(levelData));
			}

			// Zero or negative moves, like a zero or negative level number below, is reported as
			// an out-of-range levelData argument.
			if (levelData.movesCount <= 0)
			{
				throw new ArgumentOutOfRangeException(nameof(levelData));
			}

			if (levelData.level <= 0)
			{
				throw new ArgumentOutOfRangeException(nameof(levelData));
			}

			var goalsCount = goals.Length;
			// Only one or two goals pass, so Length 1 or 2 is accepted while Length 0 or 3 throws.
			if (goalsCount > 2 || goalsCount <= 0)
			{
				throw new ArgumentOutOfRangeException(nameof(goals));
			}

			if (passiveBoosters == null)
				throw new ArgumentNullException(nameof(passiveBoosters));

			// A new ProbabilitySet is built from the level's set; without one the field keeps its
			// default null.
			if (levelData.colorProbabilitySet != null)
				this._colorProbabilitySet = new ProbabilitySet(levelData.colorProbabilitySet);
			_goals = new ModelList<IGoal>(goals);
			_levelData = levelData;
			_activeBoosters = activeBoosters;
			_passiveBoosters = passiveBoosters;
			// Every new session starts with no selected boosters.
			_selectedBoosters = new List<BoosterType>();
			// May be null, since the parameter is marked CanBeNull and is stored without a check.
			_accumulativeBonus = accumulativeBonus;
		}

		#endregion // Constructors
		#region Properties

		#region IGameParams Implementation

		/// <inheritdoc />
		public IModelList<IGoal> goals => _goals;

		/// <inheritdoc />
		public IProbabilitySet colorProbabilitySet => _colorProbabilitySet;

		/// <inheritdoc cref="LevelData.movesCount" />
		public int movesCount => _levelData.movesCount;

		/// <inheritdoc />
		public LevelData levelData => _levelData;

		/// <inheritdoc />
		public LevelDifficulty difficulty => LevelDifficulty.Normal;

		/// <inheritdoc cref="LevelData.level" />
		public int levelNum => _levelData.level;

		/// <inheritdoc cref="LevelData.revision" />
		public int revision => _levelData.revision;

		/// <inheritdoc />
		public IList<BoosterType> selectedBoosters => _selectedBoosters;

		/// <inheritdoc />
		public IModelList<IInventoryItem<BoosterType, IBoosterProduct>> activeBoosters => _activeBoosters;

		/// <inheritdoc />
		public IModelList<IInventoryItem<BoosterType, IBoosterProduct>> passiveBoosters => _passiveBoosters;

		/// <summary>
		/// Returns null when no bonus was given to the constructor.
		/// </summary>
		public IAccumulativeBonus accumulativeBonus => _accumulativeBonus;
		#endregion // IGameParams Implementation
		#region object Overrides

		/// <inheritdoc />
		public override string ToString() =>
			$"{nameof(GameParams)}{{levelNum={levelNum}, movesCount={movesCount}, " + $"selectedBoosters=" +
			$"{string.Join(", ", selectedBoosters)}, accumulativeBonus={accumulativeBonus}}}";

		#endregion // object Overrides

		#endregion // Properties
		#region HasDataModel Overrides

		/// <inheritdoc />
		protected override void DoManagedDispose()
		{
			_goals = null;
			_activeBoosters = null;
			_passiveBoosters = null;
			// Cleared rather than nulled, so the selectedBoosters property and ToString keep
			// working after dispose.
			_selectedBoosters.Clear();
			_accumulativeBonus = null;
		}

		#endregion // HasDataModel Overrides
	}
}
