namespace Crossfire
{
	/// <summary>
	/// State of the wave being spawned. Each wave method fills spawn_groups from slot 0 and sets
	/// num_spawns to spawn_count + 1, so the pool holds one group per enemy slot of EnemyManager.
	/// </summary>
	public partial class SpawnManager
	{
		public const int MAX_SPAWN_GROUPS = 75;
		public SpawnGroup[] spawn_groups;
		public int spawn_count;
		public int num_spawns;

		/// <summary>
		/// Rows speed up once fewer than accel_start enemies remain, by up to accel_max.
		/// adjust_accel collects the lowering of accel_start for turbo enemies skipped outside
		/// hyper mode.
		/// </summary>
		public float accel_start, accel_max, adjust_accel;

		public bool ufo_can_spawn, ufo_spawn_wave;
		public float ufo_timer;
		/// <summary>
		/// Chance, 0 to 1, that the next UFO raid is a UFO2.
		/// </summary>
		public float ufo2_chance;

		public CrossfireGame game;

		public SpawnManager(CrossfireGame g)
		{
			game = g;
			spawn_groups = new SpawnGroup[MAX_SPAWN_GROUPS];
			for (int i = 0; i < MAX_SPAWN_GROUPS; i++)
				spawn_groups[i] = new SpawnGroup();
			Reset();
			ResetUFO(true);
		}
	}
}
