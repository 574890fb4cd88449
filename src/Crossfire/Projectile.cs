using UnityEngine;

namespace Crossfire
{
	/// <summary>
	/// One shot of ProjectileManager's pool, fired by the player (Create) or by an enemy
	/// (CreateEnemyProj). Headings are radians in arena space: 0 along +x, DEGREES_90 down the
	/// arena. ProjectileManager moves the shots; this class keeps them in the arena and lands
	/// them on enemies or players.
	/// </summary>
	public class Projectile : EntityBase
	{
		public TeamType team;
		public ProjectileType type;
		public float rot_spd;
		public Color color, color2;
		public Vector2 scale;
		public int texture_index;
		/// <summary>
		/// Hit points a player shot takes off an enemy.
		/// </summary>
		public float damage;

		public Projectile(CrossfireGame g)
		{
			game = g;
		}

		/// <summary>
		/// A player shot heading along rot; c is the firing player, whose VULCAN/MISSILE POWER
		/// set the damage, doubled while its super is on.
		/// </summary>
		public void Create(Vector2 pos, float rot, int index, ProjectileType pt, int c)
		{
			Player p = game.player_manager.player[c];
			bool missile = pt == ProjectileType.PLAYER_MISSILE;
			position = pos;
			rotation = rot;
			entity_num = index;
			type = pt;
			team = TeamType.PLAYER;
			alive = true;
			speed = missile ? 14f : 20f;
			movement = new Vector2(Mathf.Cos(rot), Mathf.Sin(rot)) * speed;
			size = missile ? 8f : 5f;
			scale = missile ? new Vector2(16f, 8f) : new Vector2(14f, 5f);
			texture_index = missile ? 23 : 22;
			damage = (missile ? 3f + p.upgrade[Player.U_MISSILE_POWER] : 1f + 0.25f * p.upgrade[Player.U_VULCAN_POWER]) * (p.power_active ? 2f : 1f);
			if (game.rainbow_shots || (p.power_active && game.rainbow_super))
				color = HSBColor.ConvertToColor(game.rainbow_shots_cycle, 0.8f, 1f);
			else
				color = HSBColor.ConvertToColor(p.power_active ? 0.8f : (missile ? 0.1f : 0.55f), 0.6f, 1f);
			color2 = color;
		}

		/// <summary>
		/// An enemy shot at spd pixels a frame along rot, turned by up to spread either way; hue
		/// and sat colour it, rotspd spins the sprite. A reduced shot is the smaller kind.
		/// </summary>
		public void CreateEnemyProj(Vector2 pos, float rot, int index, bool reduced, float spd, float hue, float spread, float sat, float rotspd)
		{
			position = pos;
			rotation = Random.Range(0f, CrossfireGame.DEGREES_360);
			entity_num = index;
			team = TeamType.ENEMY;
			type = reduced ? ProjectileType.ENEMY_REDUCED : ProjectileType.ENEMY_DEFAULT;
			rot_spd = rotspd;
			alive = true;
			speed = spd;
			float heading = rot + Random.Range(-spread, spread);
			movement = new Vector2(Mathf.Cos(heading), Mathf.Sin(heading)) * speed;
			size = reduced ? 5f : 7f;
			scale = Vector2.one * (reduced ? 8f : 11f);
			texture_index = reduced ? 29 : 28;
			damage = 0f;
			color = HSBColor.ConvertToColor(hue, sat, 1f);
			color2 = HSBColor.ConvertToColor(hue, sat * 0.5f, 1f);
			color2.a = 0.5f;
		}

		/// <summary>
		/// with_effect is true when a splash or warp wipes the shot.
		/// </summary>
		public void Destroy(bool with_effect)
		{
			if (!alive)
				return;
			alive = false;
			game.projectile_manager.num_projectiles--;
			if (with_effect)
				game.particle_manager.CreateParticleStreaks(3, position, 6f, 180, game.extra_gfx, 0f, scale * 0.5f, Vector2.one * -0.2f, 2, 9, 0.75f, 0.85f, 0.1f, 0.3f, 0.5f, 1f, 1f);
		}

		/// <summary>
		/// Dies once it leaves the arena.
		/// </summary>
		public void CollideWithBordersDie()
		{
			if (position.x < CrossfireGame.ARENA_LEFT - size || position.x > CrossfireGame.ARENA_RIGHT + size ||
				position.y < CrossfireGame.ARENA_TOP - size || position.y > CrossfireGame.ARENA_BOTTOM + size)
				Destroy(false);
		}

		/// <summary>
		/// An enemy shot hurts the first player it touches; a player shot is spent on the first
		/// enemy that takes it.
		/// </summary>
		public void CollideWithThings()
		{
			if (!alive)
				return;
			if (team == TeamType.ENEMY)
			{
				for (int i = 0; i < game.player_manager.num_players; i++)
				{
					Player p = game.player_manager.player[i];
					if (p.alive && !p.warping && (p.position - position).sqrMagnitude < (p.size + size) * (p.size + size))
					{
						p.Hit();
						Destroy(false);
						return;
					}
				}
				return;
			}
			for (int i = 0; i < EnemyManager.MAX_ENEMIES; i++)
			{
				if (game.enemy_manager.enemy[i].alive && game.enemy_manager.enemy[i].Hit(this, damage))
				{
					Destroy(false);
					return;
				}
			}
		}
	}
}
