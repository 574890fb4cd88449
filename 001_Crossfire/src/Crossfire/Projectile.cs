using UnityEngine;

namespace Crossfire
{
	/// <summary>
	/// One shot of ProjectileManager's pool, fired by the player (Create) or by an enemy
	/// (CreateEnemyProj).
	/// </summary>
	public class Projectile : EntityBase
	{
		public TeamType team;
		public ProjectileType type;
		public float rot_spd;
		public Color color, color2;
		public Vector2 scale;
		public int texture_index;

		public Projectile(CrossfireGame g)
		{
			game = g;
		}

		public void Create(Vector2 pos, float rot, int index, ProjectileType pt, int c)
		{
			position = pos;
			rotation = rot;
			entity_num = index;
			type = pt;
			alive = true;
		}

		public void CreateEnemyProj(Vector2 pos, float rot, int index, bool reduced, float spd, float hue, float spread, float sat, float rotspd)
		{
			position = pos;
			rotation = rot;
			entity_num = index;
			team = TeamType.ENEMY;
			rot_spd = rotspd;
			alive = true;
		}

		/// <summary>
		/// with_effect is true when a splash or warp wipes the shot.
		/// </summary>
		public void Destroy(bool with_effect)
		{
			alive = false;
		}

		/// <summary>
		/// Dies once it leaves the arena.
		/// </summary>
		public void CollideWithBordersDie()
		{
		}

		public void CollideWithThings()
		{
		}
	}
}
