/*
 * Holds the state of one on-screen widget of many kinds, chosen by type. A new instance is
 * inactive until a Create overload fills its strings and calls Initialize, which marks it alive
 * and starts alpha at 0 so it fades in. Each frame Update moves alpha toward 1 or 0 and advances
 * the type's animation values; Draw then picks a routine by type that reads alpha, the anim_state
 * fields and the flash and special flags. Update should run before Draw, since Draw reads what
 * Update derives, but several draw routines also write anim_state3 or anim_state4 themselves.
 * FadeAndDie flips the fade so that Update clears alive once alpha reaches 0.
 */
using UnityEngine;

namespace Crossfire
{
	/// <summary>
	/// The generic fields (anim_state through anim_state4, flash, special, special2, special3, the
	/// display strings) carry a different meaning for each UIElementType, so read the matching
	/// Update case and Draw routine together before reusing one for a new purpose.
	/// </summary>
	public class UIElement
	{
		// ALL UI ELEMENTS ARE 1280 X 720 RES

		// UI CONSTANTS:
		public static float PM_POWER_FULL = 0.925f;
		/// <summary>
		/// Size factors for the power meter diamonds: a full segment is drawn at PM_SIZE *
		/// PM_POWER_FULL and an empty one at PM_SIZE * PM_POWER_EMPTY, so with PM_SIZE 12 that is
		/// 11.1 against 10.2. They are static and writable, so changing them affects every element.
		/// </summary>
		public static float PM_POWER_EMPTY = 0.85f;
		/// <summary>
		/// Also serves as the width of many plain bars and headers, not only of the scroller track,
		/// so changing it widens those too.
		/// </summary>
		public const float SCROLLER_WIDTH = 600.0f;
		/// <summary>
		/// Base text sizes; the DrawString helpers multiply them by their scale argument, so
		/// DrawStringSmall at scale 1.5 asks for size 21 and DrawStringLarge at 1.2 for 33.6.
		/// </summary>
		public const float LARGE_STRING = 28.0f;
		public const float SMALL_STRING = 14.0f;

		/// <summary>
		/// Every draw call, color and shared game value (player, scroll, flags, timers) is reached
		/// through this reference, which the constructor sets once.
		/// </summary>
		CrossfireGame game;

		public int element_num;
		public UIElementType type;
		public int sort;

		/// <summary>
		/// False from the constructor until Create; set back to false only by Update, on the first
		/// frame after a FadeAndDie fade has brought alpha to 0.
		/// </summary>
		public bool alive;
		public bool menu;
		public Vector2 position;
		public float rotation;
		/// <summary>
		/// Kept in 0..1 by the fades; nearly all draw routines multiply their quad and text alpha
		/// by it, and many derive their slide offset from it.
		/// </summary>
		public float alpha; // alpha of ui element
		public int owner;
		/// <summary>
		/// When true Update raises alpha toward 1, when false it lowers alpha toward 0; fade_die
		/// then decides whether reaching 0 ends the element.
		/// </summary>
		public bool fade_in;
		public bool fade_die;
		/// <summary>
		/// Alpha change per unit of CrossfireGame.FRAMETIME_ACTUAL; the default 2.0 means a full
		/// fade in or out takes half of one such unit.
		/// </summary>
		public float fade_speed;
		public float anim_state; // general animation value for ui elements	
		public float anim_state2; // offset for general animation function
		public float anim_state3; // for element specific animation functions
		/// <summary>
		/// Mostly written by draw routines as the slide factor (1 - alpha)^2; for SCROLLER and
		/// SLIDER_CONTROL it is the control's position, for STORY_TEXT a start delay, for
		/// STORY_SCROLL and STORY_MAJOR the game.state_timer value at which scrolling begins, and
		/// for CONGRATS a glow amount.
		/// </summary>
		public float anim_state4;
		/// <summary>
		/// Alpha multiplier for the wave and score text that DrawBackgroundUI draws, so those stay
		/// dimmer than the element itself.
		/// </summary>
		public float BG_FADE1 = 0.5f;
		public float BG_FADE2 = 0.75f;
		/// <summary>
		/// Half the spacing between meter diamonds and the base diamond size; DrawPlayerPowerMeter
		/// overwrites it with its size argument and the superfire tutorial page sets it to 42, so
		/// its value depends on which of those ran last.
		/// </summary>
		public float PM_SIZE = 16;
		
		public string display_string;
		public string display_string2;
		public string display_string3;
		public string display_string4; // not used
		// for unlock and achievement ui elements
		public bool unlocked;
		/// <summary>
		/// A negative value means no timer; a positive value counts down in Update for popups and
		/// the victory and achievement banners, and reaching 0 calls FadeAndDie.
		/// </summary>
		public float death_timer;
		/// <summary>
		/// For popups and menu items a steady highlight flag; for MENU_IMAGE and the MENU_FADE
		/// group Update consumes it as a one-shot pulse; for story scrolls Update sets it to mark
		/// that scrolling has started.
		/// </summary>
		public bool flash;
		/// <summary>
		/// Read only by WAVE_ITEM and DIFFICULTY_ITEM, where it takes precedence over flash and
		/// gives a slower, wider pulse.
		/// </summary>
		public bool flash_alot;
		public bool special;
		/// <summary>
		/// Meaning per type: the tutorial page number, the last seen segments_full for POWER_METER,
		/// which rainbow flag to show for RAINBOW, the final draw argument for MENU_IMAGE, the mode
		/// number for MODE_ITEM, and a VP marker for MENU_ITEM.
		/// </summary>
		public int special2;
		public bool special3;

		// Used for Tutorial cycle animation
		float anim_state10;
		/// <summary>
		/// Starting at 0.5 keeps the second arrow's pulse half a cycle behind the first, so the two
		/// movement arrows blink alternately.
		/// </summary>
		float anim_state11 = 0.5f;

		
		/// <summary>
		/// Only stores the game reference; all other state is set when Create runs.
		/// </summary>
		public UIElement (CrossfireGame g) // constructor just takes reference to game
		{
			game = g;
			alive = false;
		}

		/// <summary>
		/// The string is assigned after the base Create because that call resets every display
		/// string to empty.
		/// </summary>
		public void Create (Vector2 pos, int e_num, int s, UIElementType ut, int o, string s1)
		{
			Create (pos, e_num, s, ut, o);
			display_string = s1;
		}

		public void Create (Vector2 pos, int e_num, int s, UIElementType ut, int o, string s1, string s2)
		{
			Create (pos, e_num, s, ut, o);
			display_string = s1;
			display_string2 = s2;
		}

		public void Create (Vector2 pos, int e_num, int s, UIElementType ut, int o, string s1, string s2, string s3)
		{
			Create (pos, e_num, s, ut, o);
			display_string = s1;
			display_string2 = s2;
			display_string3 = s3;
		}

		/// <summary>
		/// Every Create path ends here, so reusing an element for a new widget clears its strings
		/// and all animation state through Initialize.
		/// </summary>
		public void Create (Vector2 pos, int e_num, int s, UIElementType ut, int o)
		{
			position = pos;
			type = ut;
			element_num = e_num;
			sort = s;
			display_string = string.Empty;
			display_string2 = string.Empty;
			display_string3 = string.Empty;
			display_string4 = string.Empty;
			owner = o;
			Initialize ();
		}

		/// <summary>
		/// Resets state for a fresh appearance: alive, unlocked and fading in from alpha 0, with no
		/// flash, no death timer and all animation values at 0.
		/// </summary>
		public void Initialize ()
		{
			alive = true;
			menu = false;
			unlocked = true;
			alpha = 0;
			fade_in = true;
			fade_die = false;
			flash = false;
			special = false;
			special2 = 0;
			special3 = false;
			fade_speed = 2.0f;
			anim_state = 0;
			anim_state2 = 0;
			anim_state3 = 0;
			anim_state4 = 0;
			rotation = 0;
			// -1 keeps the countdown off, because Update only counts down while death_timer is
			// above 0.
			death_timer = -1.0f;
			switch (type) {
			case UIElementType.POWER_METER:
				fade_speed = 2.0f;
				break;
			}
		}

