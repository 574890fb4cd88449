using UnityEngine;

namespace Crossfire
{
	/// <summary>
	/// One entry of SpawnManager.spawn_groups: an enemy flying in along a pattern to its formation
	/// slot (row, col). done is set once it has handed over to EnemyManager.
	/// </summary>
	public class SpawnGroup
	{
		/// <summary>
		/// Seconds from the side of the arena to the slot.
		/// </summary>
		public const float FLIGHT_TIME = 2f;

		public bool done = true;
		public bool flipped;

		public EnemyType type;
		public SpawnPattern pattern;
		public SpawnSwoop swoop;
		public int row, col, row2, col2;
		/// <summary>
		/// Seconds since the flight began; negative while the group waits its turn.
		/// </summary>
		public float timer;
		/// <summary>
		/// The enemy in flight, an index of EnemyManager.enemy, or -1 before it is made.
		/// </summary>
		public int enemy;
		public Vector2 start;

		public CrossfireGame game;

		/// <summary>
		/// Groups leave in the order the wave added them: the n-th waits delay + n × inc seconds.
		/// (row, col) picks the side it enters from, (row2, col2) is the slot it flies to.
		/// </summary>
		public void Initialize(CrossfireGame g, EnemyType et, SpawnPattern p, SpawnSwoop s, float delay, float inc, int row, int col, int row2, int col2)
		{
			game = g;
			type = et;
			pattern = p;
			swoop = s;
			this.row = row;
			this.col = col;
			this.row2 = row2;
			this.col2 = col2;
			timer = -(delay + System.Array.IndexOf(g.spawn_manager.spawn_groups, this) * inc);
			enemy = -1;
			flipped = false;
			done = false;
		}

		/// <summary>
		/// Makes the enemy when its turn comes (none once the players are dead), flies it in, and is
		/// done when it reaches the slot or dies on the way.
		/// </summary>
		public void Update()
		{
			if (done)
				return;
			timer += CrossfireGame.FRAMETIME_ACTUAL;
			if (timer < 0f)
				return;
			if (enemy < 0)
			{
				if (game.player_manager.Killed())
				{
					done = true;
					return;
				}
				// SIDE: the left half of the formation comes in from the left edge, the right half
				// from the right.
				start = game.row_manager.GetPosition(row, col);
				start.x = col < RowManager.NUM_COLUMNS / 2 ? -60f : CrossfireGame.ARENA_WIDTH + 60f;
				enemy = flipped ? game.enemy_manager.CreateEnemyFlipped(start, type, row2, col2) : game.enemy_manager.CreateEnemy(start, type, row2, col2);
				if (enemy < 0)
					return; // the pool is full: try again next frame
				timer = 0f;
				game.enemy_manager.enemy[enemy].in_formation = false;
				// Only enemies facing down carry reflectors, so every one can be shot from the top.
				game.enemy_manager.enemy[enemy].reflector &= !flipped;
			}
			Enemy e = game.enemy_manager.enemy[enemy];
			if (!e.alive || e.in_formation || e.row != row2 || e.column != col2)
			{
				done = true;
				return;
			}
			Vector2 slot = game.row_manager.GetPosition(row2, col2);
			float t = timer / FLIGHT_TIME;
			if (t >= 1f)
			{
				e.position = slot;
				e.in_formation = true;
				done = true;
				return;
			}
			e.position = PathPosition(t, slot);
		}

		/// <summary>
		/// Cyclone: a shrinking whirl around the arena centre that hands over to a glide into the
		/// slot. Spiral: one and a quarter turns closing in on the slot itself. Flipped groups turn
		/// the other way.
		/// </summary>
		public Vector2 PathPosition(float t, Vector2 slot)
		{
			float turn = flipped ? -1f : 1f;
			Vector2 center = pattern == SpawnPattern.IN_CYCLONE ? CrossfireGame.ARENA_CENTER : slot;
			Vector2 d = start - center;
			float angle = Mathf.Atan2(d.y, d.x) + turn * t * (pattern == SpawnPattern.IN_CYCLONE ? 1.5f : 1.25f) * CrossfireGame.DEGREES_360;
			float radius = d.magnitude * (1f - (pattern == SpawnPattern.IN_CYCLONE ? 0.75f : 1f) * t);
			Vector2 v = center + new Vector2(Mathf.Cos(angle), Mathf.Sin(angle)) * radius;
			if (pattern == SpawnPattern.IN_CYCLONE)
			{
				float blend = Mathf.Clamp01((t - 0.4f) / 0.6f);
				v += (slot - v) * (blend * blend * (3f - 2f * blend));
			}
			return v;
		}
	}
}
