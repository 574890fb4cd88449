using UnityEngine;

namespace Crossfire
{
	/// <summary>
	/// One entry of SpawnManager.spawn_groups: an enemy flying in along a pattern to its formation
	/// slot (row, col). done is set once it has handed over to EnemyManager.
	/// </summary>
	public class SpawnGroup
	{
		public bool done = true;
		public bool flipped;

		public CrossfireGame game;

		public void Initialize(CrossfireGame g, EnemyType et, SpawnPattern p, SpawnSwoop s, float delay, float inc, int row, int col, int row2, int col2)
		{
			game = g;
			flipped = false;
			done = false;
		}

		public void Update()
		{
		}
	}
}