		/// <summary>
		/// Fading comes first, then the type switch; several cases overwrite alpha after the fade
		/// (power meter, story and delayed banners), so their rules win over the plain fade for
		/// that frame.
		/// </summary>
		public void Update ()
		{
			
			// Fades use FRAMETIME_ACTUAL while the periodic phases below use FRAMETIME_RATIO, so
			// changing one of those game values affects only the animations that use it.
			if (fade_in) {
				if (alpha < 1.0f)
					alpha = Mathf.Min (1.0f, alpha + fade_speed * CrossfireGame.FRAMETIME_ACTUAL);
			} else {
				if (alpha > 0.0f)
					alpha = Mathf.Max (0.0f, alpha - fade_speed * CrossfireGame.FRAMETIME_ACTUAL);
				else {
					// With alpha at 0.1 and fade_speed 2, alpha reaches 0 after 0.05 units of
					// frame time and alive is cleared on the following Update, so the element gets
					// one more Draw at alpha 0.
					if (fade_die && alive) {
						alive = false;
					}
				}
			}

			switch (type) {
			case UIElementType.POWER_METER:
				// While not dying the meter is recentred horizontally and follows the player's
				// vertical position; during a warp it fades by 0.15 per frame ratio instead. In
				// both cases the result is multiplied by the player's alpha and stored, so that
				// product carries into the next frame's value.
				if (!fade_die) {
					position.x = CrossfireGame.SCREEN_CENTER.x;
					if (game.player_manager.player [0].warping) {
						alpha = Mathf.Max (0.0f, alpha - 0.15f * CrossfireGame.FRAMETIME_RATIO);
						alpha *= game.player_manager.player [0].alpha;
					} else {
						position.y = game.FlipPositionScaled (game.player_manager.player [0].position, 0.98f).y;
						alpha = Mathf.Min (1.0f, alpha + 0.05f * CrossfireGame.FRAMETIME_RATIO);
						alpha *= game.player_manager.player [0].alpha;
					}
				}				
				// special2 holds last frame's segment count, so a rise (for example 2 to 3) sets
				// anim_state3 to 1; it then decays over one unit of frame time and drives the
				// burst drawn in DrawPlayerPowerMeter while above 0.01.
				if (game.player_manager.player [0].segments_full > special2) {
					anim_state3 = 1.0f;
				} else {
					if (anim_state3 > 0.0f)
						anim_state3 = Mathf.Max (0.0f, anim_state3 - CrossfireGame.FRAMETIME_ACTUAL);
				}
				// Stored after the comparison so the next frame compares against this frame's
				// count; a drop in count only updates it.
				special2 = game.player_manager.player [0].segments_full;
				break;
			case UIElementType.UPGRADE_PLAYER:
				// The phase advances 0.05 per frame ratio and wraps at 2π, a period of about 126
				// frame-ratio units; anim_state2 maps it to a 0..1 blink for the boost boxes, and
				// anim_state3 decays to 0 to fade the bottom bar's highlight.
				anim_state = (anim_state + 0.05f * CrossfireGame.FRAMETIME_RATIO) % (Mathf.PI * 2);
				anim_state2 = 0.5f + Mathf.Sin (anim_state) * 0.5f;
				anim_state3 = Mathf.Max (0, anim_state3 - CrossfireGame.FRAMETIME_ACTUAL);
				break;
			case UIElementType.ROUND_BONUS:
				// Whatever value is placed in anim_state decays at 4 per unit of frame time, so a
				// pulse of 1 lasts a quarter unit.
				if (anim_state > 0.0f)
					anim_state = Mathf.Max (0.0f, anim_state - CrossfireGame.FRAMETIME_ACTUAL * 4);
				break;
			case UIElementType.MEDIUM_POPUP:
			case UIElementType.SMALL_POPUP:
			case UIElementType.BIG_POPUP:
				// While flashing, anim_state swings between 0 and 0.8; otherwise it falls back to
				// 0 at the same rate as ROUND_BONUS.
				if (flash) {
					anim_state2 = (anim_state2 + 0.08f * CrossfireGame.FRAMETIME_RATIO) % (Mathf.PI * 2);
					anim_state = 0.4f + 0.4f * Mathf.Sin (anim_state2);
				} else {
					if (anim_state > 0)
						anim_state = Mathf.Max (0.0f, anim_state - CrossfireGame.FRAMETIME_ACTUAL * 4);
				}
				// Once death_timer reaches exactly 0 it no longer passes the greater-than-0 test,
				// so FadeAndDie is called only once.
				if (death_timer > 0.0f) {
					death_timer = Mathf.Max (0.0f, death_timer - CrossfireGame.FRAMETIME_ACTUAL);
					if (death_timer <= 0.0f) {
						FadeAndDie ();
					}
				}
				break;
			case UIElementType.WAVE_ITEM:
			case UIElementType.DIFFICULTY_ITEM:
				// flash_alot swings anim_state from -0.36 to 0.44; the draw routines feed it to
				// Color.Lerp, which clamps t to 0..1, so about the lower part of each cycle shows
				// the base color. Plain flash moves much faster (1.3 per frame ratio) in the
				// narrow band 0.76 to 0.84.
				if (flash_alot) {
					anim_state2 = (anim_state2 + 0.08f * CrossfireGame.FRAMETIME_RATIO) % (Mathf.PI * 2);
					anim_state = 0.04f + 0.4f * Mathf.Sin (anim_state2);
				} else if (flash) {
					anim_state2 = (anim_state2 + 1.3f * CrossfireGame.FRAMETIME_RATIO) % (Mathf.PI * 2);
					anim_state = 0.8f + 0.04f * Mathf.Sin (anim_state2);
				} else {
					// Resetting the phase to π/2 makes the sine start at its peak of 1 the next
					// time flashing begins.
					anim_state2 = Mathf.PI * 0.5f;
					if (anim_state > 0)
						anim_state = Mathf.Max (0.0f, anim_state - CrossfireGame.FRAMETIME_ACTUAL * 4);
				}
				break;
			case UIElementType.MEDIUM_MENU_ITEM:
			case UIElementType.MENU_ITEM:
			case UIElementType.MENU_CONTROL:
			case UIElementType.MODE_ITEM:
			case UIElementType.SLIDER_CONTROL:
				if (flash) {
					anim_state2 = (anim_state2 + 0.08f * CrossfireGame.FRAMETIME_RATIO) % (Mathf.PI * 2);
					// anim_state ranges 0.5 to 1.3; Color.Lerp clamps above 1, so the highlight
					// holds at full for part of each cycle before dipping.
					anim_state = 0.9f + 0.4f * Mathf.Sin (anim_state2);
				} else {
					anim_state2 = Mathf.PI * 0.5f;
					if (anim_state > 0)
						anim_state = Mathf.Max (0.0f, anim_state - CrossfireGame.FRAMETIME_ACTUAL * 4);
				}
				break;
			case UIElementType.SCROLLER:
				// The cases from here to MODE_ARROW are plain 0..1 sine pulses that differ only in
				// speed; 0.08 per frame ratio gives a period near 79 frame-ratio units, 0.06 near
				// 105 and 0.04 near 157.
				anim_state2 = (anim_state2 + 0.08f * CrossfireGame.FRAMETIME_RATIO) % (Mathf.PI * 2);
				anim_state = 0.5f + 0.5f * Mathf.Sin (anim_state2);
				break;
			case UIElementType.TITLE_CROSSFIRE:
				anim_state2 = (anim_state2 + 0.04f * CrossfireGame.FRAMETIME_RATIO) % (Mathf.PI * 2);
				anim_state = 0.5f + 0.5f * Mathf.Sin (anim_state2);
				break;
			case UIElementType.BACKGROUND_UI:
				anim_state2 = (anim_state2 + 0.06f * CrossfireGame.FRAMETIME_RATIO) % (Mathf.PI * 2f);
				anim_state = 0.5f + 0.5f * Mathf.Sin (anim_state2);
				break;
			case UIElementType.CONGRATS:
				anim_state2 = (anim_state2 + 0.08f * CrossfireGame.FRAMETIME_RATIO) % (Mathf.PI * 2);
				anim_state = 0.5f + 0.5f * Mathf.Sin (anim_state2);
				// After the fade-in completes, anim_state3 climbs from 0 to 2 over two units of
				// frame time and anim_state4 = 1 - |1 - anim_state3| traces a triangle: 0.5 gives
				// 0.5, 1 gives 1, 1.5 gives 0.5, and 2 gives 0, where it stays.
				if (alpha > 0.99f) {
					anim_state3 = Mathf.Min (2.0f, anim_state3 + CrossfireGame.FRAMETIME_ACTUAL);
					anim_state4 = 1.0f - Mathf.Abs (1.0f - anim_state3);
				}
				break;
			case UIElementType.SCREEN_TITLE:
				anim_state2 = (anim_state2 + 0.06f * CrossfireGame.FRAMETIME_RATIO) % (Mathf.PI * 2);
				anim_state = 0.5f + 0.5f * Mathf.Sin (anim_state2);
				break;
			case UIElementType.SCOREBOARD:
			case UIElementType.MODE_SCORE:
			case UIElementType.MODE_ARROW:
				anim_state2 = (anim_state2 + 0.04f * CrossfireGame.FRAMETIME_RATIO) % (Mathf.PI * 2);
				anim_state = 0.5f + 0.5f * Mathf.Sin (anim_state2);
				break;
			case UIElementType.STORY_TEXT:
				// anim_state4 is a start delay that holds alpha at 0 until it runs out; after the
				// normal fade-in, anim_state climbs to 2 at 2 per unit and anim_state2 forms the
				// same triangle as CONGRATS over one unit, used as the glow behind the text.
				anim_state4 = Mathf.Max (0.0f, anim_state4 - CrossfireGame.FRAMETIME_ACTUAL);
				if (anim_state4 > 0.0f) {
					alpha = 0.0f;
				}
				if (alpha > 0.99f) {
					anim_state = Mathf.Min (2.0f, anim_state + CrossfireGame.FRAMETIME_ACTUAL * 2);
					anim_state2 = 1 - Mathf.Abs (1 - anim_state);
				}

				break;
			case UIElementType.STORY_SCROLL:
			case UIElementType.STORY_MAJOR:
				// anim_state4 is the game.state_timer value at which this line starts; before it
				// the element is hidden with flash off, so DrawStoryScroll draws nothing.
				if (anim_state4 < game.state_timer) {
					flash = true;
					if (alpha > 0.99f) {
						anim_state = Mathf.Min (2.0f, anim_state + CrossfireGame.FRAMETIME_ACTUAL * 2);
						anim_state2 = 1 - Mathf.Abs (1 - anim_state);
					}
					// Scroll distance is 30 per unit of elapsed state time; DrawStoryScroll places
					// the line at 250 - distance, so 5 units in gives an offset of 100, and past
					// 400 (about 13.3 units) the line fades out.
					anim_state3 = (game.state_timer - anim_state4) * 30;
					if (anim_state3 > 400f) {
						FadeAndDie ();
					}
				} else {
					flash = false;
					alpha = 0;
				}
				break;
			case UIElementType.VICTORY_ADD:
			case UIElementType.ACHIEVEMENT_ADD:
				// anim_state3 is a start delay during which alpha is held at 0, and Draw skips
				// these types while alpha is 0.
				if (anim_state3 > 0.0f) {
					alpha = 0.0f;
					anim_state3 = Mathf.Max (0.0f, anim_state3 - CrossfireGame.FRAMETIME_ACTUAL);
				} else {
					// special marks a pending sound for achievement banners; it is cleared the
					// first frame alpha passes 0.5, so cue 39 plays only once per appearance.
					if (special && alpha > 0.5f && type == UIElementType.ACHIEVEMENT_ADD) {
						special = false;
						game.audio.PlayCueUI (39);
					}
					anim_state2 = (anim_state2 + 0.08f * CrossfireGame.FRAMETIME_RATIO) % (Mathf.PI * 2);
					anim_state = 0.5f + 0.5f * Mathf.Sin (anim_state2);
					// The death countdown only begins after the start delay, so the banner's time
					// on screen is measured from when it appears.
					if (death_timer > 0.0f) {
						death_timer = Mathf.Max (0.0f, death_timer - CrossfireGame.FRAMETIME_ACTUAL);
						if (death_timer <= 0.0f) {
							FadeAndDie ();
						}
					}
				}
				break;
			case UIElementType.MENU_IMAGE:
				// flash is consumed here: setting it once raises anim_state to 1, which then
				// decays to 0 over one unit of frame time.
				if (flash) {
					flash = false;
					anim_state = 1.0f;
				} else {
					anim_state = Mathf.Max (0.0f, anim_state - CrossfireGame.FRAMETIME_ACTUAL);
				}
				break;
			case UIElementType.MENU_FADE:
			case UIElementType.MENU_FORWARD:
			case UIElementType.MENU_OPTION:
			case UIElementType.UNLOCK:
			case UIElementType.MENU_CRYSTAL:
				// anim_state3 gets a slow 0..1 sine (period about 126 frame-ratio units) that
				// DrawUnlock uses for its locked color, while flash works as the same one-shot
				// pulse as MENU_IMAGE.
				anim_state2 = (anim_state2 + 0.05f * CrossfireGame.FRAMETIME_RATIO) % (Mathf.PI * 2);
				anim_state3 = 0.5f + 0.5f * Mathf.Sin (anim_state2);
				if (flash) {
					flash = false;
					anim_state = 1.0f;
				} else {
					anim_state = Mathf.Max (0.0f, anim_state - CrossfireGame.FRAMETIME_ACTUAL);
				}
				break;
			case UIElementType.RAINBOW:
				// anim_state is a hue phase wrapping at 1 every 100 frame-ratio units; special2
				// values 0, 1 and 2 copy the matching game rainbow flag, and any other value
				// leaves special as it was.
				anim_state = (anim_state + 0.01f * CrossfireGame.FRAMETIME_RATIO) % 1.0f;
				switch (special2) {
				case 0:
					special = game.rainbow_shots;
					break;
				case 1:
					special = game.rainbow_explode;
					break;
				case 2:
					special = game.rainbow_super;
					break;
				}
				// anim_state3 follows the flag with a one-unit fade in or out, and DrawRainbow
				// multiplies all its alpha by it.
				if (special) {
					anim_state3 = Mathf.Min (1.0f, anim_state3 + CrossfireGame.FRAMETIME_ACTUAL);
				} else {
					anim_state3 = Mathf.Max (0.0f, anim_state3 - CrossfireGame.FRAMETIME_ACTUAL);
				}
				break;
			case UIElementType.TUTORIAL:
				// Two independent 0..1 cycles for the tutorial pages: anim_state wraps every 200
				// frame-ratio units and anim_state2 every 125, so the paths and the warp and
				// superfire pulses drift in and out of step.
				anim_state = (anim_state + 0.005f * CrossfireGame.FRAMETIME_RATIO) % 1.0f;
				anim_state2 = (anim_state2 + 0.008f * CrossfireGame.FRAMETIME_RATIO) % 1.0f;
				break;
			}
		}

		/// <summary>
		/// Only sets flags; alpha then falls at fade_speed in Update, and alive clears once it
		/// reaches 0. Slide-in routines read fade_die to move the element out the opposite way from
		/// how it came in.
		/// </summary>
		public void FadeAndDie ()
		{
			fade_die = true;
			fade_in = false;
		}

		/// <summary>
		/// Types with no case here, and MENU_CRYSTAL, draw nothing. MENU_OPTION draws only when
		/// unlocked, and the two banners are skipped while alpha is 0, which covers their start
		/// delay.
		/// </summary>
		public void Draw ()
		{
			switch (type) {
			case UIElementType.SCREEN_TITLE:
				DrawScreenTitle ();
				break;
			case UIElementType.ROUND_BONUS:
				DrawRoundBonus ();
				break;
			case UIElementType.POWER_METER:
				DrawPowerMeter ();
				break;
			case UIElementType.BIG_POPUP:
				DrawBigPopup ();
				break;
			case UIElementType.SMALL_POPUP:
				DrawSmallPopup ();
				break;
			case UIElementType.MEDIUM_POPUP:
				DrawMediumPopup ();
				break;
			case UIElementType.TITLE_CROSSFIRE:
				DrawTitleCrossfire ();
				break;
			case UIElementType.MEDIUM_MENU_ITEM:
				DrawMediumMenuItem ();
				break;
			case UIElementType.MENU_FORWARD:
				DrawMenuForward ();
				break;
			case UIElementType.MENU_IMAGE:
				DrawMenuImage ();
				break;
			case UIElementType.MENU_FADE:
				DrawMenuFade ();
				break;
			case UIElementType.MENU_CRYSTAL:
				break;
			case UIElementType.MENU_ITEM:
				DrawMenuItem ();
				break;
			case UIElementType.MODE_ITEM:
				DrawModeItem ();
				break;
			case UIElementType.MODE_SCORE:
				DrawModeScore ();
				break;
			case UIElementType.MODE_ARROW:
				DrawModeArrow ();
				break;
			case UIElementType.WAVE_ITEM:
				DrawWaveItem ();
				break;
			case UIElementType.DIFFICULTY_ITEM:
				DrawDifficultyItem ();
				break;
			case UIElementType.MENU_OPTION:
				if (unlocked)
					DrawMenuOption ();
				break;
			case UIElementType.MENU_CONTROL:
				DrawMenuControl ();
				break;
			case UIElementType.SCOREBOARD:
				DrawScoreboard ();
				break;
			case UIElementType.CONGRATS:
				DrawCongrats ();
				break;
			case UIElementType.BACKGROUND_UI:
				DrawBackgroundUI ();
				break;
			case UIElementType.UPGRADE_PLAYER:
				DrawUpgradePlayer ();
				break;
			case UIElementType.SELECT_BACKDROP:
				DrawSelectBackdrop ();
				break;
			case UIElementType.SCROLLER:
				DrawScroller ();
				break;
			case UIElementType.SLIDER_CONTROL:
				DrawSliderControl ();
				break;
			case UIElementType.STORY_BARS:
				DrawStoryBars ();
				break;
			case UIElementType.STORY_TEXT:
				DrawStoryText ();
				break;
			case UIElementType.STORY_SCROLL:
				DrawStoryScroll (false);
				break;
			case UIElementType.STORY_MAJOR:
				DrawStoryScroll (true);
				break;
			case UIElementType.VICTORY_ADD:
				if (alpha > 0.0f)
					DrawVictoryAdd ();
				break;
			case UIElementType.ACHIEVEMENT_ADD:
				if (alpha > 0.0f)
					DrawAchievementAdd ();
				break;
			case UIElementType.UNLOCK:
				DrawUnlock ();
				break;
			case UIElementType.RAINBOW:
				DrawRainbow ();
				break;
			case UIElementType.TUTORIAL:
				DrawTutorial ();
				break;
			}
		}
		
