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

		public UIManager(CrossfireGame g)
		{
			game = g;
			ui_element = new UIElement[MAX_UI_ELEMENTS];
			for (int i = 0; i < MAX_UI_ELEMENTS; i++)
				ui_element[i] = new UIElement(game);
		}

		public void Initialize(int i)
		{
			index = i;
		}

		public int CreateUIElement(Vector2 pos, int sort, UIElementType type)
		{
			return -1;
		}

		public int CreateUIElement(Vector2 pos, int sort, UIElementType type, string s1)
		{
			return -1;
		}

		public int CreateUIElement(Vector2 pos, int sort, UIElementType type, string s1, string s2)
		{
			return -1;
		}

		public int CreateUIElement(Vector2 pos, int sort, UIElementType type, string s1, string s2, string s3)
		{
			return -1;
		}

		public void DestroyAll()
		{
		}

		public void DestroyType(UIElementType type)
		{
		}

		public bool TypeExists(UIElementType type)
		{
			return false;
		}

		public void Update(bool b)
		{
		}

		public void Draw()
		{
		}
	}
}
