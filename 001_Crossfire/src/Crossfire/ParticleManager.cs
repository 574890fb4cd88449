using UnityEngine;

namespace Crossfire
{
	/// <summary>
	/// Fixed pool of particles made up front. MAX_PARTICLES is an instance field, read through the
	/// manager by the drawing code.
	/// </summary>
	public class ParticleManager
	{
		public int MAX_PARTICLES = 400;
		public Particle[] particle;

		public CrossfireGame game;

		public ParticleManager(CrossfireGame g)
		{
			game = g;
			particle = new Particle[MAX_PARTICLES];
			for (int i = 0; i < MAX_PARTICLES; i++)
				particle[i] = new Particle(game);
		}

		public void Update()
		{
		}

		public void DestroyAll()
		{
		}

		/// <summary>
		/// Sprays count streaks from pos along angle; quality is the extra_gfx level.
		/// </summary>
		public void CreateParticleStreaks(int count, Vector2 pos, float speed, int spread, int quality, float angle, Vector2 scale, Vector2 scale_delta, int tex_min, int tex_max, float a, float b, float c, float d, float e, float f, float g)
		{
		}
	}
}
