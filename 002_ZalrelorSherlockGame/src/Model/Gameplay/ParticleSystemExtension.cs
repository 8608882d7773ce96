using Zalrelor.Sherlock.Game.Util;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Model.Gameplay
{
	public static class ParticleSystemExtension
	{
		/// <summary>
		/// Ремейнинг лайфтайм максимальной частице
		/// </summary>
		/// <returns>Если вернулся 0, это не значит, что у кого-то не закончилось время жизни, а значит,
		/// что у всех закончилось</returns>
		public static float RemainingLifetime(this ParticleSystem particleSystem)
		{
			var main = particleSystem.main;
			// The buffer is sized to maxParticles so GetParticles can fill it with every live
			// particle. It is handed back through Clear once the loop finishes.
			var particles = BufferUtils<ParticleSystem.Particle>.GetArray(main.maxParticles);

			var numAlive = particleSystem.GetParticles(particles);
			// Starting at 0 means that with no live particles the result is 0, which signals that
			// every particle has expired.
			var mostRemainingLifetime = 0f;
			for (var i = 0; i < numAlive; i++)
			{
				var particle = particles[i];
				var particleRemainingLifetime = particle.remainingLifetime;
				if (particleRemainingLifetime > mostRemainingLifetime)
				{
					mostRemainingLifetime = particleRemainingLifetime;
				}
			}

			BufferUtils<ParticleSystem.Particle>.Clear(ref particles);
			return mostRemainingLifetime;
		}
	}
}
