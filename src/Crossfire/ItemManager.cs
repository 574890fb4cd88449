/*
 * Keeps a fixed pool of 100 preallocated items: it hands out free slots, updates live items and
 * clears them. num_items counts live items. next_item points at the slot the next CreateItem will
 * fill, or is -1 once the pool is full.
 */
using UnityEngine;

namespace Crossfire
{
	public class ItemManager
	{
		public static int MAX_ITEMS = 100;
		public int num_items;
		public int next_item;
		public Item[] item;
		
		public CrossfireGame game;

		public ItemManager(CrossfireGame g)
		{
			game = g;
			
			item = new Item[MAX_ITEMS];
			for (int i=0; i<MAX_ITEMS; ++i)
				item[i] = new Item(game);
		}
		
		public void DestroyAll()
		{
			for (int i=0; i<MAX_ITEMS; ++i)
			{
				if (item[i].alive)
					item[i].Destroy(-1);
			}
			num_items = 0;
		}
		/// <summary>
		/// Unlike DestroyAll, this only flags items dead without calling Destroy, and it resets
		/// next_item to slot 0.
		/// </summary>
		public void DestroyAllClear()
		{
			for (int i=0; i<MAX_ITEMS; ++i)
			{
				item[i].alive = false;
			}
			num_items = 0;
			next_item = 0;
		}
		public void DestroyRange(float x1, float x2)
		{
			for (int i=0; i<MAX_ITEMS; ++i)
			{
				if(item[i].alive)
				{
					if (item[i].position.x > x1 && item[i].position.x < x2)
					{
						// Only items strictly between x1 and x2 are considered, and fading items
						// are left alone unless they are credits.
						if (!item[i].fade_die || item[i].type == ItemType.CREDITS)
							item[i].Destroy(-1);
					}
				}
			}
		}
		
		/// <summary>
		/// Returns the filled slot, or -1 when the pool is full. After filling, FindNextItem
		/// rescans from slot 0 for the lowest dead slot.
		/// </summary>
		public int CreateItem(Vector2 pos, ItemType pt, int r, int c)
		{
			if (num_items < MAX_ITEMS)
			{
				item[next_item].Create(pos, next_item, pt, r, c);
				num_items += 1;
				int slot = next_item;
				
				FindNextItem();

				return slot;
			}
			return -1;
		}
		public int CreateItem(Vector2 pos, ItemType pt)
		{
			return CreateItem(pos, pt, -1, -1);
		}
		public void FindNextItem()
		{
			if (num_items < MAX_ITEMS)
			{
				for (int i=0; i<MAX_ITEMS; ++i)
				{
					if (!item[i].alive)
					{
						next_item = i;
						return;
					}
				}
			}
			else
				next_item = -1;
		}
		
		public void Update()
		{
			for (int i=0; i<MAX_ITEMS; ++i)
			{
				if (item[i].alive)
				{
					item[i].Update();
					if (!item[i].locked)
						item[i].CollideWithPlayers();
				}
			}
		}
		
		/// <summary>
		/// Returns 1 if any live bomb, shield or orb powerup exists, else 0; it is a flag, not a
		/// count.
		/// </summary>
		public int CurrentPowerups()
		{
			for (int i=0; i<MAX_ITEMS; ++i)
			{
				if (item[i].alive)
				{
					if (item[i].type == ItemType.POWERUP_BOMB || 
						item[i].type == ItemType.POWERUP_SHIELD ||
						item[i].type == ItemType.POWERUP_ORB)
						return 1;
				}
			}
			return 0;
		}
	}
}
