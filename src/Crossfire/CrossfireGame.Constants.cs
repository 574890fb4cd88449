namespace Crossfire
{
	public partial class CrossfireGame
	{
		/// <summary>
		/// Saved as an int (CONTROL_MODE), so the order stays TOUCH, BUTTONS, TILT.
		/// </summary>
		public enum MoveInputType
		{
			TOUCH,
			BUTTONS,
			TILT
		}

		/// <summary>
		/// Chapters, indexing stats[] and the per-mode tables. Slot i of the chapter screen is
		/// chapter i+1: waves 1-30, 101-130, 31-60, 131-160, 61-90, and 91-100 for the epilogue.
		/// </summary>
		public const int U_LUNAR_SKIES = 0;
		public const int U_BLOODY_INFERNO = 1;
		public const int U_EMERALD_VALLEY = 2;
		public const int U_ETERNAL_BLIZZARD = 3;
		public const int U_NIGHT_FALL = 4;
		public const int U_COSMIC_CORE = 5;
		public const int U_MODE_NUM = 6;

		// achievement slots of the Achievements arrays
		public const int ACHIEVE_COMPOSITE = (int)AchieveType.SCORE_COMPOSITE;
		public const int ACHIEVE_SCORE = (int)AchieveType.SCORE_TOTAL;
		public const int ACHIEVE_VICTORY = (int)AchieveType.VICTORY_POINTS;
		public const int ACHIEVE_NUM = (int)AchieveType.NUM_ACHIEVEMENTS;

		/// <summary>
		/// ui_manager indices: the achievements and Google Play screens use the menu layer, the
		/// store and the unlock grid the pause layer.
		/// </summary>
		public const int AUTH_UI = 1;
		public const int UW_UI = 2;

		// UI sort orders
		public const int UI_ORDER_GAME_MENU = 7000;
		public const int UI_ORDER_MENU_ITEM = 7500;

		/// <summary>
		/// Store screen: slot 0 is BACK, slots 1..STORE_NUM_ITEMS the store items.
		/// </summary>
		public const int STORE_NUM_ITEMS = 4;
		public const int MENU_UW_BACK = 0;
		public const int MENU_UW_NUM_SELECT = STORE_NUM_ITEMS + 1;

		// achievements screen slots
		public const int MENU_AUTH_BACK = 0;
		public const int MENU_AUTH_ACHIEVE = 1;
		public const int MENU_AUTH_NUM_SELECT = 2;

		/// <summary>
		/// Google Play screen slots: BACK and SIGN OUT (SIGN IN when signed out) are 0 and 1, the
		/// signed-in items follow from 2 in the order they are built.
		/// </summary>
		public const int MENU_GPG_BACK = 0;
		public const int MENU_GPG_SIGN_OUT = 1;
		public const int MENU_GPG_ACHIEVE = 2;
		public const int MENU_GPG_SP_LEADERBOARDS = 3;
		public const int MENU_GPG_SAVE = 4;
		public const int MENU_GPG_LOAD = 5;
		public const int MENU_GPG_SYNC = 6;
		public const int MENU_GPSS_NUM_SELECT = 7;
		public const int MENU_GPS_NUM_SELECT = 2;

		/// <summary>
		/// Unlock grid: items 0-4 and 5-9 are the two groups of five, STORE_I is the BUY button.
		/// PAUSE_UW is the pause page that opens the store ("GET MORE POINTS").
		/// </summary>
		public const int UW_HALF = 5;
		public const int STORE_I = 10;
		public const int PAUSE_UW = 4;

		public const int MUSIC_MAIN = 6;
		public const int SND_UI_PURCHASE = 35;
		public const int SND_UI_SELECT_OPTION = 31;

		public const float NEXT_STATE_TIMER = MENU_DELAY;
		public const float VICTORY_PULSE_MAX = 1.5f;
		public const float BIG_MENU_OFFSET = 350.0f;
	}
}
