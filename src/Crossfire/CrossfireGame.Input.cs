using UnityEngine;
using System.Collections;

namespace Crossfire
{
	public partial class CrossfireGame
	{
		/// <summary>
		/// Android's Configuration.NAVIGATIONHIDDEN_NO: the Xperia Play's gamepad is slid out.
		/// </summary>
		private const int NAVIGATIONHIDDEN_NO = 1;
		/// <summary>
		/// A gamepad's Start button: pauses and, in the pause menu, resumes (stick_pause).
		/// </summary>
		private const KeyCode GAMEPAD_START = KeyCode.JoystickButton10;

		/// <summary>
		/// The Xperia Play gamepad is slid out: menus are driven by keys and the mouse-tab points.
		/// </summary>
		public bool PSPhoneSlided
		{
			get { return psPhoneSlided; }
			set { psPhoneSlided = value; }
		}

		/// <summary>
		/// Runs first in the constructor: the touch and control state and the button arrays, which
		/// nothing else allocates.
		/// </summary>
		public void InitInput()
		{
			touch.Initialize();
			control_options.Initialize();
			button_last_state = new bool[6];
			buttons = new Rect[6];
			buttons_center = new Vector2[6];
			buttons_active = new int[(int)ButtonList.NUM_BUTTONS];
			tracer_pos = new Vector2[NUM_TRACERS];
			tracer_fade = new float[NUM_TRACERS];
			tracer_rot = new float[NUM_TRACERS];
			tracer_color = new Color[NUM_TRACERS];

			// On-screen buttons are hit within VBUTTON_NORMAL of their centre (drawn at
			// VBUTTON_DRAW of it) and sit VBUTTON_OFFSET from their neighbours.
			VBUTTON_SIZE_X = VBUTTON_SIZE_Y = VBUTTON_NORMAL;
			VBUTTON_OFFSET = VBUTTON_NORMAL * 4f;
			VOFFSET_SIDE = VOFFSET_BOTTOM = VBUTTON_OFFSET;
			VOFFSET_DIAGONAL = VBUTTON_OFFSET * 0.7071f;

			// Default bindings: Z X C or J K L on the keyboard, the left, right and middle mouse
			// buttons, and the first of the gamepad layouts.
			input_kb_fire = KeyCode.Z;
			input_kb_fire_alt = KeyCode.J;
			input_kb_super = KeyCode.X;
			input_kb_super_alt = KeyCode.K;
			input_kb_warp = KeyCode.C;
			input_kb_warp_alt = KeyCode.L;
			input_mouse_fire = 0;
			input_mouse_super = 1;
			input_mouse_warp = 2;
			MAX_KEYBOARD_CONTROLS = 1;
			MAX_MOUSE_CONTROLS = 1;
			MAX_GAMEPAD_CONTROLS = 5;
			keyboard_control_type = mouse_control_type = gamepad_control_type = 0;
			SetGamepadControls(gamepad_control_type);
		}

		/// <summary>
		/// Reads this frame's touches, mouse, keys and tilt into touch, buttons_active, the stick
		/// flags and mouse_position. Called every frame before the state switch.
		/// </summary>
		public void UpdateTouch()
		{
			screen_size = new Vector2(Screen.width, Screen.height);
			touch.tilt_x = Input.acceleration.x;
			touch.tilt_y = Input.acceleration.y;
			touch.tilt_z = Input.acceleration.z;
			touch.tapped = touch.double_tap = touch.ended = false;
			touch.pos_prev = touch.pos;

			// The first finger leads; every finger down presses the buttons under it. Unity moves
			// the mouse with the first finger, so the mouse counts only when no finger is down.
			bool[] pressed = new bool[buttons.Length + 1];
			int fingers = 0;
			bool down = false;
			Vector2 pos = touch.pos;
			for (int i = 0; i < Input.touchCount; i++)
			{
				Touch t = Input.GetTouch(i);
				if (i == 0)
					pos = t.position;
				if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled)
					continue;
				if (i == 0)
					down = true;
				else
					touch.pos_two = t.position;
				fingers++;
				PressButtons(ScreenToMenu(t.position), pressed);
			}
			if (Input.touchCount == 0 && Input.GetMouseButton(0))
			{
				pos = Input.mousePosition;
				down = true;
				fingers = 1;
				PressButtons(ScreenToMenu(pos), pressed);
			}
			touch.two_touches = fingers > 1;
			touch.frames2 = touch.two_touches ? touch.frames2 + 1 : 0;

