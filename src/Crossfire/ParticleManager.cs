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
		/// <summary>
		/// Where the search for a free slot starts; when none is free the oldest spot is reused.
		/// </summary>
		public int next_particle;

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
			for (int i = 0; i < MAX_PARTICLES; i++)
			{
				if (particle[i].alive)
					particle[i].Update();
			}
		}

		public void DestroyAll()
		{
			for (int i = 0; i < MAX_PARTICLES; i++)
				particle[i].alive = false;
		}

		/// <summary>
		/// Sprays count streaks from pos along angle, up to spread degrees either way, at up to
		/// speed pixels a frame; quality is the extra_gfx level and stretches them along their way.
		/// Each starts at scale and changes by scale_delta a frame, takes a texture of
		/// tex_min..tex_max and a colour of hue hue_min..hue_max at saturation sat and value val,
		/// and lives life_min..life_max seconds, fading after brightness (above 1 holds longer).
		/// </summary>
		public void CreateParticleStreaks(int count, Vector2 pos, float speed, int spread, int quality, float angle, Vector2 scale, Vector2 scale_delta, int tex_min, int tex_max, float hue_min, float hue_max, float life_min, float life_max, float sat, float val, float brightness)
		{
			for (int n = 0; n < count; n++)
			{
				Particle p = particle[FindNextParticle()];
				float heading = angle + Random.Range((float)-spread, spread) * CrossfireGame.DEGREES_1;
				p.Create(pos, new Vector2(Mathf.Cos(heading), Mathf.Sin(heading)), speed * Random.Range(0.3f, 1f), heading, 0f);
				p.scale = new Vector2(scale.x * (1f + 0.5f * quality), scale.y);
				p.scale_delta = scale_delta;
				p.tex_index = Random.Range(tex_min, tex_max + 1);
				p.color = HSBColor.ConvertToColor(Random.Range(hue_min, hue_max), sat, val);
				p.life = p.life_start = Random.Range(life_min, life_max);
				p.brightness = brightness;
			}
		}

		int FindNextParticle()
		{
			for (int i = 0; i < MAX_PARTICLES; i++)
			{
				int k = (next_particle + i) % MAX_PARTICLES;
				if (!particle[k].alive)
				{
					next_particle = (k + 1) % MAX_PARTICLES;
					return k;
				}
			}
			next_particle = (next_particle + 1) % MAX_PARTICLES;
			return next_particle;
		}
	}
}
