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

		public Vector2 scale_delta;
		/// <summary>
		/// Seconds left and at the start; brightness scales the fade so values above 1 hold full
		/// alpha for a while.
		/// </summary>
		public float life, life_start, brightness;

		public Particle(CrossfireGame g)
		{
			game = g;
		}

		/// <summary>
		/// Flies on, slowing, shrinking by scale_delta a frame and fading; dies when its life runs
		/// out or it has shrunk away.
		/// </summary>
		public void Update()
		{
			float r = CrossfireGame.FRAMETIME_RATIO;
			UpdateMotionSimple();
			movement *= Mathf.Max(0f, 1f - 0.08f * r);
			scale += scale_delta * r;
			life -= CrossfireGame.FRAMETIME_ACTUAL;
			color.a = Mathf.Min(1f, brightness * life / life_start);
			if (life <= 0f || scale.x <= 0f || scale.y <= 0f)
				alive = false;
		}
	}
}