			if (down)
			{
				if (!touch.active)
				{
					touch.active = true;
					touch.pos_start = touch.pos_prev = pos;
					touch.time_start = Time.realtimeSinceStartup;
					touch.frames = 0;
				}
				touch.frames++;
				touch.pos = pos;
				// Past SWIPE_DIST a touch is a swipe along the axis it went further on, until lifted.
				Vector2 d = pos - touch.pos_start;
				if (!touch.swipe_horiz && !touch.swipe_vert && d.sqrMagnitude > SWIPE_DIST * SWIPE_DIST)
				{
					touch.swipe_horiz = Mathf.Abs(d.x) >= Mathf.Abs(d.y);
					touch.swipe_vert = !touch.swipe_horiz;
				}
			}
			else if (touch.active)
			{
				touch.active = false;
				touch.ended = true;
				touch.pos = pos;
				touch.time_end = Time.realtimeSinceStartup;
				bool swiped = touch.swipe_horiz || touch.swipe_vert;
				touch.swipe_horiz = touch.swipe_vert = false;
				// Lifted near where it landed and soon, not swiped (chapter select moves pos_start
				// along a swipe): a tap. A tap soon after and near the last one is also a double
				// tap, and the one after that starts a new pair.
				if (!swiped && (pos - touch.pos_start).sqrMagnitude <= TAP_MAX_DIST_SQ && touch.time_end - touch.time_start <= TAP_MAX_TIME)
				{
					touch.tapped = true;
					touch.double_tap = touch.time_start - touch.time_prev_end <= TAP_MAX_TIME &&
						(pos - touch.pos_prev_end).sqrMagnitude <= DOUBLE_TAP_MAX_DIST_SQ;
					touch.time_prev_end = touch.double_tap ? float.NegativeInfinity : touch.time_end;
					touch.pos_prev_end = pos;
				}
			}
			// The pointer the menus hover with follows a finger or button that is down, and the tap
			// on the frame it lifts; then it points at nothing.
			mouse_position = (down || touch.ended) ? ScreenToMenu(pos) : Vector2.one * -1000f;

			// The doubled layouts' second warp and super act as the first.
			pressed[(int)ButtonList.WARP] |= double_button_warp && pressed[(int)ButtonList.WARP_DOUBLE];
			pressed[(int)ButtonList.SUPER] |= double_button_super && pressed[(int)ButtonList.SUPER_DOUBLE];
			for (int i = 0; i < buttons_active.Length; i++)
				buttons_active[i] = pressed[i] ? buttons_active[i] + 1 : 0;
			pause_active = pressed[buttons.Length] ? pause_active + 1 : 0;

			// Keys and gamepad: the arrows or stick move, the bindings fire super and warp (the
			// mouse's instead of the gamepad's in mouse mode), Start pauses.
			stick_left = GetLeft();
			stick_right = GetRight();
			stick_super = (IKeyboardSuperFire() || (mouse_controls ? IMouseSuperFire() : IGamepadSuperFire())) ? stick_super + 1 : 0;
			stick_warp = (IKeyboardWarpDown() || (mouse_controls ? IMouseWarpDown() : IGamepadWarpDown())) ? 1 : 0;
			stick_pause = Input.GetKey(GAMEPAD_START) ? stick_pause + 1 : 0;
		}