		/// <summary>
		/// special2 picks the page (0 movement, 1 superfire, 2 boosts, 3 warp reminder, 4 superfire
		/// reminder); tut_pos walks through the layout by fixed y steps, so inserting a row shifts
		/// everything below it on that page.
		/// </summary>
		public void DrawTutorial() {
			Vector2 tut_pos = position;
			Vector2 offset = Vector2.zero;
			Color empty_color = Color.Lerp(game.C_ui_backdrop0, Color.black, 0.75f);
			// Backdrop around instructions
			game.DrawQuadUI(tut_pos, 1500, 400, empty_color, alpha, 60);
			// The +310 then -610 steps draw the two divider bars and leave tut_pos.y at position.y
			// - 300, where every page's first header is placed.
			tut_pos.y += 310;
			game.DrawQuadUI(tut_pos, 800, 8, game.C_ui_backdrop2, alpha, 60);
			tut_pos.y -= 610;
			game.DrawQuadUI(tut_pos, 800, 8, game.C_ui_backdrop2, alpha, 60);
			Color returned_color, oC;
			// Switch dependant on page
			switch(special2) {
			case 0: // MOVEMENT PAGE
				tut_pos.y += 50;
				game.DrawQuadUI(tut_pos, SCROLLER_WIDTH, 30, game.C_ui_outline1, alpha, 62);
				DrawStringLarge("MOVEMENT", tut_pos + (Vector2.up * 2), 1.1f, StringOffset.CENTER, game.C_ui_highlight2);
				tut_pos.y += 80;
				// Print movement for Mobile
				if(game.isPSPhoneSlided() && game.isGamePad()) {
					offset.x = 50;
					anim_state10 = (anim_state10 + 0.005f * CrossfireGame.FRAMETIME_RATIO * 2.5f) % 1.0f;
					anim_state11 = (anim_state11 + 0.005f * CrossfireGame.FRAMETIME_RATIO * 2.5f) % 1.0f;
					empty_color = game.C_ui_outline2;
					empty_color.a = alpha;
					returned_color = Color.Lerp(game.C_ui_highlight2, game.C_ui_outline2, anim_state11 / 0.5f);
					game.DrawQuadRotatedFadedLR(tut_pos + offset, Vector2.one * 40f, Mathf.PI, returned_color, 70, false);
					returned_color = Color.Lerp(game.C_ui_highlight2, game.C_ui_outline2, anim_state10 / 0.5f);
					game.DrawQuadRotatedFadedLR(tut_pos - offset, Vector2.one * 40f, 0, returned_color, 70, false);
					tut_pos.y += 20;
					float move_state = ((anim_state10 > 0.5f) ? (1f - anim_state10) : anim_state10) - 0.25f;
					move_state *= 5;
					tut_pos.y += 70;
					DrawStringLarge("USE ARROWS TO MOVE SHIP", tut_pos, 0.7f, StringOffset.CENTER, game.C_ui_outline2);
					tut_pos.y += 80;
					game.DrawQuadUI(tut_pos, SCROLLER_WIDTH, 30, game.C_ui_outline1, alpha, 62);
					DrawStringLarge("WARP", tut_pos + (Vector2.up * 2), 1.1f, StringOffset.CENTER, game.C_ui_highlight2);
					tut_pos.y += 100;
					DrawWarpTutorial(tut_pos);
					tut_pos.y += 90;
					// Print movement for Mobile
					if(!game.touch_button) {
						DrawStringLarge("PRESS O TO WARP", tut_pos, 0.7f, StringOffset.CENTER, game.C_ui_outline2);
					} else {
						DrawStringLarge("MULTI-TOUCH TO WARP", tut_pos, 0.7f, StringOffset.CENTER, game.C_ui_outline2);
					}
				} else {
					// Print movement for buttons
					if(game.isGamePad()) {
						offset.x = 50;
						anim_state10 = (anim_state10 + 0.005f * CrossfireGame.FRAMETIME_RATIO * 2.5f) % 1.0f;
						anim_state11 = (anim_state11 + 0.005f * CrossfireGame.FRAMETIME_RATIO * 2.5f) % 1.0f;
						empty_color = game.C_ui_outline2;
						empty_color.a = alpha;
						returned_color = Color.Lerp(game.C_ui_highlight2, game.C_ui_outline2, anim_state11 / 0.5f);
						game.DrawQuadRotatedFadedLR(tut_pos + offset, Vector2.one * 40f, Mathf.PI, returned_color, 70, false);
						returned_color = Color.Lerp(game.C_ui_highlight2, game.C_ui_outline2, anim_state10 / 0.5f);
						game.DrawQuadRotatedFadedLR(tut_pos - offset, Vector2.one * 40f, 0, returned_color, 70, false);
						
					} else {
						// Other non-gamepad input spreads the arrows 200 apart, and tilt control
						// hides them since the tilting phone graphic takes their place.
						offset.x = 200;
						empty_color = game.C_ui_outline2;
						empty_color.a = alpha;
						if(!game.tilt_movement) {
							game.DrawQuadRotatedFadedLR(tut_pos + offset, Vector2.one * 40f, Mathf.PI, empty_color, 70, false);
							game.DrawQuadRotatedFadedLR(tut_pos - offset, Vector2.one * 40f, 0, empty_color, 70, false);
						}
						
					}
					tut_pos.y += 20;
					// A triangle wave of anim_state centred on 0: 0 to 0.5 and back maps to
					// -0.25..0.25, then times 1.5 gives -0.375..0.375. With offset.x 200,
					// anim_state 0.1 gives (0.1 - 0.25) * 1.5 = -0.225, placing the finger 45 left
					// of centre.
					float move_state = ((anim_state > 0.5f) ? (1f - anim_state) : anim_state) - 0.25f;
					move_state *= 1.5f;
					if(game.touch_movement) {
						// The finger quad's height is randomised between 50 and 60 on each draw,
						// which makes it flicker.
						game.DrawQuadUI(tut_pos + (offset * move_state) - Vector2.up * 20 + Vector2.right * 45, 15f, Random.Range(50f, 60f), game.C_ui_outline2, 0.8f * alpha, 9);
						game.DrawQuadUIRotatedFlip(tut_pos + (offset * move_state), 60, 45, Mathf.PI, game.C_ui_highlight1, alpha, 78);
					} else if(game.tilt_movement) {
						// The current render layer material is saved in ui_manager[1].origAtlasMat
						// before the tilt material replaces it; the check keeps later frames from
						// overwriting the saved material with the tilt one.
						if(game.game_manager.render_layer_script.material != game.game_manager.tiltTutMat) {
							game.ui_manager[1].origAtlasMat = game.game_manager.render_layer_script.material;
							game.game_manager.render_layer_script.SetMaterial(game.game_manager.tiltTutMat);
						}
						// Here move_state is used as the rotation angle, so the phone graphic
						// rocks about ±0.375 radians.
						game.DrawQuadRotated(tut_pos, new Vector2(125, 50f), move_state, game.C_ui_highlight1, 81);
					}
					tut_pos.y += 70;
					// Print movement for buttons for phone buttons
					if(game.touch_movement) {
						DrawStringLarge("SLIDE TO MOVE SHIP", tut_pos, 0.7f, StringOffset.CENTER, game.C_ui_outline2);
					} else if(game.tilt_movement) {
						DrawStringLarge("TILT TO MOVE SHIP", tut_pos, 0.7f, StringOffset.CENTER, game.C_ui_outline2);
					} else {
						DrawStringLarge("USE BUTTONS TO MOVE SHIP", tut_pos, 0.7f, StringOffset.CENTER, game.C_ui_outline2);
					}
					tut_pos.y += 80;
					game.DrawQuadUI(tut_pos, SCROLLER_WIDTH, 30, game.C_ui_outline1, alpha, 62);
					DrawStringLarge("WARP", tut_pos + (Vector2.up * 2), 1.1f, StringOffset.CENTER, game.C_ui_highlight2);
					tut_pos.y += 100;
					DrawWarpTutorial(tut_pos);
					tut_pos.y += 90;
					// Print movement for buttons for phone buttons
					if(!game.touch_button) {
						DrawStringLarge("W BUTTON TO WARP", tut_pos, 0.7f, StringOffset.CENTER, game.C_ui_outline2);
					} else if(game.tilt_movement) {
						DrawStringLarge("ANY TOUCH TO WARP", tut_pos, 0.7f, StringOffset.CENTER, game.C_ui_outline2);
					} else {
						DrawStringLarge("MULTI-TOUCH TO WARP", tut_pos, 0.7f, StringOffset.CENTER, game.C_ui_outline2);
					}
				}
				tut_pos.y += 50;
				DrawStringLarge("GO THRU ENEMIES AND SHOTS", tut_pos, 0.7f, StringOffset.CENTER, game.C_ui_outline2);
				break;
			case 3: // Warp REMINDER
				tut_pos.y += 50;
				game.DrawQuadUI(tut_pos, SCROLLER_WIDTH, 30, game.C_ui_outline1, alpha, 62);
				DrawStringLarge("WARP REMINDER", tut_pos + (Vector2.up * 2), 1.1f, StringOffset.CENTER, game.C_ui_highlight2);
				tut_pos.y += 100;
				DrawWarpTutorial(tut_pos);
				tut_pos.y += 90;
				DrawStringLarge("MULTI-TOUCH TO WARP", tut_pos, 0.7f, StringOffset.CENTER, game.C_ui_outline2);
				tut_pos.y += 50;
				DrawStringLarge("USE ANY TWO FINGERS", tut_pos, 0.7f, StringOffset.CENTER, game.C_ui_outline2);
				tut_pos.y += 100;
				DrawStringLarge("GO THRU ENEMIES AND SHOTS", tut_pos, 0.7f, StringOffset.CENTER, game.C_ui_outline2);
				tut_pos.y += 50;
				DrawStringLarge("WARP TO COLLECT GEMS", tut_pos, 0.7f, StringOffset.CENTER, game.C_ui_outline2);
				tut_pos.y += 100;
				DrawStringLarge("CONFIGURE CONTROLS IN OPTIONS", tut_pos, 0.7f, StringOffset.CENTER, game.C_ui_outline2);
				break;
			case 1: // SUPERFIRE
			case 4:	// SUPERFIRE REMINDER
				tut_pos.y += 50;
				if(special2 == 1) {
					game.DrawQuadUI(tut_pos, SCROLLER_WIDTH, 30, game.C_ui_outline1, alpha, 62);
					tut_pos.y += 90;
					offset.x = -100;
					PM_SIZE = 42;
					int number_blocks = 3;
					// The demo fills three diamonds as anim_state passes 0.25, 0.5 and 0.75;
					// anim_state 0.6 gives num_full 2 and state 0.4, so the third diamond's inner
					// fill is 40% of its size, and once all three are full state is fixed at 1.
					int num_full = (int)(anim_state / 0.25f);
					float state = (num_full < number_blocks ? (anim_state / 0.25f) % 1f: 1);
					empty_color = HSBColor.ConvertToColor(Random.Range(0.775f, 0.825f), 1, 0.75f);
					returned_color = HSBColor.ConvertToColor(Random.Range(0.7f, 0.9f), 0.7f, 1);
					oC = HSBColor.ConvertToColor(0.8f, 1f, 0.5f);
					for(int i = 0; i < number_blocks; i ++) {
						if(num_full > i) {
							game.DrawQuadUIRotated(tut_pos + offset, PM_SIZE * PM_POWER_FULL, PM_SIZE * PM_POWER_FULL, Mathf.PI * 0.25f, empty_color, alpha, 67);
							game.DrawQuadUIRotated(tut_pos + offset, PM_SIZE * PM_POWER_FULL, PM_SIZE * PM_POWER_FULL, Mathf.PI * 0.25f, returned_color, alpha, 66);
						} else if(num_full + 1 > i) {
							game.DrawQuadUIRotated(tut_pos + offset, PM_SIZE * PM_POWER_EMPTY, PM_SIZE * PM_POWER_EMPTY, Mathf.PI * 0.25f, oC, alpha, 67);
							game.DrawQuadUIRotated(tut_pos + offset, PM_SIZE * PM_POWER_EMPTY * (state), PM_SIZE * PM_POWER_EMPTY * (state), Mathf.PI * 0.25f, empty_color, alpha, 66);
						} else {
							game.DrawQuadUIRotated(tut_pos + offset, PM_SIZE * PM_POWER_EMPTY, PM_SIZE * PM_POWER_EMPTY, Mathf.PI * 0.25f, oC, alpha, 67);
						}
						offset.x += 100f;
					}
					tut_pos.y += 80;
					DrawStringLarge("COLLECT GEMS TO FILL METER", tut_pos, 0.7f, StringOffset.CENTER, game.C_ui_outline2);
					tut_pos.y += 80;
				}
				game.DrawQuadUI(tut_pos, SCROLLER_WIDTH, 30, game.C_ui_outline1, alpha, 62);
				DrawStringLarge((special2 == 1 ? "SUPERFIRE" : "SUPERFIRE REMINDER"), tut_pos + (Vector2.up * 2), 1.1f, StringOffset.CENTER, game.C_ui_highlight2);
				tut_pos.y += 85;
				offset.x = 0;
				// sfstate is the same centred triangle as move_state; anim_state3 stays 0 in the
				// first half of the cycle and jumps to 1 at its midpoint, then falls back to 0, so
				// anim_state2 0.6 gives 0.8. This overwrites the element's anim_state3 on each
				// draw.
				float sfstate = ((anim_state2 > 0.5f) ? (1f - anim_state2) : anim_state2) - 0.25f;
				anim_state3 = ((anim_state2 > 0.5f) ? (1f - anim_state2) : 0) * 2;
				empty_color = Color.Lerp(game.C_ui_outline1, game.C_ui_highlight2, anim_state3);
				returned_color = Color.Lerp(game.C_ui_backdrop2, game.C_ui_highlight1, anim_state3);
				if(game.isPSPhoneSlided() && game.isGamePad()) {
					game.DrawQuadUI(tut_pos, 40, 40, empty_color, alpha, 46);
					game.DrawQuadUI(tut_pos, 23, 23, returned_color, alpha, 80);
				} else {
					game.DrawQuadUI(tut_pos, 40, 40, returned_color, alpha, 71);
				}
				// The pointer rides up and down with sfstate while the button and the SUPERFIRE!
				// text brighten with anim_state3 at the moment of the press.
				game.DrawQuadUIRotated(tut_pos + Vector2.right * 55f - Vector2.up * (-25f + 30f * sfstate), 60, 45, 0, empty_color, alpha, 78);
				DrawStringSmallAlpha("SUPERFIRE!", tut_pos - Vector2.right * 60f, 1.5f, StringOffset.RIGHT, empty_color, anim_state3 * alpha);
				tut_pos.y += 100;
				DrawStringLarge("USES ONE SEGMENT OF METER", tut_pos, 0.7f, StringOffset.CENTER, game.C_ui_outline2);
				tut_pos.y += ((special2 == 1) ? 50 : 100);
				DrawStringLarge("DAMAGES SHIELDED ENEMIES", tut_pos, 0.7f, StringOffset.CENTER, game.C_ui_outline2);
				if(special2 == 4) {
						tut_pos.y += 100;
						DrawStringLarge("FIRES STREAM OF SHOTS", tut_pos, 0.7f, StringOffset.CENTER, game.C_ui_outline2);
					tut_pos.y += 100;
					DrawStringLarge("COLLECT GEMS TO FILL METER", tut_pos, 0.7f, StringOffset.CENTER, game.C_ui_outline2);
				}
				break;
			case 2: // BOOSTS
				tut_pos.y += 50;
				game.DrawQuadUI(tut_pos, SCROLLER_WIDTH, 30, game.C_ui_outline1, alpha, 62);
				DrawStringLarge("BOOSTS", tut_pos + (Vector2.up * 2), 1.1f, StringOffset.CENTER, game.C_ui_highlight2);
				tut_pos.y += 90;
				offset = Vector2.right * (game.US_COLUMN_SPACING * -4.5f);
				// The number of filled boxes follows a triangle of anim_state: (triangle * 8.6 +
				// 0.5) truncated runs 0 to 4 and back; anim_state 0.3 gives 2.58 + 0.5 = 3.08, so
				// three boxes are filled.
				int p_points = (int)((((anim_state > 0.5f) ? (1f - anim_state) : anim_state) * 8.6f) + 0.5f);
				float p_state = Mathf.Sin(anim_state * ((Mathf.PI) * 2));
				empty_color = p_points > 0 ? game.C_ui_outline1 : game.C_ui_backdrop1;
				game.DrawQuadUI(tut_pos + offset, 27, 27, empty_color, alpha, 75);
				if(p_points == 0) {
					game.DrawQuadUI(tut_pos + offset, 32, 32, empty_color, alpha, 75);
				}
				offset.x += game.US_COLUMN_SPACING * 1.5f;
				for(int i = 0; i < 4; i ++) {
					if(p_points > i) {
						empty_color = Color.Lerp(game.C_ui_highlight2, game.C_ui_outline2, p_state);
						game.DrawQuadUI(tut_pos + offset, 44 + p_state * 2, 44 + p_state * 2, empty_color, alpha, 56);
						returned_color = game.C_ui_highlight1;
						returned_color.a = alpha;
						// Integer division makes the cost labels 3, 3, 4, 4 across the four boxes.
						game.DrawStringAlignCenter((3 + i / 2).ToString(), tut_pos + offset, game.US_BUTTON_SIZE * 0.6f, returned_color);
					} else {
						empty_color = game.C_ui_outline1;
						game.DrawQuadUI(tut_pos + offset, 42, 42, empty_color, alpha, 75);
						empty_color = game.C_ui_outline2;
						empty_color.a = alpha;
						game.DrawStringAlignCenter((3 + i / 2).ToString(), tut_pos + offset, game.US_BUTTON_SIZE * 0.5f, empty_color);
					}
					// The selection frame sits on the last filled box; when none is filled the
					// larger frame around the first box is drawn instead.
					if(i == (p_points - 1)) {
						game.DrawQuadUI(tut_pos + offset, 49, 49, empty_color, alpha, 75);
					}
					offset.x += game.US_COLUMN_SPACING * 2f;
				}
				offset.x = 350;
				// The pointer slides ±175 from its base as sfstate runs between -0.5 and 0.5 in
				// step with the filling boxes.
				sfstate = (((anim_state > 0.5f) ? (1f - anim_state) : anim_state) - 0.25f) * 2f;
				game.DrawQuadUIRotatedFlip(tut_pos + offset * sfstate - Vector2.right * 70f + Vector2.up * 30, 60, 45, Mathf.PI, game.C_ui_highlight1, alpha, 78);
				tut_pos.y += 110;
				DrawStringLarge("ALLOCATE POINTS TO BOOST", tut_pos, 0.7f, StringOffset.CENTER, game.C_ui_outline2);
				tut_pos.y += 100;
				DrawStringLarge("BETTER BOOSTS COST MORE", tut_pos, 0.7f, StringOffset.CENTER, game.C_ui_outline2);
				tut_pos.y += 100;
				DrawStringLarge("BOOST EVERY 5 WAVES", tut_pos, 0.7f, StringOffset.CENTER, game.C_ui_outline2);
				tut_pos.y += 100;
				DrawStringLarge("BOOST PHASE REPAIRS SHIP", tut_pos, 0.7f, StringOffset.CENTER, game.C_ui_outline2);
				break;
			}
			// The continue prompt is placed from the element's own position rather than the page's
			// last step, so it stays 330 below centre whatever the page's length.
			tut_pos.x = position.x;
			tut_pos.y = position.y + 330;
			if(game.isPSPhoneSlided() && game.isGamePad()) {
				DrawStringSmall("PRESS X TO CONTINUE", tut_pos, 1f, StringOffset.CENTER, game.C_ui_backdrop2);
			} else {
				DrawStringSmall("TAP TO CONTINUE", tut_pos, 1f, StringOffset.CENTER, game.C_ui_backdrop2);
			}
		}
		
