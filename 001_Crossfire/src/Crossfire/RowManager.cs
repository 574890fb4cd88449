using UnityEngine;

namespace Crossfire
{
	/// <summary>
	/// Moves the enemy formation: rows and columns of slots that Enemy.row and Enemy.column refer
	/// to. Row speed is scaled by accelerator, which SpawnManager sets each frame.
	/// </summary>
	public class RowManager
	{
		public float accelerator = 1f;

		public CrossfireGame game;

		public RowManager(CrossfireGame g)
		{
			game = g;
		}

		public void Update()
		{
		}

		public void SetRowSettings(float a, float b, float speed_start, float speed)
		{
		}

		public void SetRowMovement(bool xmirror, bool xsplit, bool xalt, bool xhalf, bool ymirror, bool yhalf)
		{
		}
	}
}