		/// <summary>
		/// A screen point (pixels, origin bottom left) in the 1280 x 720 space that the menus and
		/// the overlay use (origin top left): the height spans 720 and the centres meet.
		/// </summary>
		public Vector2 ScreenToMenu(Vector2 p)
		{
			float scale = SCREEN_CENTER.y * 2f / Screen.height;
			return new Vector2(SCREEN_CENTER.x + (p.x - Screen.width * 0.5f) * scale, (Screen.height - p.y) * scale);
		}

		private void PressButtons(Vector2 p, bool[] pressed)
		{
			for (int i = 0; i < buttons.Length; i++)
				pressed[i] |= buttons[i].Contains(p);
			pressed[buttons.Length] |= pause_button.Contains(p);
		}

		/// <summary>
		/// Lays out buttons and buttons_center for control_options.button_type, in the overlay's
		/// space: 0 and 1 left and right (the d-pad, or the slider's ends in touch movement), 2 warp,
		/// 3 super, 4 and 5 the second warp and super of the doubled layouts. In the names S is super
		/// alone (warp is a touch), WS warp and super, SD and WSD doubled on both sides; L and R the
		/// side; CORNER the bottom corner, SIDE above it, BOTTOM in from it, DIAGONAL up and in.
		/// </summary>
		public void SetButtons()
		{
			Vector2 corner = new Vector2(OVERLAY_LEFT, OVERLAY_BOTTOM - VBUTTON_BORDER);
			Vector2 side = corner - Vector2.up * VOFFSET_SIDE;
			Vector2 bottom = corner + Vector2.right * VOFFSET_BOTTOM;
			Vector2 diagonal = corner + new Vector2(VOFFSET_DIAGONAL, -VOFFSET_DIAGONAL);
			Vector2 middle = new Vector2(SCREEN_CENTER.x, corner.y);
			// A layout without a warp button keeps it off the screen.
			Vector2 super = corner, warp = Vector2.one * -1000f;
			bool super_right = false, warp_right = false, super_double = false, warp_double = false;
			switch (control_options.button_type)
			{
				case ButtonLayoutType.S_L_BOTTOM: super = bottom; break;
				case ButtonLayoutType.S_L_SIDE: super = side; break;
				case ButtonLayoutType.S_L_CORNER: break;
				case ButtonLayoutType.S_R_BOTTOM: super = bottom; super_right = true; break;
				case ButtonLayoutType.S_R_SIDE: super = side; super_right = true; break;
				case ButtonLayoutType.S_R_CORNER: super_right = true; break;
				case ButtonLayoutType.S_MIDDLE: super = middle; break;
				case ButtonLayoutType.SD_BOTTOM: super = bottom; super_double = true; break;
				case ButtonLayoutType.SD_SIDE: super = side; super_double = true; break;
				case ButtonLayoutType.SD_CORNER: super_double = true; break;
				case ButtonLayoutType.WS_L_BOTTOM: warp = bottom; break;
				case ButtonLayoutType.WS_L_SIDE: warp = side; break;
				case ButtonLayoutType.WS_L_DIAGONAL: warp = diagonal; break;
				case ButtonLayoutType.WS_R_BOTTOM: warp = bottom; super_right = warp_right = true; break;
				case ButtonLayoutType.WS_R_SIDE: warp = side; super_right = warp_right = true; break;
				case ButtonLayoutType.WS_R_DIAGONAL: warp = diagonal; super_right = warp_right = true; break;
				case ButtonLayoutType.WS_CORNERS: warp = corner; super_right = true; break;
				case ButtonLayoutType.WS_CORNERS_SWAP: warp = corner; warp_right = true; break;
				case ButtonLayoutType.WSD_NORMAL: super = side; warp = bottom; super_double = warp_double = true; break;
				case ButtonLayoutType.WSD_NORMAL_SWAP: super = bottom; warp = side; super_double = warp_double = true; break;
				case ButtonLayoutType.WSD_BOTTOM_MIDDLE: super = middle; warp = bottom; warp_double = true; break;
				case ButtonLayoutType.WSD_CORNER_BOTTOM: warp = bottom; super_double = warp_double = true; break;
				case ButtonLayoutType.WSD_CORNER_SIDES: warp = side; super_double = warp_double = true; break;
				// SPECIAL: the super button rides above the slider (UpdateDynamicSlider).
				case ButtonLayoutType.SPECIAL: break;
			}
			buttons_center[(int)ButtonList.SUPER] = Mirror(super, super_right);
			buttons_center[(int)ButtonList.SUPER_DOUBLE] = Mirror(super, !super_right);
			buttons_center[(int)ButtonList.WARP] = Mirror(warp, warp_right);
			buttons_center[(int)ButtonList.WARP_DOUBLE] = Mirror(warp, !warp_right);
			double_button_super = super_double;
			double_button_warp = warp_double;

			// The d-pad: split over both corners when dynamic, else its two buttons VDPAD_OFFSET
			// apart in the corner of its side.
			bool dpad_right = control_options.alignment == (int)AlignmentTypes.RIGHT;
			bool dynamic = control_options.alignment == (int)AlignmentTypes.DYNAMIC;
			buttons_center[(int)ButtonList.LEFT] = dynamic ? corner : Mirror(corner + Vector2.right * (dpad_right ? VDPAD_OFFSET : 0f), dpad_right);
			buttons_center[(int)ButtonList.RIGHT] = Mirror(corner + Vector2.right * (dynamic || dpad_right ? 0f : VDPAD_OFFSET), dynamic || dpad_right);
			for (int i = 0; i < buttons.Length; i++)
				buttons[i] = (i < 2) ? RectButtonVirtual(buttons_center[i], VDPAD_SIZE_X, VDPAD_SIZE_Y) : RectButtonVirtual(buttons_center[i], VBUTTON_SIZE_X, VBUTTON_SIZE_Y);

			pause_center = new Vector2(OVERLAY_RIGHT - VBUTTON_PAUSE, OVERLAY_TOP + VBUTTON_PAUSE);
			pause_button = RectButtonVirtual(pause_center, VBUTTON_BORDER, VBUTTON_BORDER);

			if (touch_movement)
				UpdateDynamicSlider();
		}

