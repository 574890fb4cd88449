/*
 * Declares the state of the game as one partial class with no methods: layout, timing and angle
 * constants, tunable values, mesh and text buffers, manager references, menu, pause and purchase
 * state, scores and achievement counters, colors, difficulty tables and input settings. Constants
 * fix a 1280 by 720 layout and the arena inside it. Every other field starts at its declared
 * default, or at the language default (0, false, null, KeyCode.None) until something assigns it.
 * No field is initialised from another, so the declarations need no order of setup. Related values
 * sit in matching sets, such as the u_, b_, X and MX mesh buffers or the color sets suffixed _0,
 * _1 and _2.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Crossfire
{
	public partial class CrossfireGame
	{
		public const int NUM_TRACERS = 20;
		public int atlas_width, atlas_height;
		public AtlasCoord[] atlas_coordinates;

		public const float BORDERS_THICK = 100.0f;
		/// <summary>
		/// 1280 / 40 gives 32 tiles across the full viewport width, while the 630-unit arena height
		/// gives 630 / 40 = 15.75, not a whole number of tiles.
		/// </summary>
		public const float TILE_SIZE = 40.0f;
		public int extra_gfx;
		public int extra_min, extra_max, extra_recommended;

		public const int NUM_TEXT_CHARS = 256;
		private const float STRING_OFFSET = 0.41f;

		public const int OVERLAY_UI_MAX_QUADS = 25;
		public const int X_QUADS_MIN = 256;
		public const int X_STEPS = 40; // bullet steps

		public const string IAB_KEY = "YOUR_LICENSE_PUBLIC_KEY";

		/// <summary>
		/// Despite their upper-case names, these four are ordinary instance fields, not constants,
		/// and read 0 until assigned.
		/// </summary>
		public float OVERLAY_LEFT, OVERLAY_TOP, OVERLAY_RIGHT, OVERLAY_BOTTOM;
		/// <summary>
		/// pause_fade: 1 means normal brightness; PauseFade lowers it toward 0.3 while paused.
		/// overlay_fade_all: master fade for the in-play overlay; multiplies the pause button and
		/// score bubble alpha.
		/// </summary>
		public float pause_fade = 1f, overlay_fade_all, overlay_fade_pause, overlay_fade_score;
		/// <summary>
		/// Further fade and pulse values for individual overlay elements; all start at 0, since
		/// only pause_fade has a non-zero default.
		/// </summary>
		public float overlay_score_pulse, overlay_fade_buttons;
		public float overlay_fade_dpad, overlay_fade_left, overlay_fade_right;
		public float overlay_fade_warp, overlay_fade_super;
		public float overlay_fade_victory, overlay_victory_pulse;
		public float overlay_tapjoy_pulse, overlay_fade_tapjoy; // TAPJOY: offers
		public int lastEarnedPoints;
		/// <summary>
		/// Unlike the const values around them, these two fade levels are instance fields with
		/// defaults of 0.4 and 0.6, so they can be changed at run time.
		/// </summary>
		public float OVERLAY_BTN_FADE1 = 0.4f, OVERLAY_BTN_FADE2 = 0.6f;
		public bool show_slider_position;

		/// <summary>
		/// The tracer arrays are only declared here, so each stays null until allocated.
		/// </summary>
		public Vector2[] tracer_pos;
		public float[] tracer_fade, tracer_rot;
		public Color[] tracer_color;
		public bool tracer_show;
		public int tracer_next;

		/// <summary>
		/// Starting as empty strings rather than null means their Length can be read without a null
		/// check.
		/// </summary>
		public string debug_text1 = string.Empty, debug_text2 = string.Empty, debug_text3 = string.Empty;

		public bool border_fade_out;
		public float border_fade;

		public Vector2[] atlas_left_top, atlas_right_bottom, text_left_top, text_right_bottom;
		public Vector2[] text_width_height, text_offset;
		public float[] text_advance;

		/// <summary>
		/// Two sets of mesh arrays with the same shape as the unprefixed set below: vertex
		/// positions, UVs, vertex colors and triangle indices; all stay null until allocated.
		/// </summary>
		public Vector3[] u_vertices; public Vector2[] u_UVs; public Color[] u_colors; public int[] u_triIndices;
		public Vector3[] b_vertices; public Vector2[] b_UVs; public Color[] b_colors; public int[] b_triIndices;

		public Vector3[] vertices; public Vector2[] UVs; public Color[] colors; public int[] triIndices;
		public int numTotalQuads, quadIndex, prevXSteps;
		public bool meshReset;
		/// <summary>
		/// Depth added per drawn quad, applied through z_offset_inc, so that later quads sort
		/// consistently against earlier ones. Callers that add to z_offset remove the same amount
		/// afterwards, so it returns to its starting value.
		/// </summary>
		public float z_offset, z_offset_inc;

		/// <summary>
		/// X_QUADS_STEP is a plain field despite its name. The X buffers are jagged arrays, so each
		/// outer element is a separate array and can be allocated at its own length.
		/// </summary>
		public int X_QUADS_STEP;
		public int[] XnumQuads;
		public Vector3[][] Xvertices; public Vector2[][] XUVs; public Color[][] Xcolors; public int[][] XtriIndices;

		public int MXnumQuads;
		public Vector3[] MXvertices; public Vector2[] MXUVs; public Color[] MXcolors; public int[] MXtriIndices;

		public float rot;
		private int vertex_count;
		/// <summary>
		/// CharacterInfo is Unity's per-glyph font metrics struct; this array holds one entry per
		/// glyph once filled.
		/// </summary>
		public CharacterInfo[] char_infos;
		public int char_res_w, char_res_h, char_height, char_base;

		/// <summary>
		/// References to the game's managers and camera; each is null until assigned, so any use
		/// before setup throws a NullReferenceException.
		/// </summary>
		public PlayerManager player_manager;
		public ParticleManager particle_manager;
		public EnemyManager enemy_manager;
		public ProjectileManager projectile_manager;
		public ItemManager item_manager;
		public SpawnManager spawn_manager;
		public RowManager row_manager;
		public GameCamera camera;
		public UIManager[] ui_manager;

		public bool alternate_frame;
		public GameState next_game_state;
		public GameState game_state;
		public int sub_state, old_sub_state;
		public float state_timer;

		public AudioLayer audio;
		public GameManager game_manager;

		private float time;

		private GameObject musicPlayer;
		private GameObject customizeControls;

		[HideInInspector]
		public MouseTabController MTC;
		private GameObject chapter6MP;
		/// <summary>
		/// Control points looked up by string key.
		/// </summary>
		private Dictionary<string, MouseTabControlPoint> mousePoints;

		/// <summary>
		/// Defaults to true, unlike the other bools in this class, which start false.
		/// </summary>
		private bool death_menu_active = true;

		public bool isBillingAvailable;
		public bool isBillingBound;
		public bool iap_waiting;
		private string iap_item;
		private int iapSelection;
		IAP_MODE iap_mode;

		public int active_wait;

		public const float MENU_DELAY = 0.5f;
		public const int ITEM_MAX = 5;
		public const int UNLOCKS_MAX = 12; // unlock maxes

		/// <summary>
		/// The large spacing is 1.5 times the small one (120 against 80).
		/// </summary>
		public const float MENU_SPACING_SMALL = 80.0f;
		public const float MENU_SPACING_LARGE = 120.0f;

		public int ui_vp;
		/// <summary>
		/// Declared long so they can hold values above int's maximum of 2,147,483,647.
		/// </summary>
		public long remaining_vp_unlocks;
		public long difference_unlocks_vp;
		public long[] buyvp_amount;
		public string[] buyvp_cost;
		public float BUYVP_OFFSET1, BUYVP_OFFSET2;

		public const int OPTIONS_MAX = 9;

		public int mp_track;
		public bool mp_paused;
		public float mp_filter, mp_pitch;

		public int ui_mp_track;
		public Rect rect_filter, rect_pitch;

		public const float OO_RIGHT = 300.0f;
		public const float OO_LEFT = 750.0f;

		public const int MENU_OPTIONS = 14;
		public const int PAUSE_OPTIONS = 4;
		public const int CONFIRM_OPTIONS = 2;
		public bool music_was_enabled;

		private bool waitingForTJ;

		public int unlock_selection;

		/// <summary>
		/// Nested map: for each control point, a dictionary from a mouse-tab action to a list of
		/// control points.
		/// </summary>
		private Dictionary<MouseTabControlPoint, Dictionary<MouseTabControlPoint.MOUSE_TAB_ACTIONS, List<MouseTabControlPoint>>> neighborsList;

		/// <summary>
		/// CONTROLS_MAX and OPTIONS2_MAX are instance fields despite their names; only OPTIONS2_MAX
		/// has a default, 2.
		/// </summary>
		public int CONTROLS_MAX;
		public bool ingame_options, options_changed, graphics_changed, controls_changed;

		public int OPTIONS2_MAX = 2;

		public const int NUM_STARS = 64;
		public const float STAR_RANGE_Y = 250.0f;

		private float time_delay_total;
		private bool show_skip;

		public int mode_start;
		public float MS_PAGE_WIDTH;
		public float MS_OFFSET_Y, MS_OFFSET_X, MS_SMALL_Y_OFFSET;
		public float[] mode_offsets_x;
		public float[] mode_offsets_y;
		public float mode_select_scroll, mode_select_destination, mode_select_old, mode_select_vel;
		public bool mode_select_set;

		public int scroller_ui;

		public int WAVE_STARTS;
		public float WS_STEP_WIDTH;
		public int wave_start;

		/// <summary>
		/// Static and not const, so one value is shared by every instance and can be assigned at
		/// run time.
		/// </summary>
		public static int MAIN_MENU_OPTIONS;
		public int[] menu_ui;
		public Rect[] menu_rect;
		public int menu_selection;
		public bool mouse_selected, mouse_select_enabled;

		/// <summary>
		/// The viewport is 16:9, since 1280 / 720 = 16 / 9.
		/// </summary>
		public const int VIEWPORT_WIDTH = 1280;
		public const int VIEWPORT_HEIGHT = 720;

		public int code_sequence;
		public float code_time;

		public const float FRAMETIME_IDEAL = 0.016666668f; // 1/60
		/// <summary>
		/// DrawTouchTracer subtracts FRAMETIME_MINIMUM, not the actual frame time, so tracers fade
		/// over a fixed number of frames (about 20) whatever the real frame rate.
		/// </summary>
		public const float FRAMETIME_MINIMUM = 0.05f; // 1/20, allow framerate to drop to 20fps
		public const float FRAMETIME_RATIO_MAXIMUM = 20.0f; // if 1f / FRAMETIME_ACTUAL > FRAMETIME_RATIO_MAXIMUM, then use that as the total.

		/// <summary>
		/// ARENA_TOP equals TOP_BORDER (45), and ARENA_TOP + ARENA_HEIGHT = 45 + 630 = ARENA_BOTTOM
		/// (675). That leaves 720 − 675 = 45 below the arena, matching the top. Horizontally,
		/// ARENA_LEFT 0 + ARENA_WIDTH 1280 = ARENA_RIGHT, the whole VIEWPORT_WIDTH, consistent with
		/// SIDE_BORDER 0. Each is a separate literal, so changing one means keeping the others in
		/// step by hand.
		/// </summary>
		public const float TOP_BORDER = 45.0f;
		public const float SIDE_BORDER = 0.0f;
		public const float ARENA_WIDTH = 1280.0f;
		public const float ARENA_HEIGHT = 630f;
		public const float ARENA_LEFT = 0.0f;
		public const float ARENA_RIGHT = 1280.0f;
		public const float ARENA_TOP = 45.0f;
		public const float ARENA_BOTTOM = 675.0f;

		public float dead_acc;

		/// <summary>
		/// Despite the DEGREES_ names, every value is in radians: Mathf.Deg2Rad is π/180, so
		/// DEGREES_90 is π/2. Because Deg2Rad is itself a constant, these can stay const.
		/// </summary>
		public const float DEGREES_360 = 360 * Mathf.Deg2Rad;		// 6.28318530718f;
		public const float DEGREES_270 = 270 * Mathf.Deg2Rad;		// 4.71238898038f;
		public const float DEGREES_180 = 180 * Mathf.Deg2Rad;		// 3.14159265359f;
		public const float DEGREES_135 = 135 * Mathf.Deg2Rad;		// 2.35619449019f;
		public const float DEGREES_120 = 120 * Mathf.Deg2Rad;		// 2.09439510239f;
		public const float DEGREES_90 =	  90 * Mathf.Deg2Rad;		// 1.57079632679f;
		public const float DEGREES_60 =	  60 * Mathf.Deg2Rad;		// 1.04719755119f;
		public const float DEGREES_45 =	  45 * Mathf.Deg2Rad;		// 0.78539816339f;
		public const float DEGREES_30 =	  30 * Mathf.Deg2Rad;		// 0.52359877559f;
		public const float DEGREES_15 =	  15 * Mathf.Deg2Rad;		// 0.26179938779f;
		public const float DEGREES_1 =     1 * Mathf.Deg2Rad;		// 0.01745329251f;
		public const float DEGREES_0 =     0 * Mathf.Deg2Rad;		// 0.00000000000f;
		public const int SAVE_ID = 255;

		private const float LARGE_BUFFER = 12.0f;
		private const float SMALL_BUFFER = 8.0f;
		private const float WAVE_BUFFER = 8.0f;
		private const float UPGRADE_BUFFER = 4.0f;
		public float wave_timer;

		public int orb_drop_count;
		/// <summary>
		/// Integer handles and counters for on-screen score, wave and bonus elements; all start at
		/// 0.
		/// </summary>
		public int ui_score, ui_wave, ui_wave_popup, ui_time_bonus, ui_hit_bonus, ui_bonus_gems;
		public long saved_score;

		public int hit_count, score_bonus, hit_bonus, time_bonus;
		public bool wave7_hint;

		public bool used_warp;
		public int used_warp2;
		public int used_super;

		public int start_wave;

		public int story_state;
		public bool re_upgrade;
		public bool next_chapter;
		public bool tutorial_screen, tutorial_superfire, tutorial_force;
		public int tutorial_screen_type;

		public int double_tap_count;
		public int swipe_vert_frames, swipe_count;

		/// <summary>
		/// Initialised to an empty dictionary rather than null, so entries can be added at once.
		/// </summary>
		public Dictionary<string, string> flurry_params = new Dictionary<string, string>();

		public bool pause_shop;

		/// <summary>
		/// The upgrade constants come in plain and hyper pairs: base 10 against 60, increment 3
		/// against 5.
		/// </summary>
		public const int U_ADD = 3;
		public const int U_ADD_HYPER = 5;
		public const int U_BASE = 10;
		public const int U_BASE_HYPER = 60;
		public int UPGRADE_OPTIONS;
		public int upgrade_select, upgrade_column;
		public int ui_player_shop;
		public int ui_bonus_up1, ui_bonus_up2, ui_bonus_up3;
		public int ui_subheader;
		public Rect[] upgrade_rect;
		public float US_LEFT_COLUMN, US_RIGHT_COLUMN, US_BUTTON_SIZE, US_ROW_TOP, US_ROW_SPACING, US_COLUMN_SPACING;
		public int temp_upgrade_value;

		public int pause_state;
		public float pause_timer;
		public int pause_selection;

		public int old_color;
		public const string HYPER_NAME = "DARK";

		public float brightness_overload;
		public float bg_hue, bg_hue_hi, bg_saturation, bg_value;
		public float star_speed_min, star_speed_max;
		public Vector2[] star_pos;
		public float[] star_speed;
		/// <summary>
		/// An instance field despite its name, reading 0 until assigned.
		/// </summary>
		public float FRAMETIME_TOO_SLOW;
		public bool slow_frametime;

		public Color C_ui_backdrop0, C_ui_backdrop1, C_ui_backdrop2, C_ui_outline1, C_ui_outline2, C_ui_highlight1, C_ui_highlight2, C_stars1, C_stars2;
		/// <summary>
		/// Three further sets with the same nine color names as the set above, distinguished by the
		/// suffixes _0, _1 and _2.
		/// </summary>
		public Color C_ui_backdrop0_0, C_ui_backdrop1_0, C_ui_backdrop2_0, C_ui_outline1_0, C_ui_outline2_0, C_ui_highlight1_0, C_ui_highlight2_0, C_stars1_0, C_stars2_0;
		public Color C_ui_backdrop0_1, C_ui_backdrop1_1, C_ui_backdrop2_1, C_ui_outline1_1, C_ui_outline2_1, C_ui_highlight1_1, C_ui_highlight2_1, C_stars1_1, C_stars2_1;
		public Color C_ui_backdrop0_2, C_ui_backdrop1_2, C_ui_backdrop2_2, C_ui_outline1_2, C_ui_outline2_2, C_ui_highlight1_2, C_ui_highlight2_2, C_stars1_2, C_stars2_2;

		public Color C_p0_0, C_p0_1, C_p0_2, C_p0_3, C_p0_4, C_p0_0s, C_p0_3s;
		public Color C_p1_0, C_p1_1, C_p1_2, C_p1_3, C_p1_4;
		public Color C_p2_0, C_p2_1, C_p2_2, C_p2_3, C_p2_4;

		public Color C_shield_color, C_shield_color2, C_shield_color3;
		public Color C_super_color0, C_super_color1, C_super_color2, C_super_color3;
		public Color C_enemy_yellow0, C_enemy_yellow1, C_enemy_yellow2, C_enemy_yellow3;
		public Color C_enemy_red0, C_enemy_red1, C_enemy_red2, C_enemy_red3;
		public Color C_enemy_blue0, C_enemy_blue1, C_enemy_blue2, C_enemy_blue3;
		public Color C_white, C_white2, C_gray, C_black;

		public float bg_gradient_mod;
		public float bg_fill_flash;
		public int bg_texture_index;

		public Random random;

		public int bloom_settings;
		public float pulse, pulse_out;

		public float time_bomb;

		public Stats[] stats;
		public Achievements achievements;
		public Store store;
		public Unlocks unlocks;
		public long victory_points_crystal;

		/// <summary>
		/// Scores and point totals are long, like the other running totals in this class, so large
		/// totals do not overflow int.
		/// </summary>
		public long victory_points;
		public long high_score_normal, high_score_dark;
		public long score_comp_normal, score_comp_dark;
		public long score_chapter;
		public long score_total;
		public bool upgrade_screen_unlocked;
		public bool auto_upgrade;
		public int ach_slowdown_kills;
		public int ach_nohit_waves;
		public int ach_consecutive_waves;
		public bool ach_no_antishield;
		public int ach_no_antishield_count;

		/// <summary>
		/// Each rainbow effect pairs an on/off flag with its own cycle value.
		/// </summary>
		public bool rainbow_shots;
		public float rainbow_shots_cycle;
		public bool rainbow_explode;
		public float rainbow_explode_cycle;
		public bool rainbow_super;
		public float rainbow_super_cycle;

		public bool done_spawning;
		public int wave_num;
		public bool cheat_inv;
		public bool dark_coming_soon;

		public bool paused;
		public int pause_player;
		public float menu_camera_offset;
		public bool half_speed;

		public bool option_sfx;
		public bool option_music;
		public bool option_vibration;
		public bool pause_hide;
		public float timer1, timer2;

		public bool running_slow;
		public bool trial_mode;
		public bool hyper_mode;
		public bool score_attack;
		public bool new_game_plus;
		public bool new_upgrades;
		public bool brighten;
		public bool mouse_controls, mouse_auto_fire;
		public int mouse_tilt;
		public Vector2 mouse_position;
		public RaycastHit raycast_hit;
		public string ray_coords;

		public Vector2 button_large, button_small, button_wave, button_mode, button_upgrade;

		/*
		 * Difficulty Constants
		 */

		public int sa_repeat;
		/// <summary>
		/// The difficulty tables are only declared here and remain null until filled;
		/// d_score_multiplier and d_hyper_multiplier further down belong with them.
		/// </summary>
		public int difficulty;
		public float[] d_accelerator;
		public float[] d_accel_max;
		public float[] d_enemy_shots;
		public float[] d_damage;
		public float[] d_player_super;
		public int[] d_player_flash;
		public int[] d_player_health;
		public float[] d_orb_value;
		public string[] d_name;
		public string[] death_tip;
		public string[] death_tip2;
		public string[] leaderboard_ids;
		public string crystal_vc_id;

		public bool[] alternating;

		public int sound_spawn;
		public int sound_mega_spawn;
		public int sound_hit;
		public int sound_shield;
		public int sound_deflect;
		public int sound_small_explode;
		public int sound_flip;
		public int sound_ammo;
		public int sound_super_full;
		public int sound_warp;
		private int illegal_values;

		public int[] start_waves;

		public string[] story_strings1;
		public string[] story_strings2;
		public string[] story_strings3;
		public string[] story_strings4;
		public string[] end_strings;

		public string[] story_hyper1;
		public string[] story_hyper2;
		public string[] story_hyper3;
		public string[] story_hyper4;
		public string[] end_hyper;

		public float[] w_enemy_hp;
		public float[] w_enemy_hp_hyper;

		public float achieve_timer;

		public int[] d_score_multiplier;
		public int[] d_hyper_multiplier;

		public int TURBO_BONUS;
		public ItemType last_it;

		/*
		 * Touch Controls
		 */

		public static bool dpadConnected;
		public float VOFFSET_SIDE;
		public float VOFFSET_DIAGONAL;
		public float VOFFSET_BOTTOM;
		public Rect[] buttons;
		public Vector2[] buttons_center;
		public int[] buttons_active;
		public bool double_button_super, double_button_warp;

		public Rect pause_button;
		public Vector2 pause_center;
		public int pause_active;

		private bool gpadConnected;
		public Vector2 screen_size;
		/// <summary>
		/// Static, so every instance shares the one AndroidJavaObject, Unity's wrapper around a
		/// Java object.
		/// </summary>
		private static AndroidJavaObject currentConfig;
		private bool psPhoneSlided;

		public TouchStruct touch;
		public bool touch_movement, touch_relative;
		public bool tilt_movement, touch_button;

		public ControlStruct control_options;
		public bool control_options_changed;

		/// <summary>
		/// The touch and tilt tuning values are instance fields, not constants, and read 0 until
		/// assigned.
		/// </summary>
		public float TOUCH_RANGE;
		public float TOUCH_OFFSET;
		public float TILT_DEADZONE;
		public float TILT_RANGE;
		public float VDPAD_OFFSET;
		public float VDPAD_SIZE_X, VDPAD_SIZE_Y, VBUTTON_OFFSET, VBUTTON_SIZE_X, VBUTTON_SIZE_Y;
		/// <summary>
		/// VBUTTON_NORMAL and VBUTTON_BORDER share the value 54, while VBUTTON_PAUSE is two thirds
		/// of that (36).
		/// </summary>
		public const float VBUTTON_NORMAL = 54.0f;
		public const float VBUTTON_PAUSE = 36.0f;
		public const float VBUTTON_BORDER = 54.0f;
		public const float VBUTTON_DRAW = 0.9f;

		/// <summary>
		/// The two distance limits are stored squared (80 × 80 = 6400, 150 × 150 = 22500) so they
		/// can be compared with a squared distance without a square root. A double tap may be
		/// spread over 150 units against 80 for a single tap.
		/// </summary>
		public const float SWIPE_DIST = 30.0f;
		public const float TAP_MAX_DIST_SQ = 80 * 80;
		public const float DOUBLE_TAP_MAX_DIST_SQ = 150 * 150;
		public const float TAP_MAX_TIME = 0.5f;

		private Vector2 mouse_first;
		private Vector2 mouse_second;

		/*
		 * end of Touch Controls
		 */


		public float ANALOG_INVERTER;
		/// <summary>
		/// Stick flags and counters for the left and right sticks and the warp, super and pause
		/// inputs; all start false or 0.
		/// </summary>
		public bool stick_left, stick_right;
		public int stick_warp, stick_super, stick_pause;

		public int input_mouse_fire, input_mouse_super, input_mouse_warp;
		public int MAX_MOUSE_CONTROLS;
		public int mouse_control_type;

		/// <summary>
		/// KeyCode fields start at KeyCode.None, value 0, until a binding is assigned.
		/// </summary>
		public KeyCode input_kb_fire, input_kb_fire_alt, input_kb_super, input_kb_super_alt, input_kb_warp, input_kb_warp_alt;
		public int MAX_KEYBOARD_CONTROLS;
		public int keyboard_control_type;

		public KeyCode input_gp_fire, input_gp_fire_alt, input_gp_super, input_gp_super_alt, input_gp_warp, input_gp_warp_alt;
		public int MAX_GAMEPAD_CONTROLS;
		public int gamepad_control_type;

		public bool[] button_last_state;

		public int super_fire_count;
		public int warp_count;

		/// <summary>
		/// Frame counters for the four directions; with no access modifier they are private and
		/// start at 0.
		/// </summary>
		int up_frames;
		int down_frames;
		int left_frames;
		int right_frames;
	}
}
