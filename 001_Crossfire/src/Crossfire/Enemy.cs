using UnityEngine;

namespace Crossfire
{
	/// <summary>
	/// One enemy of EnemyManager's pool. Formation enemies sit at a row and column of the
	/// RowManager grid; UFOs are created with row and column -1.
	/// </summary>
	public class Enemy : EntityBase
	{
		public EnemyType type;
		public int row, column;
		public bool flipped;
		public bool mega;
		public bool reflector;
		public bool super;

		public float alpha;
		public Vector2 scale;
		public int texture_index;
		public float flash;
		public float super_fade;
		public float pulse_out;
		/// <summary>
		/// Countdown in frames to the next shot.
		/// </summary>
		public float refire;
		public float fire_time;
		/// <summary>
		/// Y where a burner's beam ends.
		/// </summary>
		public float beam_hit_pos;
		public float c_hue, c_offset, c_saturation, c_value;

		public Enemy(CrossfireGame g)
		{
			game = g;
		}

		public void Create(Vector2 pos, int index, EnemyType et, int r, int c)
		{
			position = pos;
			entity_num = index;
			type = et;
			row = r;
			column = c;
			flipped = false;
			alive = true;
		}

		public void Update()
		{
		}

		public void CollideWithPlayers()
		{
		}

		public void Destroy(bool explode)
		{
			alive = false;
		}

		public void RowFlip()
		{
		}

		public void WarpReact(Player p)
		{
		}
	}
}
