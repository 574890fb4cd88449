using UnityEngine;

namespace Crossfire
{
	/// <summary>
	/// One pickup of ItemManager's pool: credits, orbs and powerups.
	/// </summary>
	public class Item : EntityBase
	{
		public ItemType type;
		public bool fade_die;
		public bool locked;
		public bool flipped;
		public float alpha;
		public Color color;
		public Vector2 scale;
		public int texture_index;

		public Item(CrossfireGame g)
		{
			game = g;
		}

		public void Create(Vector2 pos, int index, ItemType it, int r, int c)
		{
			position = pos;
			entity_num = index;
			type = it;
			alive = true;
		}

		/// <summary>
		/// ItemManager passes -1: removed without being collected.
		/// </summary>
		public void Destroy(int p)
		{
			alive = false;
		}

		public void Update()
		{
		}

		public void CollideWithPlayers()
		{
		}
	}
}
