/*
 * Holds the game's options model and validates incoming option data before applying it. Setup must
 * run first: it takes a factory, asks it to create the options object, keeps both and marks the
 * controller as set up. SetOptions refuses to work until then. SetOptions checks each field of
 * OptionsData against its allowed range and only then passes the whole record to the model's
 * Update, so a rejected record never reaches the model. Disposal disposes the factory and drops
 * both references.
 */
using System;
using JetBrains.Annotations;
using Zalrelor.UnityCoreLib.Core.Exception;
using Zalrelor.Sherlock.Game.Controller.Diagnostic.Logging;
using Zalrelor.Sherlock.Game.Model.Options;

namespace Zalrelor.Sherlock.Game.Controller.Options
{
	/// <summary>
	/// Контроллер настроек игры.
	/// </summary>
	public class OptionsController : Controller, IOptionsController
	{
		//-----------------------------------------
		// Private vars
		//-----------------------------------------
		private IOptionsFactory _factory;
		/// <summary>
		/// Created once by the factory in Setup. It is null before Setup and after disposal, and
		/// SetOptions checks exactly that.
		/// </summary>
		private IOptions _options;
		
		//-----------------------------------------
		// Public Properties
		//-----------------------------------------
		/// <summary>
		/// Игровые настройки.
		/// </summary>
		public IOptions options
		{
			get
			{
				return _options;
			}
		}

		protected override LogSection defaultLogSection
		{
			get
			{
				return LogSection.Options;
			}
		}

		//-----------------------------------------
		// Public
		//-----------------------------------------
		public void Setup(IOptionsFactory factory)
		{
			if (factory == null)
			{
				throw new ArgumentNullException("factory");
			}
			
			_factory = factory;
			// The options object is created here rather than on demand, so the options property
			// returns null until Setup has run.
			_options = factory.CreateOptions();
			
			SetupComplete();
		}

		public void SetOptions(OptionsData data)
		{
			if (_options == null)
			{
				throw new InvalidOperationException("OptionsController hasn't been setup yet!");
			}

			if (data == null)
			{
				throw new ArgumentNullException("data");
			}

			// Zero is accepted for lives, restore seconds, coins per level and max level. Both
			// passive booster counts, the accumulative bonus moves and both difficulty multipliers
			// must be strictly positive, so a multiplier of 0 is rejected.
			if (data.livesMax < 0)
				throw new ArgumentException("livesMax less than zero", "data");

			if (data.lifeTimeRestoreSeconds < 0)
				throw new ArgumentException("lifeTimeRestoreSeconds less than zero", "data");

			if (data.passiveBoosterMovesCount <= 0)
				throw new ArgumentOutOfRangeException("data", data.passiveBoosterMovesCount, "passiveBoosterMovesCount should be positive");

			if (data.passiveBoosterBombsCount <= 0)
				throw new ArgumentOutOfRangeException("data", data.passiveBoosterBombsCount, "passiveBoosterBombsCount should be positive");

			if (data.accumulativeBonusMovesCount <= 0)
				throw new ArgumentOutOfRangeException("data", data.accumulativeBonusMovesCount, "accumulativeBonusMovesCount should be positive");

			if (data.coinsPerLevel < 0)
				throw new ArgumentException("coinsPerLevel less than zero", "data");

			if (data.coinsLevelDifficultyMultiplier <= 0)
				throw new ArgumentException("coinsLevelDifficultyMultiplier less or equal zero", "data");

			if (data.starsLevelDifficultyMultiplier <= 0)
				throw new ArgumentException("starsLevelDifficultyMultiplier less or equal zero", "data");

			if (string.IsNullOrEmpty(data.supportUrl))
				throw new ArgumentNullOrEmptyException("data", data.supportUrl, "Invalid supportUrl");

			if (string.IsNullOrEmpty(data.applicationAndroidUrl))
				throw new ArgumentNullOrEmptyException("data", data.applicationAndroidUrl, "Invalid applicationAndroidUrl");

			if (data.communities == null)
				throw new ArgumentNullException("data");
			
			if (data.maxLevel < 0)
				throw new ArgumentException("maxLevel less than zero", "data");

			// None of the checks above touch the model, so any thrown exception happens before
			// Update is called.
			_options.Update(data);
		}

		protected override void DoManagedDispose()
		{
			// The null-conditional call keeps disposal from throwing when Setup never ran.
			_factory?.Dispose();
			_factory = null;
			_options = null;
		}
	}
}
