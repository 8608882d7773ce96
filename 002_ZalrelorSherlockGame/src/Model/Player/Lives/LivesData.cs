/*
 * Immutable value holding a lives count, the moment life restoration ends and the moment infinite
 * lives end. Equality and hashing cover all three fields, so two snapshots compare by value.
 */
using System;
using Zalrelor.Sherlock.Support.Extension;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Model.Player.Lives
{
	/// <summary>
	/// Состояние жизней.
	/// </summary>
	public struct LivesData
	{
		public LivesData(int lives, DateTime livesRestore, DateTime infLives)
		{
			this.lives = lives;
			this.livesRestore = livesRestore;
			this.infLives = infLives;
		}

		/// <summary>
		/// Количество жизней.
		/// </summary>
		public int lives { get; }

		/// <summary>
		/// Время, когда закончится восстановление жизней.
		/// </summary>
		public DateTime livesRestore { get; }
		
		/// <summary>
		/// Время, до которого жизней будет бесконечно.
		/// </summary>
		public DateTime infLives { get; }

		public bool Equals(LivesData other)
		{
			// The typed overload compares without boxing; the object overload passes here after
			// its type check.
			return lives == other.lives && livesRestore.Equals(other.livesRestore) && infLives.Equals(other.infLives);
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}

			return obj is LivesData && Equals((LivesData)obj);
		}

		public override int GetHashCode()
		{
			unchecked
			{
				var hashCode = lives;
				// Multiplying by the odd constant 397 before each XOR makes field order matter, so
				// swapped DateTime values usually hash differently. The unchecked block lets the
				// product wrap instead of throwing.
				hashCode = (hashCode * 397) ^ livesRestore.GetHashCode();
				hashCode = (hashCode * 397) ^ infLives.GetHashCode();
				return hashCode;
			}
		}

		public override string ToString()
			=> "LivesData{lives=" + lives + ", livesRestore="
				+ livesRestore.GetStringRepresentation() + ", infLives="
				+ infLives.GetStringRepresentation() + "}";
	}
}
