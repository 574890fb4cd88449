using UnityEngine;

namespace Crossfire
{
	/// <summary>
	/// The player's ship. PlayerManager builds one up front and Create brings it to life at the
	/// start of play; upgrade holds a level 0..4 for each of the MAX_UPGRADES slots.
	/// </summary>
	public class Player : EntityBase
	{
		/// <summary>
		/// Body alpha while hurt, indexed by damage_flash % 6.
		/// </summary>
		public static float[] DAMAGE_FLASH = new float[6];
		public static float PLAYER_SIDE_BUFFER;
		/// <summary>
		/// Input smoothing weights for the new and the old position; they always sum to 1.
		/// </summary>
		public static float quick_in, quick_out;

		public int[] upgrade;
		public string[] upgrade_string;
		public int upgrade_points;

		public int health;
		public int damage_flash;
		public float shield_timer;
		public bool warping;
		public bool power_active;

		public int segments_full;
		public int super_segments;
		public float orb_meter;

		public float alpha;
		public float pulse_out;
		public Color color, color0, color_back;
		public Vector2 scale;
		public bool draw_flipped;
		public bool flipped;

		public float player_mouse;
		public float mouse_percent;

		public Player(CrossfireGame g)
		{
			game = g;
			upgrade = new int[CrossfireGame.MAX_UPGRADES];
			upgrade_string = new string[CrossfireGame.MAX_UPGRADES];
		}

		public void Create(Vector2 pos, int i)
		{
			entity_num = i;
			position = pos;
			alive = true;
		}

		public void Destroy()
		{
			alive = false;
		}

		public void Update()
		{
		}

		public void UpdateHealth()
		{
		}

		public void SaveHealth()
		{
		}

		public int GetHealthMax()
		{
			return 0;
		}

		public void PlayHeal()
		{
		}

		public void FakeWarp()
		{
		}

		public bool UpgradeAdd(int slot)
		{
			return false;
		}

		public bool UpgradeRemove(int slot)
		{
			return false;
		}

		/// <summary>
		/// Price of raising slot from level to level + 1.
		/// </summary>
		public int UpgradeCostLevel(int slot, int level)
		{
			return 0;
		}

		/// <summary>
		/// Price of all levels of slot up to and including level.
		/// </summary>
		public int TotalCost(int slot, int level)
		{
			return 0;
		}

		public int UpgradeSpent()
		{
			return 0;
		}
	}
}
