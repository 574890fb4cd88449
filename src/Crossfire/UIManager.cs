using UnityEngine;

namespace Crossfire
{
	/// <summary>
	/// Fixed pool of UI elements for one overlay layer. The game keeps three, indexed 0 to 2 by
	/// Initialize; CreateUIElement returns the slot used, or -1 when the pool is full.
	/// </summary>
	public class UIManager
	{
		/// <summary>
		/// Manager that holds achievement and victory point pop-ups: the top layer (OverlayId.FX).
		/// </summary>
		public const int UIM_OVERLAY_MESSAGES = 2;
		public const int MAX_UI_ELEMENTS = 64;

		public UIElement[] ui_element;
		public int index;
		public Material origAtlasMat;

		public CrossfireGame game;
		// Slots of the live elements in drawing order, rebuilt by every Draw.
		int[] draw_order;

		public UIManager(CrossfireGame g)
		{
			game = g;
			ui_element = new UIElement[MAX_UI_ELEMENTS];
			for (int i = 0; i < MAX_UI_ELEMENTS; i++)
				ui_element[i] = new UIElement(game);
			draw_order = new int[MAX_UI_ELEMENTS];
		}

		/// <summary>
		/// index is the layer number every element of this manager is created with (its owner).
		/// </summary>
		public void Initialize(int i)
		{
			index = i;
		}

		/// <summary>
		/// The lowest dead slot, or -1. Elements that are still fading out after a Destroy keep
		/// their slot until they die.
		/// </summary>
		int FreeSlot()
		{
			for (int i = 0; i < MAX_UI_ELEMENTS; i++)
			{
				if (!ui_element[i].alive)
					return i;
			}
			return -1;
		}

		public int CreateUIElement(Vector2 pos, int sort, UIElementType type)
		{
			int slot = FreeSlot();
			if (slot > -1)
				ui_element[slot].Create(pos, slot, sort, type, index);
			return slot;
		}

		public int CreateUIElement(Vector2 pos, int sort, UIElementType type, string s1)
		{
			int slot = FreeSlot();
			if (slot > -1)
				ui_element[slot].Create(pos, slot, sort, type, index, s1);
			return slot;
		}

		public int CreateUIElement(Vector2 pos, int sort, UIElementType type, string s1, string s2)
		{
			int slot = FreeSlot();
			if (slot > -1)
				ui_element[slot].Create(pos, slot, sort, type, index, s1, s2);
			return slot;
		}

		public int CreateUIElement(Vector2 pos, int sort, UIElementType type, string s1, string s2, string s3)
		{
			int slot = FreeSlot();
			if (slot > -1)
				ui_element[slot].Create(pos, slot, sort, type, index, s1, s2, s3);
			return slot;
		}

		/// <summary>
		/// Every live element fades out and slides away (its fade_die look), then frees its slot.
		/// </summary>
		public void DestroyAll()
		{
			for (int i = 0; i < MAX_UI_ELEMENTS; i++)
			{
				if (ui_element[i].alive)
					ui_element[i].FadeAndDie();
			}
		}

		public void DestroyType(UIElementType type)
		{
			for (int i = 0; i < MAX_UI_ELEMENTS; i++)
			{
				if (ui_element[i].alive && ui_element[i].type == type)
					ui_element[i].FadeAndDie();
			}
		}

		/// <summary>
		/// True while a live element of the type is present; one already fading out after a
		/// Destroy no longer counts, so a screen rebuilt at once makes its own.
		/// </summary>
		public bool TypeExists(UIElementType type)
		{
			for (int i = 0; i < MAX_UI_ELEMENTS; i++)
			{
				if (ui_element[i].alive && !ui_element[i].fade_die && ui_element[i].type == type)
					return true;
			}
			return false;
		}

		/// <summary>
		/// Animates every live element one frame. Every caller passes true.
		/// </summary>
		public void Update(bool b)
		{
			for (int i = 0; i < MAX_UI_ELEMENTS; i++)
			{
				if (ui_element[i].alive)
					ui_element[i].Update();
			}
		}

		/// <summary>
		/// Draws the live elements from the lowest sort to the highest, so a higher sort lies on
		/// top; equal sorts keep their slot order.
		/// </summary>
		public void Draw()
		{
			int n = 0;
			for (int i = 0; i < MAX_UI_ELEMENTS; i++)
			{
				if (!ui_element[i].alive)
					continue;
				int j = n++;
				while (j > 0 && ui_element[draw_order[j - 1]].sort > ui_element[i].sort)
				{
					draw_order[j] = draw_order[j - 1];
					j--;
				}
				draw_order[j] = i;
			}
			for (int k = 0; k < n; k++)
				ui_element[draw_order[k]].Draw();
		}
	}
}
