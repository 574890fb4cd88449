using UnityEngine;

namespace Crossfire
{
	/// <summary>
	/// Moves the enemy formation: rows and columns of slots that Enemy.row and Enemy.column refer
	/// to. Row speed is scaled by accelerator, which SpawnManager sets each frame.
	/// </summary>
	public class RowManager
	{
		/// <summary>
		/// Six rows of twelve slots, 58 apart across and 56 down (the spacing EnemyManager.MakeSuper
		/// measures shields in), centred on the arena: columns 5 and 6 sit either side of the middle.
		/// </summary>
		public const int NUM_ROWS = 6;
		public const int NUM_COLUMNS = 12;
		public const float COLUMN_WIDTH = 58f;
		public const float ROW_HEIGHT = 56f;

		public float accelerator = 1f;

		/// <summary>
		/// Each row slides sideways between -range_x and range_x at speed pixels per frame and turns
		/// back at the ends; all rows bob up and down by range_y together.
		/// </summary>
		public float range_x, range_y, speed_start, speed;
		public float[] row_x = new float[NUM_ROWS];
		public float[] row_dir = new float[NUM_ROWS];
		public float bob;
		public bool xhalf, xsplit, ymirror, yhalf;

		public CrossfireGame game;

		public RowManager(CrossfireGame g)
		{
			game = g;
			SetRowSettings(20f, 60f, 1f, 1f);
			SetRowMovement(false, false, false, false, false, false);
		}

		/// <summary>
		/// Rows run at speed_start while the wave spawns and at speed once it has. When row 0 turns
		/// back, every enemy hears of it through EnemyManager.RowFlip.
		/// </summary>
		public void Update()
		{
			float step = (game.done_spawning ? speed : speed_start) * accelerator * CrossfireGame.FRAMETIME_RATIO;
			float reach = range_x * (xhalf ? 0.5f : 1f);
			bool flip = false;
			for (int r = 0; r < NUM_ROWS; r++)
			{
				row_x[r] += row_dir[r] * step;
				if (Mathf.Abs(row_x[r]) >= reach)
				{
					row_x[r] = Mathf.Clamp(row_x[r], -reach, reach);
					row_dir[r] = -row_dir[r];
					flip |= r == 0;
				}
			}
			// The bob runs at a quarter of the sideways speed, so a full bob covers 4 range_y.
			bob = (bob + step * 0.25f / Mathf.Max(1f, range_y)) % CrossfireGame.DEGREES_360;
			if (flip)
				game.enemy_manager.RowFlip();
		}

		/// <summary>
		/// Where slot (row, col) is now. Split rows open the two halves outward (0 to range_x) instead
		/// of sliding them together; mirrored bobbing moves rows 0-2 and 3-5 apart and back.
		/// </summary>
		public Vector2 GetPosition(int row, int col)
		{
			Vector2 v;
			float x = row_x[row];
			if (xsplit)
				x = (x + range_x * (xhalf ? 0.5f : 1f)) * 0.5f * (col < NUM_COLUMNS / 2 ? -1f : 1f);
			v.x = CrossfireGame.ARENA_CENTER.x + (col - (NUM_COLUMNS - 1) * 0.5f) * COLUMN_WIDTH + x;
			float y = range_y * (yhalf ? 0.5f : 1f);
			if (ymirror)
				y *= (0.5f + 0.5f * Mathf.Sin(bob)) * (row < NUM_ROWS / 2 ? -1f : 1f);
			else
				y *= Mathf.Sin(bob);
			v.y = CrossfireGame.ARENA_CENTER.y + (row - (NUM_ROWS - 1) * 0.5f) * ROW_HEIGHT + y;
			return v;
		}

		/// <summary>
		/// a is the bob height and b the sideways reach, in pixels; the speeds are pixels per frame
		/// at 60 fps before the accelerator.
		/// </summary>
		public void SetRowSettings(float a, float b, float speed_start, float speed)
		{
			range_y = a;
			range_x = b;
			this.speed_start = speed_start;
			this.speed = speed;
		}

		/// <summary>
		/// Restarts the rows from the centre. xmirror turns rows 3-5 against rows 0-2, xalt turns every
		/// other row against its neighbours, xhalf halves the sideways reach, xsplit opens the halves
		/// outward; ymirror and yhalf shape the bob as in GetPosition.
		/// </summary>
		public void SetRowMovement(bool xmirror, bool xsplit, bool xalt, bool xhalf, bool ymirror, bool yhalf)
		{
			for (int r = 0; r < NUM_ROWS; r++)
			{
				row_x[r] = 0f;
				row_dir[r] = ((xmirror && r >= NUM_ROWS / 2) != (xalt && r % 2 == 1)) ? -1f : 1f;
			}
			this.xhalf = xhalf;
			this.xsplit = xsplit;
			this.ymirror = ymirror;
			this.yhalf = yhalf;
			bob = 0f;
		}
	}
}