		/// <summary>
		/// Animates a warp press from anim_state2 and writes anim_state3 as its flash amount, in
		/// the same way as the superfire page. The ring width is 15 + 70 * (1 - anim_state3): at
		/// the press (anim_state3 1) it is 15 at full alpha, and it widens to 85 while fading out.
		/// </summary>
		public void DrawWarpTutorial(Vector2 pos) {
			float warp_state = ((anim_state2 > 0.5f) ? (1f - anim_state2) : anim_state2) - 0.25f;
			anim_state3 = ((anim_state2 > 0.5f) ? (1f - anim_state2) : 0) * 2;
			Vector2 offset = Vector2.zero;
			offset.x = 170;
			Color returned_color = Color.Lerp(game.C_ui_outline1, game.C_ui_highlight2, anim_state3);
			if(game.touch_button || (game.isGamePad() && game.isPSPhoneSlided())) {
				game.DrawQuadUI(pos + offset - Vector2.up * 20 - Vector2.right * 45, 15f + 70f * (1f - anim_state3), 7.5f + 35f * (1f - anim_state3), game.C_ui_highlight1, alpha * anim_state3, 76);
				game.DrawQuadUIRotated(pos + offset - Vector2.up * 30f * warp_state, 60, 45, 0, returned_color, alpha, 78);
				DrawStringSmallAlpha("WARP!", pos, 1.5f, StringOffset.CENTER, returned_color, anim_state3 * alpha);
			} else {
				game.DrawQuadUIRotated(pos, 60, 45, 0, returned_color, alpha, 72);
			}
			// O key
			if(game.isPSPhoneSlided() && game.isGamePad() && !game.touch_button) {
				returned_color = Color.Lerp(game.C_ui_outline1, game.C_ui_highlight2, anim_state3);
				game.DrawQuadUI(pos + offset - Vector2.up * 20 - Vector2.right * 45, 15f + 70f * (1f - anim_state3), 7.5f + 35f * (1f - anim_state3), game.C_ui_highlight1, alpha * anim_state3, 76);
				game.DrawQuadUI(pos + offset - Vector2.up * 20 - Vector2.right * 45, 40, 40, returned_color, alpha, 46);
				game.DrawQuadUI(pos + offset - Vector2.up * 21.2f - Vector2.right * 42, 26, 26, returned_color, alpha, 79);
			} else if(game.touch_button && !game.tilt_movement) {
				// Line from target
				game.DrawQuadUI(pos - Vector2.up * 60, 270, 3, game.C_ui_backdrop1, alpha, 60);
				game.DrawQuadUIRotated(pos - Vector2.right * 330, 75, 3, Mathf.PI * -0.25f, game.C_ui_backdrop1, alpha, 60);
				// Warp indicator
				game.DrawQuadUIRotatedFlip(pos - offset, 60, 45, Mathf.PI, game.C_ui_highlight1, alpha, 78);
				for(int i = 0; i < 4; i ++) {
					game.DrawQuadUI(pos - offset - Vector2.up * 20 + Vector2.right * 45, 15 * (i + anim_state2), 7.5f * (i + anim_state2), game.C_ui_highlight1, alpha * (1 - (0.25f * i) - anim_state2 * 0.25f), 76);
				}
			}
		}
		
		/// <summary>
		/// The backdrop and all shapes are multiplied by anim_state3, so the icon fades with its
		/// game flag. Special2 1 draws 20 spokes 18° apart that alternate between radius 28 and 33;
		/// 2 draws four squares 90° apart; any other value draws seven bars stepping 12 to the
		/// right from 36 left. Hue steps (0.05, 0.25 and 0.1) spread the colors over the icon while
		/// anim_state turns the hue over time.
		/// </summary>
		public void DrawRainbow() {
			game.DrawQuadUI(position, game.button_wave.x - 10, game.button_wave.y - 10, game.C_ui_backdrop2, alpha * anim_state3, 61);
			if(special2 == 1) {
				Color current_color;
				Vector2 pos;
				float angle;
				for(int i = 0; i < 20; i ++) {
					current_color = HSBColor.ConvertToColor(anim_state + 0.05f * i, 0.8f, 1f);
					angle = i * Mathf.PI * 2 / 20f;
					if(i % 2 == 0) { // long arm
						pos = game.AngleToVector(angle) * 28f;
						game.DrawQuadUIRotated(position + pos, 4f, 26f, angle, current_color, alpha * anim_state3, 23);
					} else {
						pos = game.AngleToVector(angle) * 33;
						game.DrawQuadUIRotated(position + pos, 3f, 28f, angle, current_color, alpha * anim_state3 * 0.8f, 23);
					}
				}
			} else if(special2 == 2) {
				Vector2 pos;
				Color current_color;
				// Drawing upper layer
				for(int i = 0; i < 4; i ++) {
					pos = game.AngleToVector(i * (Mathf.PI / 2)) * 20;
					current_color = HSBColor.ConvertToColor(anim_state + 0.25f * i, 0.8f, 1f);
					game.DrawQuadUI(position + pos, 18, 18, current_color, alpha * anim_state3, 7);
				}
			} else {
				for(int i = 0; i < 7; i ++) {
					Color ring_color = HSBColor.ConvertToColor(anim_state + 0.1f * i, 0.8f, 1f);
					game.DrawQuadUI(position + Vector2.up * 4 + Vector2.right * ((3 - i) * 12), 10, 36, ring_color, alpha * anim_state3, 20);
				}
			}
		}
		
		
		/// <summary>
		/// anim_state4 = (1 - alpha)^2 eases the slide: at alpha 0 the text is 250 left (or right
		/// when dying), at alpha 0.5 it is 62.5 away, and at 1 it is centred. The same factor
		/// shrinks the wide bar from 600 to 350 and grows the middle bar from 250 to 500 as alpha
		/// falls.
		/// </summary>
		public void DrawVictoryAdd() {
			anim_state4 = (1 - alpha) * (1 - alpha);
			Vector2 pos2 = Vector2.right * (anim_state4 * (fade_die ? (250f) : (-250f)));
			Color dColor = Color.Lerp (game.C_ui_highlight1, game.C_ui_highlight2, anim_state);
			game.DrawQuadUI (position, SCROLLER_WIDTH - (anim_state4 * 250f), 15, game.C_ui_highlight2, alpha * 0.4f, 58);
			game.DrawQuadUI (position, 250f + (anim_state4 * 250f), 35, dColor, alpha, 62);
			game.DrawQuadUI (position + pos2, 88, 32, game.C_ui_outline2, alpha, 74);
			Vector2 posF = Vector2.up * -40f;
			DrawStringSmall (display_string, position + posF, 0.9f, StringOffset.CENTER, game.C_ui_outline2);
			posF.y = 1;
			DrawStringLargeOutline (display_string2, position + posF - pos2, 1.0f, StringOffset.CENTER, game.C_ui_outline1, game.C_ui_highlight2);
		}
		
		/// <summary>
		/// Same sliding layout as DrawVictoryAdd, with a fixed header bar 48 above the centre
		/// holding display_string, and the word ACHIEVEMENT in place of display_string2.
		/// </summary>
		public void DrawAchievementAdd() {
			// Setting animation variable for sliding to center
			anim_state4 = (1 - alpha) * (1 - alpha);
			Vector2 pos2 = Vector2.right * (anim_state4 * (fade_die ? (250f) : (-250f)));
			Color dColor = Color.Lerp (game.C_ui_highlight1, game.C_ui_highlight2, anim_state);
			// Lowest dynamic-size rectangle
			game.DrawQuadUI (position, SCROLLER_WIDTH - (anim_state4 * 250f), 15, game.C_ui_highlight2, alpha * 0.4f, 58);
			game.DrawQuadUI (position, 250f + (anim_state4 * 250f), 35, dColor, alpha, 62);
			// Achievement Header
			Vector2 posF = Vector2.up * -48f;
			game.DrawQuadUI(position + posF, 700, 16, game.C_ui_backdrop2, alpha, 61);
			posF.y += 1;
			DrawStringSmall (display_string, position + posF, 1.15f, StringOffset.CENTER, game.C_ui_highlight1);
			posF.y -= 30f;
			posF.y += 1;
			posF.y = 1;
			// Achievement strings
			DrawStringLargeOutline ("ACHIEVEMENT", position + posF - pos2, 0.8f, StringOffset.CENTER, game.C_ui_outline1, game.C_ui_highlight2);
		}
		
