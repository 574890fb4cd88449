namespace Crossfire
{
	/// <summary>
	/// Top-level screen state. GS_MAIN_MENU must be 0 (menus test game_state against 0). MAIN_MENU,
	/// GS_ACHIEVEMENTS_ANDROID and GS_AMAZON are other names of GS_MAIN_MENU, GS_GOOGLE_PLAY and
	/// GS_GPGS_FAIL, so every state set under them has an Update and a Draw case.
	/// </summary>
	public enum GameState
	{
		GS_MAIN_MENU = 0,
		MAIN_MENU = GS_MAIN_MENU,
		GS_MODE_SELECT,
		GS_WAVE_SELECT,
		GS_STORY,
		GS_OPTIONS,
		GS_OPTIONS2,
		GS_CONTROLS,
		GS_GAMEPLAY,
		GS_ENDING,
		GS_MUSIC_PLAYER,
		GS_ACHIEVEMENTS,
		GS_UNLOCKS,
		GS_VICTORY_POINTS,
		GS_VICTORY_POINTS2,
		GS_STORE,
		GS_STORE2,
		GS_GOOGLE_PLAY,
		GS_TAPJOY_FAIL,
		GS_CHARTBOOST_FAIL,
		GS_GPGS_FAIL,
		GS_ACHIEVEMENTS_ANDROID = GS_GOOGLE_PLAY,
		GS_AMAZON = GS_GPGS_FAIL
	}

	/// <summary>
	/// What a UIElement is; UIElement.Update and Draw switch on it. STORY_LINE and STORY_LINE_MAJOR
	/// are other names of STORY_SCROLL and STORY_MAJOR.
	/// </summary>
	public enum UIElementType
	{
		SCREEN_TITLE,
		TITLE_CROSSFIRE,
		BACKGROUND_UI,
		MENU_ITEM,
		MEDIUM_MENU_ITEM,
		MENU_OPTION,
		MENU_CONTROL,
		MENU_CRYSTAL,
		MENU_IMAGE,
		MENU_FADE,
		MENU_FORWARD,
		SLIDER_CONTROL,
		SCROLLER,
		SELECT_BACKDROP,
		MODE_ITEM,
		MODE_ARROW,
		MODE_SCORE,
		WAVE_ITEM,
		DIFFICULTY_ITEM,
		SMALL_POPUP,
		MEDIUM_POPUP,
		BIG_POPUP,
		ROUND_BONUS,
		CONGRATS,
		SCOREBOARD,
		UNLOCK,
		UPGRADE_PLAYER,
		RAINBOW,
		TUTORIAL,
		POWER_METER,
		ACHIEVEMENT_ADD,
		VICTORY_ADD,
		STORY_BARS,
		STORY_TEXT,
		STORY_SCROLL,
		STORY_MAJOR,
		STORY_LINE = STORY_SCROLL,
		STORY_LINE_MAJOR = STORY_MAJOR
	}

	/// <summary>
	/// Text alignment relative to the given position.
	/// </summary>
	public enum StringOffset
	{
		LEFT,
		CENTER,
		RIGHT
	}

	/// <summary>
	/// The three powerups come first, so (int)type is their 0..2 slot in
	/// Achievements.items_collected.
	/// </summary>
	public enum ItemType
	{
		POWERUP_SHIELD,
		POWERUP_ORB,
		POWERUP_BOMB,
		ORB,
		CREDITS,
		IT_HEALTH
	}

	public enum EnemyType
	{
		BLASTER,
		BURNER,
		MEGABURNER,
		SPREAD,
		SUPERVISOR,
		MEGASHIELD,
		MEGASPINNER,
		MEGABLOCKER,
		UFO1,
		UFO2
	}

	public enum ProjectileType
	{
		PLAYER_VULCAN,
		PLAYER_MISSILE,
		ENEMY_DEFAULT,
		ENEMY_REDUCED,
		ENEMY_BURNER,
		ENEMY_BURNER_LIGHT
	}

	public enum TeamType
	{
		PLAYER,
		ENEMY
	}

	/// <summary>
	/// Row index into GameCamera.camera_shake, so the values are 0..4.
	/// </summary>
	public enum CameraShakeType
	{
		PLAYER_HIT = 0,
		ENEMY_DESTROY = 1,
		WARP_FAIL = 2,
		BIG_EXPLOSION = 3,
		LASER = 4
	}

	/// <summary>
	/// Placement of the virtual buttons, chosen by UpdateControlOptions and laid out by SetButtons.
	/// </summary>
	public enum ButtonLayoutType
	{
		S_L_BOTTOM,
		S_L_SIDE,
		S_L_CORNER,
		S_R_BOTTOM,
		S_R_SIDE,
		S_R_CORNER,
		S_MIDDLE,
		SD_BOTTOM,
		SD_SIDE,
		SD_CORNER,
		WS_L_BOTTOM,
		WS_L_SIDE,
		WS_L_DIAGONAL,
		WS_R_BOTTOM,
		WS_R_SIDE,
		WS_R_DIAGONAL,
		WS_CORNERS,
		WS_CORNERS_SWAP,
		WSD_NORMAL,
		WSD_NORMAL_SWAP,
		WSD_BOTTOM_MIDDLE,
		WSD_CORNER_BOTTOM,
		WSD_CORNER_SIDES,
		SPECIAL
	}

	// The four option enums below are compared as ints with the saved control options, which
	// cycle through 0, 1 and 2.
	public enum LayoutTypes
	{
		CLASSIC = 0,
		REVERSE = 1,
		ALTERNATE = 2
	}

	public enum SensitivityTypes
	{
		SMALLEST = 0,
		NORMAL = 1,
		LARGEST = 2
	}

	public enum AlignmentTypes
	{
		LEFT = 0,
		RIGHT = 1,
		DYNAMIC = 2
	}

	public enum WidthTypes
	{
		NARROW = 0,
		NORMAL = 1,
		WIDE = 2
	}

	public enum SpawnPattern
	{
		IN_CYCLONE,
		IN_SPIRAL
	}

	public enum SpawnSwoop
	{
		SIDE
	}

	/// <summary>
	/// Index into CrossfireGame.ui_manager: 1 holds the menus and gameplay UI, 2 the pause menu,
	/// options and tutorials, drawn on top.
	/// </summary>
	public enum OverlayId
	{
		UI = 1,
		FX = 2
	}

	/// <summary>
	/// The nineteen achievements in the index order of the Achievements arrays.
	/// </summary>
	public enum AchieveType
	{
		WARP_100 = 0,
		GEMS_10000,
		EVERY_POWERUP,
		EVERY_ENEMY,
		DESTROY_1000,
		SUPER_KILLS,
		SLOWDOWN_KILLS,
		WAVES_NO_SUPER,
		PERFECT_WAVES,
		ALL_WAVES_1_LIFE,
		WAVES_1000,
		NORMAL_CHAPTERS,
		DARK_CHAPTERS,
		ACE_CHAPTERS,
		MILLION_ALL_CHAPTERS,
		SCORE_1_LIFE,
		SCORE_COMPOSITE,
		SCORE_TOTAL,
		VICTORY_POINTS,
		NUM_ACHIEVEMENTS
	}
}
