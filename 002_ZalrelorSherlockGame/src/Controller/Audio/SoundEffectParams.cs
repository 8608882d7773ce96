using UnityEngine;

namespace Zalrelor.Sherlock.Game.Controller.Audio {
	/// <summary>Параметры звукового эффекта.</summary>
	[System.Serializable]
	public struct SoundEffectParams {
		/// <summary>Лимит на их одновременное воспроизведение.</summary>
		[SerializeField]
		private int _runAtSameTimeLimit;
		public int runAtSameTimeLimit { get { return _runAtSameTimeLimit; } }

		/// <summary>Создать экземпляр.</summary>
		/// <param name="runAtSameTimeLimit">Лимит на их одновременное воспроизведение.</param>
		/// <remarks>При нулевом значении лимита, который соответствует значению по умолчанию,
		/// в системе будет применено значение, заданное в <see cref="IAudioSetting"/></remarks>
		public SoundEffectParams(int runAtSameTimeLimit = 0) {
			// Only negative limits are rejected; zero stays valid and means the limit from
			// IAudioSetting applies instead.
			if (runAtSameTimeLimit < 0) {
				throw new System.ArgumentOutOfRangeException(nameof(runAtSameTimeLimit));
			}

			_runAtSameTimeLimit = runAtSameTimeLimit;
		}

		/// <summary>
		/// Equality rests on the limit alone, so two parameter sets with the same limit are equal.
		/// </summary>
		public bool Equals(SoundEffectParams soundEffectParams) {
			return _runAtSameTimeLimit == soundEffectParams._runAtSameTimeLimit;
		}

		public override int GetHashCode() {
			return base.GetHashCode();
		}
	}
}