		// Scrolling message during stages
		public void DrawStoryScroll(bool major) {
			if (flash) {
				Vector2 pos2 = Vector2.up * (250f - anim_state3);
				game.DrawQuadUI (position + pos2, SCROLLER_WIDTH, 20, (major ? game.C_ui_outline1 : game.C_ui_backdrop2), alpha, 62);
				game.DrawQuadUI (position + pos2, 800, 40, game.C_ui_highlight1, alpha * anim_state2, 58);
				pos2.y ++;
				pos2.x -= 400f;
				if(major) {
					pos2.x -= 20;
					DrawStringSmall (display_string, position + pos2, 1.2f, StringOffset.LEFT, game.C_ui_highlight1);
				} else {
					DrawStringSmall (display_string, position + pos2, 1.1f, StringOffset.LEFT, game.C_ui_outline2);
				}
			}
		}
		
		public void DrawStoryText() {
			// The horizontal offset depends on the vertical distance from the screen centre: an
			// element 100 above centre gets -0.25 * 100 - 40 = -65, and one 100 below gets -15, so
			// stacked lines step across diagonally.
			Vector2 pos2 = Vector2.right * (((CrossfireGame.SCREEN_CENTER.y - position.y) * -0.25f) - 40);
			game.DrawQuadUI (position + pos2, SCROLLER_WIDTH, 20, game.C_ui_backdrop2, alpha, 62);
			game.DrawQuadUI (position + pos2, 800, 40, game.C_ui_highlight1, alpha * anim_state2, 58);
			pos2.y ++;
			pos2.x -= 400f;
			DrawStringSmall (display_string, position + pos2, 1.1f, StringOffset.LEFT, game.C_ui_outline2);
		}
		
		/// <summary>
		/// Two bars 300 above and below the position that slide in from the left (or out to the
		/// right) with the eased anim_state4.
		/// </summary>
		public void DrawStoryBars() {
			// Setting animation variable for sliding to center
			anim_state4 = (1 - alpha) * (1 - alpha);
			Vector2 pos2 = Vector2.right * (anim_state4 * (fade_die ? (250f) : (-250f)));
			Color dColor = game.C_ui_backdrop2;
			game.DrawQuadUI(position + pos2 - Vector2.up * 300f, 800, 14f, dColor, alpha, 60);
			game.DrawQuadUI(position + pos2 + Vector2.up * 300f, 800, 14f, dColor, alpha, 60);
		}
		
		/// <summary>
		/// anim_state4 holds the slider value from 0 to 1; the knob sits at (value - 1) *
		/// (button_large.x - 120) from centre, so value 1 places it at centre and value 0 at the
		/// full width to its left.
		/// </summary>
		public void DrawSliderControl() {
			float width = game.button_large.x - 120;
			Vector2 pos2 = Vector2.right * ((anim_state4 - 1) * width);
			game.DrawQuadUI (position, game.button_large.x, game.button_large.y - 5, game.C_ui_backdrop1, alpha * 1, 61);
			Color dColor = Color.Lerp (game.C_ui_outline2, game.C_ui_highlight1, anim_state);
			game.DrawQuadUI (position + pos2, 70, game.button_large.y - 20, dColor, alpha * 0.9f, 61);
			DrawStringSmall(display_string, position - Vector2.up * 45, 1.2f, StringOffset.CENTER, game.C_ui_outline1);
		}
		
		/// <summary>
		/// anim_state3 is the thumb's share of the track and anim_state4 its position, clamped to
		/// 0..1 and stored back. With anim_state3 0.25 the width is 150, and the thumb offset
		/// (position - 0.5) * (600 - 150) runs from -225 to 225.
		/// </summary>
		public void DrawScroller() {
			float width = SCROLLER_WIDTH * anim_state3;
			anim_state4 = Mathf.Clamp01(anim_state4);
			Vector2 pos2 = Vector2.right * ((anim_state4 - 0.5f) * (SCROLLER_WIDTH - width));
			game.DrawQuadUI (position, 330, 14f, game.C_ui_backdrop1, alpha * 1, 61);
			Color dColor = Color.Lerp (game.C_ui_outline2, game.C_ui_highlight2, anim_state);
			game.DrawQuadUI (position + pos2, width * 0.5f, 8, dColor, alpha * 1, 60);
		}
		
		/// <summary>
		/// Rows start 235 above the position and step down 29 per achievement; a row flagged coming
		/// soon shows a placeholder only while game.dark_coming_soon is set.
		/// </summary>
		public void DrawAchievements () {
			Vector2 offset = position - Vector2.up * 235;
			float spacing = 29;
			Achievements achievements = game.achievements;
			for (int i = 0; i < CrossfireGame.ACHIEVE_NUM; i ++) {
				if(achievements.achieve_coming_soon[i] && game.dark_coming_soon) {
					game.DrawQuadUI(offset, SCROLLER_WIDTH, SMALL_STRING, game.C_ui_backdrop1, alpha * 0.8f, 60);
					DrawStringSmall("NEW ACHIEVEMENT COMING SOON", offset, 1.1f, StringOffset.CENTER, game.C_ui_outline1);
				} else {
					DrawAchievement (achievements.achieve_complete[i], achievements.achieve_vp[i], achievements.achieve_names[i], game.ConvertToScore(achievements.achieve_value[i]), offset);
				}
				offset.y += spacing;
			}
		}
		
		/// <summary>
		/// Completed rows get a wider bar pulsing with anim_state and slightly larger names; the
		/// name is left-aligned 475 left of centre and the value right-aligned 475 right of it.
		/// </summary>
		public void DrawAchievement (bool achieved, int vp, string s, string s2, Vector2 pos) {
			Color main;
			Color sub;
			if (achieved) {
				main = Color.Lerp (game.C_ui_outline1, game.C_ui_highlight1, anim_state);
				sub = game.C_ui_highlight2;
				game.DrawQuadUI(pos, 700, 16, main, alpha, 61);
			} else {
				main = game.C_ui_backdrop1;
				sub = game.C_ui_outline2;
				game.DrawQuadUI(pos, SCROLLER_WIDTH, SMALL_STRING, main, alpha * 0.8f, 60);
			}
			if(achieved) {
				DrawStringSmall(s, pos - Vector2.right * 475, 1.1f, StringOffset.LEFT, sub);
				DrawStringSmall(s2, pos + Vector2.right * 475, 1.0f, StringOffset.RIGHT, game.C_ui_highlight1);
			} else {
				DrawStringSmall(s, pos - Vector2.right * 475, 1.0f, StringOffset.LEFT, sub);
				DrawStringSmall(s2, pos + Vector2.right * 475, 1.0f, StringOffset.RIGHT, sub);
			}
		}
		
		/// <summary>
		/// special chooses the arrow direction (rotation 0 or π), and the arrow is dimmed when
		/// locked.
		/// </summary>
		public void DrawMenuForward() {
			anim_state4 = (1 - alpha) * (1 - alpha);
			Color b_dark = Color.Lerp (game.C_ui_outline1, game.C_ui_highlight1, anim_state);
			Color arrow_color = (unlocked ? game.C_ui_highlight2 : game.C_ui_outline1);
			game.DrawQuadUI(position, game.button_small.x, game.button_small.y, b_dark, alpha, 62);
			game.DrawQuadUIRotated(position, 24f, 28f, (special ? 0f : Mathf.PI), arrow_color, alpha, 63);
		}
		
		public void DrawMenuFade() {
			anim_state4 = (1-alpha) * (1-alpha);
			Color b_dark = Color.Lerp(game.C_ui_outline1, game.C_ui_highlight1, anim_state);
			Color arrow_color = (unlocked? game.C_ui_highlight2 : game.C_ui_outline1);
			game.DrawQuadUI(position, game.button_small.x, game.button_small.y, b_dark, alpha, 62);
			DrawStringSmall(display_string, position, 1.5f, StringOffset.CENTER, game.C_ui_highlight2);
		}
		
		/// <summary>
		/// anim_state2 and anim_state3 serve as the image quad's width and height, and special2 is
		/// passed as the final DrawQuadUI argument in place of the fixed numbers other calls use.
		/// </summary>
		public void DrawMenuImage() {
			anim_state4 = (1-alpha) * (1-alpha);
			Vector2 pos2 = Vector2.right * (anim_state4 * (fade_die ? (200f) : (-200f)));
			Color b_dark = Color.Lerp(game.C_ui_backdrop2, game.C_ui_highlight1, anim_state);
			Color oC = (unlocked ? game.C_ui_highlight2 : game.C_ui_outline1);
			game.DrawQuadUI(position + pos2, game.button_wave.x - 10, game.button_wave.y - 10, b_dark, alpha, 61);
			game.DrawQuadUI(position + pos2, anim_state2, anim_state3, oC, alpha, special2);
		}
		
		/// <summary>
		/// Locked entries pulse with Update's slow anim_state3 sine and get an extra thin bar;
		/// below the button special shows COMING SOON first, then unlocked entries show the VP
		/// badge with display_string2, and others show UPGRADED.
		/// </summary>
		public void DrawUnlock() {
			Color b_dark;
			Color b_text;
			if (unlocked) {
				b_dark = Color.Lerp (game.C_ui_outline1, game.C_ui_highlight1, anim_state);
				b_text = game.C_ui_highlight2;
			} else {
				b_dark = game.C_ui_backdrop2;
				b_text = game.C_ui_outline2;
				b_dark = Color.Lerp (game.C_ui_backdrop2, game.C_ui_highlight1, anim_state3);
				game.DrawQuadUI(position, 300, 13, b_dark, alpha * 0.8f, 48);
			}
			game.DrawQuadUI(position, game.button_small.x + 20, game.button_small.y - 3, b_dark, alpha, 61);
			DrawStringSmall (display_string, position, 1.4f, StringOffset.CENTER, b_text);
			if(special) {
				b_dark = game.C_ui_backdrop1;
				game.DrawQuadUI(position + Vector2.up * 40, 200, 18, b_dark, alpha, 60);
				b_dark = game.C_ui_outline2;
				DrawStringSmall("COMING SOON", position + Vector2.up * 41, 1.0f, StringOffset.CENTER, b_dark); 
			} else if (unlocked) {
				DrawVP (position + Vector2.up * 42, 1.0f, display_string2, true);
			} else {
				b_dark = game.C_ui_backdrop1;
				game.DrawQuadUI(position + Vector2.up * 40, 200, 18, b_dark, alpha, 60);
				b_dark = game.C_ui_outline2;
				DrawStringSmall("UPGRADED", position + Vector2.up * 41, 1.0f, StringOffset.CENTER, b_dark); 
			}
		}
		
		/// <summary>
		/// All sizes scale with scl; with backdrop set a wide outline bar is drawn first, and the
		/// text sits one unit lower to line up with the badge.
		/// </summary>
		public void DrawVP (Vector2 pos, float scl, string vp_string, bool backdrop) {
			Color ocolor;
			if (backdrop) {
				ocolor = game.C_ui_outline1;
				game.DrawQuadUI (pos, 200 * scl, 20 * scl, ocolor, alpha, 62);
			}
			ocolor = game.C_ui_outline2;
			game.DrawQuadUI (pos, 49.5f * scl, 18 * scl, ocolor, alpha, 74);
			ocolor = game.C_ui_highlight2;
			pos.y ++;
			DrawStringSmall (vp_string, pos, 0.9f * scl, StringOffset.CENTER, ocolor);
		}
		
		/// <summary>
		/// The header slides with the eased anim_state4; the lines above and below are drawn only
		/// when non-empty, so a Create overload that omits them leaves them hidden.
		/// </summary>
		public void DrawScreenTitle() {
			anim_state4 = (1 - alpha) * (1 - alpha);
			Vector2 pos2 = Vector2.right * (anim_state4 * (fade_die ? (250f) : (-250f)));
			DrawHeader (position + pos2, display_string, anim_state);
			if (display_string2 != string.Empty) {
				game.DrawQuadUI(position + pos2 - Vector2.up * 40, 450, 16, game.C_ui_backdrop1, alpha, 60);
				DrawStringSmall (display_string2, position + pos2 - Vector2.up * 39, 1.2f, StringOffset.CENTER, game.C_ui_outline2);
			}
			if (display_string3 != string.Empty) {
				game.DrawQuadUI(position + pos2 + Vector2.up * 40, 450, 16, game.C_ui_backdrop1, alpha, 60);
				DrawStringSmall (display_string3, position + pos2 + Vector2.up * 41, 1.2f, StringOffset.CENTER, game.C_ui_outline2);
			}
		}
		
		/// <summary>
		/// Two thin bars 185 above and below that slide 550 from the side as alpha changes.
		/// </summary>
		public void DrawSelectBackdrop() {
			anim_state4 = (1 - alpha) * (1 - alpha);
			Vector2 pos2 = Vector2.right * (anim_state4 * (fade_die ? (550f) : (-550f)));
			Color dColor = game.C_ui_outline1;
			game.DrawQuadUI (position + pos2 + Vector2.up * 185f, 700, 6, dColor, alpha * 0.8f, 60);
			game.DrawQuadUI (position + pos2 - Vector2.up * 185f, 700, 6, dColor, alpha * 0.8f, 60);
		}
		
		/// <summary>
		/// Flash adds a pulsing inner quad; locked items draw all text in the backdrop color, and
		/// unlocked ones switch to the brighter pair while flashing.
		/// </summary>
		public void DrawWaveItem() {
			anim_state4 = (1 - alpha) * (1 - alpha);
			Vector2 pos2 = Vector2.right * (anim_state4 * (fade_die ? (350f) : (-350f)));
			Color b_color = (unlocked ? game.C_ui_backdrop2 : game.C_ui_backdrop1);
			Color t_color;
			Vector2 posF = Vector2.zero;
			game.DrawQuadUI(position + pos2, game.button_wave.x * 1.1f, game.button_wave.y * 1.0f, b_color, alpha, 62);
			if (flash) {
				b_color = Color.Lerp (game.C_ui_highlight1, game.C_ui_outline2, anim_state);
				game.DrawQuadUI (position + pos2, game.button_wave.x * 1.0f, game.button_wave.y * 0.9f, b_color, alpha * 0.7f, 60);
			}
			if (unlocked) {
				b_color = (flash ? game.C_ui_highlight2 : game.C_ui_highlight1);
				t_color = (flash ? game.C_ui_outline2 : game.C_ui_outline1);
			} else {
				b_color = game.C_ui_backdrop1;
				t_color = game.C_ui_backdrop1;
			}
			pos2.y = -20;
			DrawStringSmall (display_string, position + pos2, 2.0f, StringOffset.CENTER, b_color);
			pos2.y = 15;
			DrawStringSmall ("POINTS", position + pos2, 0.75f, StringOffset.CENTER, t_color);
			pos2.y = 35;
			DrawStringSmall(display_string2, position + pos2, 1.0f, StringOffset.CENTER, t_color); // score required
		}
		
