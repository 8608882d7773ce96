/*
 * Wraps System.Random and remembers the seed it was built from, so a sequence can be repeated by
 * passing that same seed to the second constructor.
 */
using System;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Support.Random {

	public class RandomGenerator : IRandomGenerator {
		#region Fields
		readonly System.Random _random;
		readonly int _seed;
		#endregion
		#region .ctor
		public RandomGenerator() {
			// Without an explicit seed, the milliseconds since system start are used.
			this._seed = Environment.TickCount;
			this._random = new System.Random(this._seed);
		}

		public RandomGenerator(int seed) {
			this._seed = seed;
			this._random = new System.Random(seed);
		}
		#endregion
		#region Properties
		public int seed {
			get { return this._seed; }
		}
		#endregion
		#region Methods
		public int Next(int minValue, int maxValue) {
			return this._random.Next(minValue, maxValue);
		}
		#endregion
	}
}