		/// <summary>
		/// A spot on the left side, or its mirror image on the right.
		/// </summary>
		private Vector2 Mirror(Vector2 spot, bool right)
		{
			return right ? new Vector2(OVERLAY_LEFT + OVERLAY_RIGHT - spot.x, spot.y) : spot;
		}

		/// <summary>
		/// A rectangle centred on center with half-size sx by sy, like the RectButton helpers.
		/// </summary>
		public Rect RectButtonVirtual(Vector2 center, float sx, float sy)
		{
			return new Rect(center.x - sx, center.y - sy, sx * 2, sy * 2);
		}

		/// <summary>
		/// Coroutine that keeps PSPhoneSlided in step with the device configuration. It changes the
		/// flag only when the slider moves, so the menu's B and V keys hold until then.
		/// </summary>
		public IEnumerator CheckForPhoneSlidedStatus()
		{
			int last = -1;
			while (true)
			{
				int hidden = currentConfig.Get<int>("navigationHidden");
				if (hidden != last)
				{
					last = hidden;
					PSPhoneSlided = hidden == NAVIGATIONHIDDEN_NO;
				}
				yield return new WaitForSeconds(0.5f);
			}
		}

		/// <summary>
		/// Links currentConfig to the Android activity's configuration.
		/// </summary>
		public static void InitAndroidConfigLink()
		{
			using (AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				AndroidJavaObject activity = player.GetStatic<AndroidJavaObject>("currentActivity");
				currentConfig = activity.Call<AndroidJavaObject>("getResources").Call<AndroidJavaObject>("getConfiguration");
			}
		}
	}
}