		/// <summary>
		/// The arrow fades with mode_select_scroll over a span of 320. The left-pointing arrow
		/// (special false) is fully visible at scroll 0 or above and is at 0.5 at -160 and gone by
		/// -320. The right-pointing one is full at -MS_PAGE_WIDTH or below, at 0.5 at
		/// -MS_PAGE_WIDTH + 160, and clamped at 0 closer to zero.
		/// </summary>
		public void DrawModeArrow() {
			anim_state4 = (1 - alpha) * (1 - alpha);
			Vector2 pos2 = Vector2.right * (anim_state4 * (fade_die ? (350f) : (-350f)));
			Color b_color = Color.Lerp (game.C_ui_highlight1, game.C_ui_outline1, anim_state);
			if(!special) {
				if(game.mode_select_scroll < 0) {
					anim_state3 = Mathf.Max(0.0f, 1f + (game.mode_select_scroll / 320));
				} else {
					anim_state3 = 1.0f;
				}
			}
			else {
				if(game.mode_select_scroll > -game.MS_PAGE_WIDTH) {
					anim_state3 = Mathf.Max(0.0f, 1f - ((game.mode_select_scroll + game.MS_PAGE_WIDTH) / 320));
				} else {
					anim_state3 = 1.0f;
				}
			}
			game.DrawQuadUIRotated(position + pos2, 21f, 24f, (special ? 0f : Mathf.PI), b_color, alpha * anim_state3, 63);
		}
		
		/// <summary>
		/// Two score columns SCROLLER_WIDTH apart, starting 300 left of the position and moving
		/// with mode_select_scroll, each with its caption 25 above the value.
		/// </summary>
		public void DrawModeScore() {
			anim_state4 = (1 - alpha) * (1 - alpha);
			Vector2 pos2 = Vector2.right * (game.mode_select_scroll + anim_state4 * (fade_die ? (350f) : (-350f)));
			pos2.x -= 300;
			game.DrawQuadUI(position + pos2, 350, 18, game.C_ui_backdrop0, alpha, 60);
			pos2.y ++;
			DrawStringSmall (display_string, position + pos2, 1.2f, StringOffset.CENTER, game.C_ui_outline2);
			pos2.y = -25;
			DrawStringSmall ("HIGH 1-LIFE SCORE", position + pos2, 0.9f, StringOffset.CENTER, game.C_ui_outline1);
			pos2.x += SCROLLER_WIDTH;
			pos2.y = 0;
			game.DrawQuadUI(position + pos2, 350, 18, game.C_ui_backdrop0, alpha, 60);
			pos2.y ++;
			DrawStringSmall (display_string2, position + pos2, 1.2f, StringOffset.CENTER, game.C_ui_outline2);
			pos2.y = -25;
			DrawStringSmall ("COMPOSITE SCORE", position + pos2, 0.9f, StringOffset.CENTER, game.C_ui_outline1);
		}
		
		/// <summary>
		/// Skipped entirely for dark modes while game.dark_coming_soon is set. display_string2 is
		/// rebuilt on each draw from the mode number in special2, and 6 shows no number and moves
		/// the title down 20; special3 overlays UNLOCK EARLY with the cost for mode special2 - 1.
		/// </summary>
		public void DrawModeItem() {
			if(game.dark_coming_soon && special) {
				return;
			}
			anim_state4 = (1 - alpha) * (1 - alpha);
			Vector2 pos2 = Vector2.right * (game.mode_select_scroll + anim_state4 * (fade_die ? (350f) : (-350f)));
			Color b_color = (unlocked ? game.C_ui_backdrop1 : game.C_ui_backdrop0);
			Vector2 posF = Vector2.zero;
			if (flash) {
				b_color = game.C_ui_highlight1;
				game.DrawQuadUI(position + pos2 + (Vector2.up * (game.button_mode.y - 8)), game.button_mode.x, 4.0f, b_color, alpha, 60);
				game.DrawQuadUI(position + pos2 - (Vector2.up * (game.button_mode.y - 8)), game.button_mode.x, 4.0f, b_color, alpha, 60);
			}
			game.DrawQuadUI (position + pos2, game.button_mode.x, game.button_mode.y, b_color, alpha * 0.8f, 60);
			if(unlocked && !special3) {
				b_color = game.C_ui_highlight2;
			} else {
				b_color = game.C_ui_backdrop1;
			}
			pos2.y = -40;
			if(special2 == 6) {
				pos2.y += 20;
				display_string2 = string.Empty;
			} else {
				display_string2 = special2.ToString();
			}
			if(special) {
				pos2.y -= 15;
				DrawStringSmall("DARK", position + pos2, 1.2f, StringOffset.CENTER, b_color);
				pos2.y += 30;
				DrawStringSmall(display_string, position + pos2, 1.2f, StringOffset.CENTER, b_color);
			} else {
				DrawStringSmall(display_string, position + pos2, 1.2f, StringOffset.CENTER, b_color);
			}
			pos2.y += 40;
			DrawStringSmall(display_string2, position + pos2, 2f, StringOffset.CENTER, b_color);
			pos2.y = 60;
			DrawStringSmall (display_string3, position + pos2, 1.0f, StringOffset.CENTER, (unlocked? game.C_ui_outline2 : b_color));
			if(special3) {
				pos2.y = -40;
				game.DrawQuadUI(position + pos2, game.button_mode.x - 20, 16, game.C_ui_backdrop1, alpha, 60);
				DrawStringSmall("UNLOCK EARLY", position + pos2, 1.0f, StringOffset.CENTER, game.C_ui_outline2);
				pos2.y += 50;
				game.DrawQuadUI(position + pos2, game.button_mode.x - 10, 35, game.C_ui_outline1, alpha, 61);
				DrawVP(position + pos2, 1.8f, game.ConvertToScore(game.GetModeUnlockCost(special2 - 1)), false);
			}
		}
		
		/// <summary>
		/// Same highlight and color rules as DrawWaveItem, sized from button_mode and without the
		/// POINTS caption.
		/// </summary>
		public void DrawDifficultyItem() {
			anim_state4 = (1 - alpha) * (1 - alpha);
			Vector2 pos2 = Vector2.right * (anim_state4 * (fade_die ? (350f) : (-350f)));
			Color b_color = (unlocked ? game.C_ui_backdrop2 : game.C_ui_backdrop1);
			game.DrawQuadUI(position + pos2, game.button_mode.x * 0.9f, game.button_mode.y * 0.7f, b_color, alpha * 1.0f, 62);
			if (flash) {
				b_color = Color.Lerp (game.C_ui_highlight1, game.C_ui_outline2, anim_state);
				game.DrawQuadUI (position + pos2, game.button_mode.x * 0.85f, game.button_mode.y * 0.63f, b_color, alpha * 0.7f, 60);
			}
			Color t_color;
			if (unlocked) {
				b_color = (flash ? game.C_ui_highlight2 : game.C_ui_highlight1);
				t_color = (flash ? game.C_ui_outline2 : game.C_ui_outline1);
			} else {
				b_color = game.C_ui_backdrop1;
				t_color = game.C_ui_backdrop1;
			}
			pos2.y = -20;
			DrawStringSmall (display_string, position + pos2, 1.5f, StringOffset.CENTER, b_color);
			pos2.y = 30;
			DrawStringSmall(display_string2, position + pos2, 1.0f, StringOffset.CENTER, t_color); // score required
		}
		
		/// <summary>
		/// The header turns pulsing when points are available. The first half of the upgrades fill
		/// the left column and the rest the right, with the row taken from i % 5 in both loops, so
		/// the right column starts at row 0 only when MAX_UPGRADES / 2 is a multiple of 5.
		/// </summary>
		public void DrawUpgradePlayer() {
			anim_state4 = (1 - alpha) * (1 - alpha);
			Color b_color;
			Vector2 pos2 = position - Vector2.up * 276;
			Player player = game.player_manager.player[0];
			int points = player.upgrade_points;
			if(points > 0) {
				b_color = game.C_ui_backdrop1;
			} else {
				b_color = game.C_ui_backdrop0;
			}
			game.DrawQuadUI(pos2, SCROLLER_WIDTH, SMALL_STRING, b_color, alpha * 1, 60);
			if(points > 0)
				b_color = Color.Lerp(game.C_ui_highlight1, game.C_ui_highlight2, (anim_state2));
			else
				b_color = game.C_ui_outline1;
			DrawStringSmall("BOOST POINTS: " + points.ToString(), pos2 + Vector2.up, 1f, StringOffset.CENTER, b_color);
			for(int i = 0; i < CrossfireGame.MAX_UPGRADES / 2; i ++) {
				pos2.x = game.US_LEFT_COLUMN;
				pos2.y = game.US_ROW_TOP + game.US_ROW_SPACING * (i % 5);
				DrawUpgradePoints(pos2, player.upgrade[i], i, anim_state2);
			}
			for(int i = CrossfireGame.MAX_UPGRADES / 2; i < CrossfireGame.MAX_UPGRADES; i ++) {
				pos2.x = game.US_RIGHT_COLUMN;
				pos2.y = game.US_ROW_TOP + game.US_ROW_SPACING * (i % 5);
				DrawUpgradePoints(pos2, player.upgrade[i], i, anim_state2);
			}
			pos2.x = CrossfireGame.SCREEN_CENTER.x;
			pos2.y = 670;
			// The bottom bar brightens with anim_state3, which Update decays toward 0, so setting
			// it to 1 gives a brief highlight.
			b_color = Color.Lerp(game.C_ui_backdrop0, game.C_ui_outline1, anim_state3);
			game.DrawQuadUI(pos2, 800, 34, b_color, alpha, 60);
		}
		
		/// <summary>
		/// The label is aligned toward the gap between the columns (right-aligned on the left side,
		/// left-aligned on the right side). Box positions advance on each of the four steps even
		/// past MaxUpgrade, so unavailable levels leave gaps and the columns stay lined up.
		/// </summary>
		public void DrawUpgradePoints(Vector2 pos, int points, int upgrade_slot, float blink) {
			Player player = game.player_manager.player[0];
			
			Vector2 offset = Vector2.up * (game.US_BUTTON_SIZE + 8);
			game.DrawQuadUI(pos - offset, 340, 12, game.C_ui_backdrop0, alpha, 60);
			if(upgrade_slot < CrossfireGame.MAX_UPGRADES / 2) {
				DrawStringSmall(player.upgrade_string[upgrade_slot], pos - offset + Vector2.right * (game.US_COLUMN_SPACING * 3.75f), 1f, StringOffset.RIGHT, game.C_ui_outline1);
			} else {
				DrawStringSmall(player.upgrade_string[upgrade_slot], pos - offset - Vector2.right * (game.US_COLUMN_SPACING * 3.75f), 1f, StringOffset.LEFT, game.C_ui_outline1);
			}
			offset = Vector2.right * (game.US_COLUMN_SPACING * (-4.5f));
			game.DrawQuadUI(pos + offset, 27, 27, game.C_ui_backdrop1, alpha, 75);
			if(game.upgrade_column == 0 && upgrade_slot == game.upgrade_select) {
				game.DrawQuadUI(pos + offset, 32, 32, game.C_ui_outline1_0, alpha, 75);
			}
			offset.x += game.US_COLUMN_SPACING * 	1.5f;
			Color b_color;
			int cost = 0;
			int tcost = 0;
			
			for(int i = 0; i < 4; i ++) {
				if(i < game.MaxUpgrade()) {
					cost = player.UpgradeCostLevel(upgrade_slot, i);
					tcost = player.TotalCost(upgrade_slot, i);
					if(points > i) {
						b_color = Color.Lerp(game.C_ui_highlight2, game.C_ui_outline2, blink);
						game.DrawQuadUI(pos + offset, 44 + blink * 2, 44 + blink * 2, b_color, alpha, 56);
						b_color = game.C_ui_highlight1;
						b_color.a = alpha;
						game.DrawStringAlignCenter(cost.ToString(), pos + offset, game.US_BUTTON_SIZE * 0.6f, b_color);
					} else {
						// Unbought levels dim when the player's points are below that level's
						// total cost, so levels that cannot be afforded yet stand out from the
						// affordable ones.
						b_color = player.upgrade_points < tcost ? game.C_ui_backdrop0 : game.C_ui_outline1;
						game.DrawQuadUI(pos + offset, 42, 42, b_color, alpha, 75);
						b_color = player.upgrade_points < tcost ? game.C_ui_backdrop1 : game.C_ui_outline2;
						b_color.a = alpha;
						game.DrawStringAlignCenter(cost.ToString(), pos + offset, game.US_BUTTON_SIZE * 0.5f, b_color);
					}
					if(i == game.upgrade_column - 1 && upgrade_slot == game.upgrade_select) {
						game.DrawQuadUI(pos + offset, 49, 49, b_color, alpha, 75);
					}
				}
				offset.x += game.US_COLUMN_SPACING * 2;
			}
		}
		
