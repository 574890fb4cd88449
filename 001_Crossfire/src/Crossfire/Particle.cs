using UnityEngine;

namespace Crossfire
{
	/// <summary>
	/// One spark or streak of ParticleManager's pool, drawn as a rotated quad.
	/// </summary>
	public class Particle : EntityBase
	{
		public Vector2 scale;
		public Color color;
		public int tex_index;

		public Particle(CrossfireGame g)
		{
			game = g;
		}
	}
}