		/// <summary>
		/// The wave label sits 40 above the position and the total score 40 below, both scaled by
		/// BG_FADE1.
		/// </summary>
		public void DrawBackgroundUI() {
			Vector2 posF = Vector2.up * -40;
			string wave_string = "WAVE " + game.GetWaveNumName(game.wave_num);
			DrawStringLarge(wave_string, position + posF, 1.2f, StringOffset.CENTER, game.C_ui_backdrop1, BG_FADE1);
			posF.y += 80;
			DrawStringLarge(game.ConvertToScore(game.score_total), position + posF, 1.2f, StringOffset.CENTER, game.C_ui_backdrop1, BG_FADE1);
		}
		
		/// <summary>
		/// The header is placed 280 above the position, just above the first achievement row at
		/// 235.
		/// </summary>
		public void DrawScoreboard() {
			Vector2 posF = Vector2.zero;
			posF = Vector2.up * -280;
			DrawHeader(position + posF, "ACHIEVEMENTS", anim_state);
			DrawAchievements();
		}
		
		
		/// <summary>
		/// A wide outline bar with a narrower bar on top whose color pulses from backdrop to
		/// highlight with pulse at half alpha, and the title text centred on both.
		/// </summary>
		public void DrawHeader(Vector2 pos, string s, float pulse) {
			game.DrawQuadUI(pos, 750, 26, game.C_ui_outline2, alpha, 62);
			Color c = Color.Lerp(game.C_ui_backdrop2, game.C_ui_highlight1, pulse);
			game.DrawQuadUI(pos, SCROLLER_WIDTH, 20, c, alpha * 0.5f, 60);
			DrawStringSmall(s, pos, 1.4f, StringOffset.CENTER, game.C_ui_highlight2);
		}
		
		/// <summary>
		/// The slide uses the anim_state4 left from the previous draw; this frame's value is stored
		/// below, after the quads are placed.
		/// </summary>
		public void DrawMediumMenuItem() {
			Vector2 pos2;
			if(fade_die) {
				pos2 = Vector2.right * (anim_state4 * (game.button_large.x));
			} else {
				pos2 = Vector2.right * (anim_state4 * (-game.button_large.x));
			}
			Color b_dark = Color.Lerp(game.C_ui_backdrop2, game.C_ui_highlight1, anim_state);
			game.DrawQuadUI(position + pos2, game.button_large.x, game.button_large.y, b_dark, alpha, 62);
			b_dark = game.C_ui_outline2;
			if (flash) {
				b_dark = game.C_ui_highlight1;
				game.DrawQuadUI(position + pos2, game.button_large.x, game.button_large.y, b_dark, alpha, 61);
			}
			
			if(special) {
				DrawVP(position + pos2, 1.85f, string.Empty, false);
			}
			anim_state4 = (1-alpha) * (1-alpha);
			if(unlocked) {
				DrawStringSmall(display_string, position + pos2 + Vector2.up * 1, 2.0f, StringOffset.CENTER, game.C_ui_highlight2);
			} else {
				DrawStringSmall(display_string, position + pos2 + Vector2.up * 1, 2.0f, StringOffset.CENTER, game.C_ui_outline1);
			}
		}
		
		public void DrawMenuItem() {
			anim_state4 = (1-alpha) * (1-alpha);
			DrawMenuItem(display_string, position, flash, unlocked, anim_state, 1.0f, anim_state4);
		}
		
		/// <summary>
		/// Uses DrawQuad with a size vector, so the element alpha is written into the color by
		/// hand; text is dimmed when locked or when special is set.
		/// </summary>
		public void DrawMenuItem(string s, Vector2 pos, bool flash, bool unlocked, float pulse, float growth, float slide) {
			Color color = game.C_ui_backdrop2;
			Vector2 scale = Vector2.zero;
			Vector2 pos2 = Vector2.right * (slide * (fade_die ? (game.button_small.x) : (-game.button_small.x)));
			scale.x = game.button_small.x;
			scale.y = game.button_small.y;
			color.a = alpha;
			game.DrawQuad(pos + pos2, scale, color, 62);
			color = game.C_ui_outline2;
			if(flash) {
				color = game.C_ui_highlight1;
				color.a = alpha * (0.5f + 0.5f * pulse);
				game.DrawQuad(pos + pos2, scale, color, 61);
			}
			
			if(special2 == 1) {
				DrawVP(position + pos2, 1.5f, string.Empty, false);
			}
			if(unlocked && !special) {
				DrawStringSmall(s, pos + pos2, 1.5f, StringOffset.CENTER, game.C_ui_highlight2);
			} else {
				DrawStringSmall(s, pos + pos2, 1.5f, StringOffset.CENTER, game.C_ui_outline1);
			}
		}
		
		/// <summary>
		/// The box sits 300 right of the position with the value centred in it; the label is
		/// left-aligned 750 left of the box, and both slide together.
		/// </summary>
		public void DrawMenuOption() {
			anim_state4 = (1 - alpha) * (1 - alpha);
			Vector2 pos2 = Vector2.right * (300f + anim_state4 * (fade_die ? (game.button_small.x) : (-game.button_small.x)));
			Color b_dark = Color.Lerp (game.C_ui_outline1, game.C_ui_highlight1, anim_state);
			Color arrow_color = (unlocked? game.C_ui_highlight2 : game.C_ui_outline1);
			game.DrawQuadUI(position + pos2, game.button_small.x, game.button_small.y, b_dark, alpha, 62);
			DrawStringSmall(display_string, position + pos2 - Vector2.right * 750, 1.5f, StringOffset.LEFT, game.C_ui_highlight2);
			DrawStringSmall(display_string2, position + pos2 + Vector2.right * 0, 1.5f, StringOffset.CENTER, game.C_ui_highlight2);
		}
		
		/// <summary>
		/// Below the button, three translucent bars are placed 43, 78 and 113 lower.
		/// </summary>
		public void DrawMenuControl() {
			anim_state4 = (1-alpha) * (1-alpha);
			Vector2 pos2 = Vector2.right * (anim_state4 * (fade_die ? (game.button_small.x) : (-game.button_small.x)));
			Color color = game.C_ui_backdrop2;
			Vector2 scale = Vector2.zero;
			scale.x = game.button_small.x;
			scale.y = game.button_small.y;
			color.a = alpha;
			game.DrawQuad(position + pos2, scale, color, 62);
			color = game.C_ui_outline2;
		
			if(flash) {
				color = game.C_ui_highlight1;
				color.a = alpha * (0.5f + 0.5f * anim_state);
				game.DrawQuad(position + pos2, scale, color, 61);
			}
			
			if(unlocked) {
				DrawStringSmall(display_string, position + pos2, 1.3f, StringOffset.CENTER, game.C_ui_highlight2);
				color = (flash ? game.C_ui_highlight2 : game.C_ui_outline2);
			} else {
				DrawStringSmall(display_string, position + pos2, 1.3f, StringOffset.CENTER, game.C_ui_highlight2);
				color = flash ? game.C_ui_highlight1 : game.C_ui_outline1;
			}
			pos2.y += 43;
			game.DrawQuadUI(position + pos2, SCROLLER_WIDTH, 16f, game.C_ui_backdrop1, alpha * 0.5f, 60);
			pos2.y += 35;
			game.DrawQuadUI(position + pos2, SCROLLER_WIDTH, 16f, game.C_ui_backdrop1, alpha * 0.5f, 60);
			pos2.y += 35;
			game.DrawQuadUI(position + pos2, SCROLLER_WIDTH, 16f, game.C_ui_backdrop1, alpha * 0.5f, 60);
		}
		
		/// <summary>
		/// anim_state3 here is the eased slide (1 - alpha)^2, overwriting Update's value; SUPER
		/// uses position - pos2 and CROSSFIRE position + pos2, so the two words enter from opposite
		/// sides. special adds the HD tag.
		/// </summary>
		public void DrawTitleCrossfire() {
			// Setting animation variable for sliding to center
			anim_state3 = ((1 - alpha) * (1 - alpha));
			Vector2 pos2 = Vector2.right * ((fade_die? 400f : -400f) * anim_state3);
			Color dColor = Color.Lerp (game.C_ui_backdrop1, game.C_ui_outline2, 0.5f + 0.5f * anim_state);
			game.DrawQuadUI(position, 1600, 38, dColor, alpha, 62);
			dColor = Color.Lerp (game.C_ui_highlight1, game.C_ui_highlight2, anim_state);
			game.DrawQuadUI(position, 750.0f, 32, dColor, alpha * 0.8f, 60);
			
			Color l_color = Color.Lerp(game.C_ui_highlight2, game.C_ui_outline2, anim_state);
			Color s_color = Color.Lerp(game.C_ui_backdrop2, game.C_ui_backdrop1, anim_state);
			DrawStringLargeShadow("SUPER", position - pos2 - Vector2.up * 60, 1f, StringOffset.CENTER, l_color, s_color);
			DrawStringLargeShadow("CROSSFIRE", position + pos2 + Vector2.up * 2, 1.25f, StringOffset.CENTER, s_color, l_color);
			if(special) {
				DrawStringLargeShadow("HD", position + pos2 - Vector2.up * 8 + Vector2.right * 285, 0.7f, StringOffset.CENTER, l_color, s_color);
			}
				
		}
		
		/// <summary>
		/// The large meter is drawn at the element's position; a small copy follows 31 above or
		/// below the player, depending on flipped, and is hidden during a warp.
		/// </summary>
		public void DrawPowerMeter() {
			DrawPlayerPowerMeter(position, 12f);
			Player player = game.player_manager.player[0];
			if(!player.warping) {
				DrawPlayerPowerMeter(player.position + Vector2.up * (player.flipped ? -31 : 31), 6);
			}
		}
		
		/// <summary>
		/// Diamonds are spaced 2 * size apart and centred: with 3 segments and size 12 they sit at
		/// -24, 0 and 24. Full segments draw two stacked diamonds, the next one an outline with an
		/// inner fill scaled by anim_state, and the rest outlines only. The colors are
		/// re-randomised on each call for shimmer, unless rainbow_super gives each segment its own
		/// hue.
		/// </summary>
		public void DrawPlayerPowerMeter(Vector2 pos, float size) {
			PM_SIZE = size;
			Player player = game.player_manager.player[0];
			Vector2 pos2 = Vector2.zero;
			Color empty_color = Color.black;
			Color returned_color = Color.black;
			Color oC = Color.black;
			if(!game.rainbow_super) {
				returned_color = HSBColor.ConvertToColor(Random.Range(0.775f, 0.825f), 1, 0.75f);
				empty_color = HSBColor.ConvertToColor(Random.Range(0.7f, 0.9f), 0.7f, 1);
				oC = HSBColor.ConvertToColor(0.8f, 1f, 0.5f);
			}
			int number_blocks = player.super_segments;
			int num_full = player.segments_full;
			pos2.x = (number_blocks - 1) * (-PM_SIZE);
			for(int i = 0; i < number_blocks; i ++) {
				if(game.rainbow_super) {
					float cI = game.rainbow_super_cycle + i * 0.1f;
					returned_color = HSBColor.ConvertToColor(cI, 1, 0.725f);
					empty_color = HSBColor.ConvertToColor(Random.Range(cI - 0.1f, cI + 0.1f), 0.65f, 1);
					oC = HSBColor.ConvertToColor(cI, 1f, 0.45f);
				}
				if(num_full > i) {
					game.DrawQuadUIRotated(pos + pos2, PM_SIZE * PM_POWER_FULL, PM_SIZE * PM_POWER_FULL, Mathf.PI * 0.25f, returned_color, alpha, 67);
					game.DrawQuadUIRotated(pos + pos2, PM_SIZE * PM_POWER_FULL, PM_SIZE * PM_POWER_FULL, Mathf.PI * 0.25f, empty_color, alpha, 66);
				} else if(num_full + 1 > i) {
					game.DrawQuadUIRotated(pos + pos2, PM_SIZE * PM_POWER_EMPTY, PM_SIZE * PM_POWER_EMPTY, Mathf.PI * 0.25f, oC, alpha, 67);
					game.DrawQuadUIRotated(pos + pos2, PM_SIZE * PM_POWER_EMPTY * anim_state, PM_SIZE * PM_POWER_EMPTY * anim_state, Mathf.PI * 0.25f, returned_color, alpha, 66);
				} else {
					game.DrawQuadUIRotated(pos + pos2, PM_SIZE * PM_POWER_EMPTY, PM_SIZE * PM_POWER_EMPTY, Mathf.PI * 0.25f, oC, alpha, 67);
				}
				pos2.x += PM_SIZE * 2;
			}
			// The burst grows on the newest full segment: its size (6.1 - 5 * anim_state3) *
			// PM_SIZE * PM_POWER_FULL runs from 1.1 times a full diamond at anim_state3 1 to 6.1
			// times near 0, while its alpha 1 - (1 - anim_state3)^3 fades out.
			if(anim_state3 > 0.01f) {
				pos2.x = (number_blocks - 1) * (-PM_SIZE);
				for(int i = 0; i < number_blocks; i ++) {
					if(num_full - 1 == i) {
						if(game.rainbow_super) {
							float cI = game.rainbow_super_cycle + i * 0.1f;
							empty_color = HSBColor.ConvertToColor(Random.Range(cI - 0.1f, cI + 0.1f), 0.65f, 1);
						}
						float tSize = (6.1f - anim_state3 * 5) * PM_SIZE * PM_POWER_FULL;
						float tAlpha = 1f - ((1f - anim_state3) * (1f - anim_state3) * (1f - anim_state3));
						game.DrawQuadUIRotated(pos + pos2, tSize, tSize, Mathf.PI * 0.25f, empty_color, tAlpha * alpha, 66);
					}
					pos2.x += PM_SIZE * 2;
				}
			}
			
			
			// The health row sits 2 * PM_SIZE away on the side chosen by flipped, with one square
			// per max health and the filled squares drawn in a lighter color.
			pos2 = Vector2.up * (player.flipped ? -PM_SIZE * 2 : PM_SIZE * 2);
			number_blocks = player.GetHealthMax();
			int health = player.health;
			pos2.x = (number_blocks - 1) * (-PM_SIZE);
			for(int i = 0; i < number_blocks; i ++) {
				if(health > i) {
					returned_color = HSBColor.ConvertToColor(0.6f, 0.6f, 1);
					game.DrawQuadUI(pos + pos2, PM_SIZE, PM_SIZE, returned_color, alpha, 69);
				} else {
					returned_color = HSBColor.ConvertToColor(0.6f, 0.7f, 1);
					game.DrawQuadUI(pos + pos2, PM_SIZE, PM_SIZE, returned_color, alpha, 68);
				}
				pos2.x += PM_SIZE * 2;
			}
		}
		
		/// <summary>
		/// anim_state4 from Update's triangle drives the wide glow behind the text, which lights
		/// and fades once after the banner appears.
		/// </summary>
		public void DrawCongrats() {
			Color dColor = Color.Lerp(game.C_ui_backdrop1, game.C_ui_backdrop2, 0.5f + 0.5f * anim_state);
			game.DrawQuadUI(position, 1200, 54, dColor, alpha, 62);
			
			dColor = Color.Lerp(game.C_ui_outline2, game.C_ui_highlight1, anim_state);
			game.DrawQuadUI(position, 650, 54, dColor, alpha, 61);
			
			game.DrawQuadUI(position, 1200, 80, game.C_ui_highlight1, alpha * anim_state4, 58);
			
			dColor = Color.Lerp(game.C_ui_outline2, game.C_ui_highlight2, anim_state);
			DrawStringSmall(display_string, position - Vector2.up * 70, 1.5f, StringOffset.CENTER, game.C_ui_outline2);
			DrawStringLargeOutline("FINISHED", position, 1.5f, StringOffset.CENTER, dColor, game.C_ui_outline1);
		}
		
		/// <summary>
		/// The two strings slide in with the eased factor and are aligned outward from 350 either
		/// side of centre, so they stay inside the bar.
		/// </summary>
		public void DrawRoundBonus() {
			Color dColor = Color.Lerp(game.C_ui_backdrop2, game.C_ui_highlight1, anim_state);
			anim_state3 = 3f - 2 * alpha;
			game.DrawQuadUI(position, 500, 24, dColor, alpha, 62);
			
			anim_state4 = (1 - alpha) * (1 - alpha);
			Vector2 pos2 = Vector2.right * (anim_state4 * (fade_die? (350f) : (-350f)));
			// strings on each side
			DrawStringSmall(display_string, position + pos2 - Vector2.right * 350, 1.3f, StringOffset.LEFT, game.C_ui_highlight2);
			DrawStringSmall(display_string2, position + pos2 + Vector2.right * 350, 1.3f, StringOffset.RIGHT, game.C_ui_highlight2);
		}
		
		/// <summary>
		/// With special set the popup also moves with mode_select_scroll; the optional lines are
		/// drawn 50 above and 48 below only when non-empty.
		/// </summary>
		public void DrawBigPopup() {
			Color dColor = Color.Lerp(game.C_ui_backdrop2, game.C_ui_highlight1, anim_state);
			anim_state3 = 3f - 2 * alpha;
			
			anim_state4 = (1 - alpha) * (1 - alpha);
			Vector2 pos2 = Vector2.right * ((special ? game.mode_select_scroll : 0) + anim_state4 * (fade_die? (450f) : (-450f)));
			game.DrawQuadUI(position + pos2, 500, 36, dColor, alpha, 61);
			if(display_string2 != string.Empty) {
				// first string
				DrawStringSmall(display_string2, position + pos2 + Vector2.up * 50, 1.2f, StringOffset.CENTER, game.C_ui_outline2);
			}
			if(display_string3 != string.Empty) {
				// second string
				DrawStringSmall(display_string3, position + pos2 - Vector2.up * 48, 1.2f, StringOffset.CENTER, game.C_ui_outline2);
			}
			DrawStringLarge(display_string, position + pos2 + Vector2.up * 1, 1.2f, StringOffset.CENTER, game.C_ui_highlight2);
			
			
		}
		
		/// <summary>
		/// special removes the backing bar; locked text is dimmed, and the second line sits
		/// LARGE_STRING (28) below.
		/// </summary>
		public void DrawSmallPopup() {
			anim_state3 = 3f - 2 * alpha;
			Color dColor = game.C_ui_backdrop1;
			if(!special) {
				game.DrawQuadUI(position, 650, 18, dColor, alpha, 60);
			}
			
			anim_state4 = (1 - alpha) * (1 - alpha);
			Vector2 pos2 = Vector2.right * (anim_state4 * (fade_die ? (250f) : (-250f))) + Vector2.up * 1;
			if(unlocked) {
				DrawStringSmall(display_string, position + pos2, 1.0f, StringOffset.CENTER, game.C_ui_highlight1);
			} else {
				DrawStringSmall(display_string, position + pos2, 1.0f, StringOffset.CENTER, game.C_ui_outline1);
			}
			if(display_string2 != string.Empty) {
				DrawStringSmall(display_string2, position + pos2 + Vector2.up * LARGE_STRING, 1.0f, StringOffset.CENTER, game.C_ui_outline2);
			}
		}
		
		/// <summary>
		/// A 450-wide bar with the main text; the optional lines sit 31 above and 33 below and are
		/// drawn only when non-empty.
		/// </summary>
		public void DrawMediumPopup() {
			Color dColor = Color.Lerp(game.C_ui_backdrop2, game.C_ui_highlight1, anim_state);
			anim_state3 = 3f - 2 * alpha;
			game.DrawQuadUI(position, 450, 22, dColor, alpha, 60);
			anim_state4 = (1 - alpha) * (1 - alpha);
			Vector2 pos2 = Vector2.right * (anim_state4 * (fade_die ? (350f) : (-350f)));
			DrawStringSmall(display_string, position + pos2 + Vector2.up * 1, 1.8f, StringOffset.CENTER, game.C_ui_highlight2);
			if(display_string2 != string.Empty) {
				DrawStringSmall(display_string2, position + pos2 - Vector2.up * 31, 1.1f, StringOffset.CENTER, game.C_ui_outline2);
			}
			if(display_string3 != string.Empty) {
				DrawStringSmall(display_string3, position + pos2 + Vector2.up * 33, 1.1f, StringOffset.CENTER, game.C_ui_outline2);
			}
		}
		
		/// <summary>
		/// Four copies in c2 offset 2 units diagonally form the outline and c1 is drawn on top; the
		/// outline alpha is alpha cubed, so at alpha 0.5 the outline shows at 0.125 and appears
		/// late in the fade-in.
		/// </summary>
		public void DrawStringLargeOutline(string s, Vector2 pos, float scale, StringOffset so, Color c1, Color c2) {
			c1.a = alpha;
			c2.a = alpha * alpha * alpha;
			switch(so) {
			case StringOffset.CENTER:
				game.DrawStringAlignCenter(s, pos + Vector2.right * 2 + Vector2.up * 2, LARGE_STRING * scale, c2);
				game.DrawStringAlignCenter(s, pos - Vector2.right * 2 + Vector2.up * 2, LARGE_STRING * scale, c2);
				game.DrawStringAlignCenter(s, pos + Vector2.right * 2 - Vector2.up * 2, LARGE_STRING * scale, c2);
				game.DrawStringAlignCenter(s, pos - Vector2.right * 2 - Vector2.up * 2, LARGE_STRING * scale, c2);
				game.DrawStringAlignCenter(s, pos, LARGE_STRING * scale, c1);
				break;
			case StringOffset.RIGHT:
				game.DrawStringAlignRight(s, pos + Vector2.right * 2 + Vector2.up * 2, LARGE_STRING * scale, c2);
				game.DrawStringAlignRight(s, pos - Vector2.right * 2 + Vector2.up * 2, LARGE_STRING * scale, c2);
				game.DrawStringAlignRight(s, pos + Vector2.right * 2 - Vector2.up * 2, LARGE_STRING * scale, c2);
				game.DrawStringAlignRight(s, pos - Vector2.right * 2 - Vector2.up * 2, LARGE_STRING * scale, c2);
				game.DrawStringAlignRight(s, pos, LARGE_STRING * scale, c1);
				break;
			case StringOffset.LEFT:
				game.DrawStringAlignLeft(s, pos + Vector2.right * 2 + Vector2.up * 2, LARGE_STRING * scale, c2);
				game.DrawStringAlignLeft(s, pos - Vector2.right * 2 + Vector2.up * 2, LARGE_STRING * scale, c2);
				game.DrawStringAlignLeft(s, pos + Vector2.right * 2 - Vector2.up * 2, LARGE_STRING * scale, c2);
				game.DrawStringAlignLeft(s, pos - Vector2.right * 2 - Vector2.up * 2, LARGE_STRING * scale, c2);
				game.DrawStringAlignLeft(s, pos, LARGE_STRING * scale, c1);
				break;
			}
		}
		
		/// <summary>
		/// One c2 copy offset by (2, 2) behind the main text; both use the element alpha.
		/// </summary>
		public void DrawStringLargeShadow(string s, Vector2 pos, float scale, StringOffset so, Color c1, Color c2) {
			c1.a = alpha;
			c2.a = alpha;
			switch(so) {
			case StringOffset.CENTER:
				game.DrawStringAlignCenter(s, pos + Vector2.one * 2, LARGE_STRING * scale, c2);
				game.DrawStringAlignCenter(s, pos, LARGE_STRING * scale, c1);
				break;
			case StringOffset.RIGHT:
				game.DrawStringAlignRight(s, pos + Vector2.one * 2, LARGE_STRING * scale, c2);
				game.DrawStringAlignRight(s, pos, LARGE_STRING * scale, c1);
				break;
			case StringOffset.LEFT:
				game.DrawStringAlignLeft(s, pos + Vector2.one * 2, LARGE_STRING * scale, c2);
				game.DrawStringAlignLeft(s, pos, LARGE_STRING * scale, c1);
				break;
			}
		}
		
		/// <summary>
		/// The alpha of c1 is replaced with the element alpha; the switch only picks the alignment
		/// call.
		/// </summary>
		public void DrawStringLarge(string s, Vector2 pos, float scale, StringOffset so, Color c1) {
			c1.a = alpha;
			switch(so) {
			case StringOffset.CENTER:
				game.DrawStringAlignCenter(s, pos, LARGE_STRING * scale, c1);
				break;
			case StringOffset.RIGHT:
				game.DrawStringAlignRight(s, pos, LARGE_STRING * scale, c1);
				break;
			case StringOffset.LEFT:
				game.DrawStringAlignLeft(s, pos, LARGE_STRING * scale, c1);
				break;
			}
		}
		/// <summary>
		/// As DrawStringLarge, but the element alpha is scaled by alpha_mod, for example 0.5 gives
		/// half the element's opacity.
		/// </summary>
		public void DrawStringLarge(string s, Vector2 pos, float scale, StringOffset so, Color c1, float alpha_mod) {
			c1.a = alpha * alpha_mod;
			switch(so) {
			case StringOffset.CENTER:
				game.DrawStringAlignCenter(s, pos, LARGE_STRING * scale, c1);
				break;
			case StringOffset.RIGHT:
				game.DrawStringAlignRight(s, pos, LARGE_STRING * scale, c1);
				break;
			case StringOffset.LEFT:
				game.DrawStringAlignLeft(s, pos, LARGE_STRING * scale, c1);
				break;
			}
		}
		/// <summary>
		/// The base for most text here; size is SMALL_STRING * scale and alpha is the element
		/// alpha.
		/// </summary>
		public void DrawStringSmall(string s, Vector2 pos, float scale, StringOffset so, Color c1) {
			c1.a = alpha;
			switch(so) {
			case StringOffset.CENTER:
				game.DrawStringAlignCenter(s, pos, SMALL_STRING * scale, c1);
				break;
			case StringOffset.RIGHT:
				game.DrawStringAlignRight(s, pos, SMALL_STRING * scale, c1);
				break;
			case StringOffset.LEFT:
				game.DrawStringAlignLeft(s, pos, SMALL_STRING * scale, c1);
				break;
			}
		}
		/// <summary>
		/// The alpha is used exactly as given, so callers multiply in the element alpha themselves,
		/// as the tutorial does with anim_state3 * alpha.
		/// </summary>
		public void DrawStringSmallAlpha(string s, Vector2 pos, float scale, StringOffset so, Color c1, float text_alpha) {
			c1.a = text_alpha;
			switch(so) {
			case StringOffset.CENTER:
				game.DrawStringAlignCenter(s, pos, SMALL_STRING * scale, c1);
				break;
			case StringOffset.RIGHT:
				game.DrawStringAlignRight(s, pos, SMALL_STRING * scale, c1);
				break;
			case StringOffset.LEFT:
				game.DrawStringAlignLeft(s, pos, SMALL_STRING * scale, c1);
				break;
			}
		}
		/// <summary>
		/// Like DrawStringLargeShadow, with a one-unit shadow offset at the small text size.
		/// </summary>
		public void DrawStringSmallShadow(string s, Vector2 pos, float scale, StringOffset so, Color c1, Color c2) {
			c1.a = alpha;
			c2.a = alpha;
			switch(so) {
			case StringOffset.CENTER:
				game.DrawStringAlignCenter(s, pos + Vector2.one, SMALL_STRING * scale, c2);
				game.DrawStringAlignCenter(s, pos, SMALL_STRING * scale, c1);
				break;
			case StringOffset.RIGHT:
				game.DrawStringAlignRight(s, pos + Vector2.one, SMALL_STRING * scale, c2);
				game.DrawStringAlignRight(s, pos, SMALL_STRING * scale, c1);
				break;
			case StringOffset.LEFT:
				game.DrawStringAlignLeft(s, pos + Vector2.one, SMALL_STRING * scale, c2);
				game.DrawStringAlignLeft(s, pos, SMALL_STRING * scale, c1);
				break;
			}
		}
	}
}
