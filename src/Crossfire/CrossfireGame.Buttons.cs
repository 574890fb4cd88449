using System;
using UnityEngine;


namespace Crossfire
{
    public partial class CrossfireGame
    {

        /// <summary>
        /// Nothing in this file reads these modes; the values count up from INIT at 0 to
        /// PERMANENT_BOOST at 8.
        /// </summary>
        public enum IAP_MODE
        {
            INIT,
            RECOVERY,
            STORE_OPEN,
            BUY,
            UPGRADE,
            MUSIC_PLAYER,
            CHAPTER,
            TEMP_BOOST,
            PERMANENT_BOOST,
        };

        /// <summary>
        /// These entries index buttons_active. NUM_BUTTONS comes after the six real buttons, so its
        /// value is 6 and it can serve as the element count.
        /// </summary>
        public enum ButtonList
        {
            LEFT,
            RIGHT,
            WARP,
            SUPER,
            WARP_DOUBLE,
            SUPER_DOUBLE,
            NUM_BUTTONS
        };

        public delegate void ActionDir(MouseTabControlPoint a, MouseTabControlPoint b);

        //Control Options
        public struct ControlStruct
        {
            public MoveInputType move_type;
            public int alignment;
            public int sensitivity;
            public bool warp_touch;
            public int button_layout;
            public int dpad_width;
            public ButtonLayoutType button_type;

            /// <summary>
            /// These are the defaults for a fresh control setup: touch movement, sensitivity and
            /// dpad width of 1, warp by touch on, and the S_R_BOTTOM button layout.
            /// </summary>
            public void Initialize()
            {
                move_type = MoveInputType.TOUCH;
                alignment = 0;
                sensitivity = 1;
                dpad_width = 1;
                warp_touch = true;
                button_layout = 0;
                button_type = ButtonLayoutType.S_R_BOTTOM;
            }
        };

        // all TouchStruct Vector2 positions are in screen coordinates
        //  0,0 is bottom left, Screen.width,Screen.height is top right
        // Which is fun because GUI coordinate is the exact opposite, and mouse handling in the Unity
        // UI is full of flipping these around.
        public struct TouchStruct
        {
            public Vector2 pos;
            public Vector2 pos_start;
            public Vector2 pos_prev;
            public Vector2 pos_prev_end;
            public Vector2 pos_two;
            public int frames;
            public int frames2;
            public float time_start;
            public float time_end;
            public float time_prev_end;
            public float tilt_x;
            public float tilt_y;
            public float tilt_z;
            public bool active;
            public bool swipe_horiz;
            public bool swipe_vert;
            public bool two_touches;
            public bool ended;
            public bool tapped;
            public bool double_tap;

            /// <summary>
            /// Clears every position, counter, timestamp, tilt value and gesture flag back to zero
            /// or false, so no gesture from earlier input carries over.
            /// </summary>
            public void Initialize()
            {
                pos = Vector2.zero;
                pos_start = Vector2.zero;
                pos_prev = Vector2.zero;
                pos_prev_end = Vector2.zero;
                pos_two = Vector2.zero;
                frames = 0;
                frames2 = 0;
                time_start = 0.0f;
                time_end = 0.0f;
                time_prev_end = 0.0f;
                tilt_x = 0.0f;
                tilt_y = 0.0f;
                tilt_z = 0.0f;
                active = false;
                swipe_horiz = false;
                swipe_vert = false;
                two_touches = false;
                ended = false;
                tapped = false;
                double_tap = false;
            }
        };

        public struct AtlasCoord
        {
            public int left;
            public int top;
            public int width;
            public int height;
        };

        //Get the gamepad controls
        public void SetGamepadControls(int type)
        {
            // Each preset from 0 to 4 assigns the fire, super and warp bindings together. Any
            // other value leaves all six bindings as they were. KeyCode.None in an alt slot means
            // there is no second binding.
            switch (type)
            {
                case 0:
                    input_gp_fire = KeyCode.JoystickButton0;
                    input_gp_fire_alt = KeyCode.None;
                    input_gp_super = KeyCode.JoystickButton2;
                    input_gp_super_alt = KeyCode.JoystickButton1;
                    input_gp_warp = KeyCode.JoystickButton4;
                    input_gp_warp_alt = KeyCode.JoystickButton5;
                    break;
                case 1:
                    input_gp_fire = KeyCode.JoystickButton0;
                    input_gp_fire_alt = KeyCode.None;
                    input_gp_super = KeyCode.JoystickButton5;
                    input_gp_super_alt = KeyCode.JoystickButton2;
                    input_gp_warp = KeyCode.JoystickButton4;
                    input_gp_warp_alt = KeyCode.JoystickButton3;
                    break;
                case 2:
                    input_gp_fire = KeyCode.JoystickButton0;
                    input_gp_fire_alt = KeyCode.None;
                    input_gp_super = KeyCode.JoystickButton4;
                    input_gp_super_alt = KeyCode.JoystickButton2;
                    input_gp_warp = KeyCode.JoystickButton5;
                    input_gp_warp_alt = KeyCode.JoystickButton3;
                    break;
                case 3:
                    input_gp_fire = KeyCode.JoystickButton4;
                    input_gp_fire_alt = KeyCode.None;
                    input_gp_super = KeyCode.JoystickButton5;
                    input_gp_super_alt = KeyCode.None;
                    input_gp_warp = KeyCode.JoystickButton0;
                    input_gp_warp_alt = KeyCode.JoystickButton2;
                    break;
                case 4:
                    input_gp_fire = KeyCode.JoystickButton5;
                    input_gp_fire_alt = KeyCode.None;
                    input_gp_super = KeyCode.JoystickButton4;
                    input_gp_super_alt = KeyCode.None;
                    input_gp_warp = KeyCode.JoystickButton0;
                    input_gp_warp_alt = KeyCode.JoystickButton2;
                    break;
            }
        }

        //Get name of input button, or if none return "--"
        public string JoystickButtonName(KeyCode k)
        {
            // KeyCode.None shows as "--" so an empty binding slot has a visible label.
            if (k == KeyCode.None)
            {
                return "--";
            }
            // The enum value is shifted down by 330 before it is printed. For example, a key whose
            // integer value is 335 prints as "BUTTON 5".
            return "BUTTON " + ((int)k - 330);
        }

        //Generic fire button
        public Boolean PressingFire()
        {
            return true;
        }

        //Generic fire
        public Boolean PressedFire()
        {
            // In mouse mode the keyboard stays live next to the mouse button, and otherwise it
            // stays live next to the gamepad. Only the press frame counts, because the Down
            // variants are used.
            if (mouse_controls)
            {
                if (IMouseFireDown() || IKeyboardFireDown())
                    return true;
            }
            else
            {
                if (IGamepadFireDown() || IKeyboardFireDown())
                    return true;
            }
            return false;
        }

        public Boolean Touching()
        {
            // Also true for the frame in which the touch ended, so a release still counts as
            // touching for that frame.
            if (touch.active || touch.ended)
                return true;
            return false;
        }

        public Boolean PressedEnter()
        {
            // Index 5 of button_last_state holds the enter state from the last UpdateButtons call.
            // Enter therefore fires only on the first frame it is held, while taps fire without
            // that check.
            if (touch.tapped || touch.double_tap || (GetEnter() && !button_last_state[5]))
            {
                // When confirmation came from a key or the gamepad and not from a tap,
                // mouse_position is reset to the zero vector.
                if (!touch.tapped && !touch.double_tap)
                    mouse_position = new Vector2();
                return true;
            }
            return false;
        }

        public bool GetEnter()
        {
            if (Input.GetKey(KeyCode.JoystickButton0) || Input.GetKey(KeyCode.Space) ||
                Input.GetKey(KeyCode.Return))
                return true;
            return false;
        }

        public float PressingDirection()
        {
            float value;
            // With touch movement on, this always returns 0.
            if (!touch_movement)
            {
                if (tilt_movement)
                {
                    // Tilt is flipped in every orientation except LandscapeLeft. A tilt_y of 0.3
                    // gives 0.3 in LandscapeLeft and -0.3 otherwise.
                    if (Screen.orientation == ScreenOrientation.LandscapeLeft)
                        value = touch.tilt_y;
                    else
                        value = -touch.tilt_y;
                    return value;
                }
                else
                {
                    // Each on-screen button wins only when held alone. With both LEFT and RIGHT
                    // held, neither check passes and the stick flags decide, or the result is 0.
                    if (buttons_active[(int)ButtonList.LEFT] > 0 && buttons_active[(int)ButtonList.RIGHT] == 0)
                        return -1.0f;
                    if (buttons_active[(int)ButtonList.RIGHT] > 0 && buttons_active[(int)ButtonList.LEFT] == 0)
                        return 1.0f;
                    if (stick_left)
                        return -1.0f;
                    if (stick_right)
                        return 1.0f;
                }
            }
            return 0.0f;
        }

        public Boolean PressingLeft()
        {
            if (!touch_movement)
            {
                if (buttons_active[(int)ButtonList.LEFT] > 0)
                    return true;
            }
            return false;
        }

        public Boolean PressingRight()
        {
            if (!touch_movement)
            {
                if (buttons_active[(int)ButtonList.RIGHT] > 0)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// This records this frame's up, down, left, right, back and enter states at indices 0 to
        /// 5. Every Pressed* check compares against these values, so it must run after those checks
        /// in a frame. Running it earlier would make the edge tests always fail.
        /// </summary>
        public void UpdateButtons()
        {
            button_last_state[0] = GetUp();
            button_last_state[1] = GetDown();
            button_last_state[2] = GetLeft();
            button_last_state[3] = GetRight();
            button_last_state[4] = GetBack();
            button_last_state[5] = GetEnter();
        }


        //Generic superfire
        public Boolean PressedSuperFire()
        {
            // The check is for exactly 1, not above 0 as in PressingLeft, so holding the button
            // past that value does not fire again. This branch also adds one to warp_count.
            if (buttons_active[(int)ButtonList.SUPER] == 1)
            {
                warp_count++;
                return true;
            }
            if (stick_super == 1)
                return true;

            return false;
        }

        //Generic warp
        public Boolean PressedWarp()
        {
            // In this mode warp_count counts the frames in a row that the warp input has been
            // held. Warp fires only when the count reaches 1, and any frame without the input
            // resets it to 0. Holding for three frames gives counts 1, 2 and 3, so it fires on the
            // first frame only.
            if (touch_button)
            {
                // With tilt movement on, any active touch counts as warp. Space and a second
                // finger count in every mode.
                if ((tilt_movement && touch.active) || (Input.GetKey(KeyCode.Space) || touch.two_touches))
                {
                    warp_count++;
                    if (warp_count == 1)
                        return true;
                }
                else
                    warp_count = 0;
            }
            else
            {
                if (buttons_active[(int)ButtonList.WARP] == 1)
                    return true;
            }

            // The stick warp is checked last, so it can fire even when the touch branch above did
            // not.
            if (stick_warp == 1)
                return true;
            return false;
        }

        //Generic pause
        public Boolean PressedPause()
        {
            // GetKeyDown reports only the frame a key goes down. Joystick button 11 counts only
            // when mouse controls are off.
            if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Pause) ||
                Input.GetKeyDown(KeyCode.P) || (!mouse_controls && Input.GetKeyDown(KeyCode.JoystickButton11)))
                return true;

            // This also responds to an on-screen pause flag and a stick pause flag, each equal to
            // exactly 1.
            if (pause_active == 1)
                return true;

            if (stick_pause == 1)
                return true;

            return false;
        }

        public void ResetInput()
        {
            up_frames = 1;
            down_frames = 1;
            left_frames = 1;
            right_frames = 1;
        }

        public bool PressedDown()
        {
            // This is a rising-edge test against index 1 of the last UpdateButtons snapshot.
            if (GetDown() && !button_last_state[1])
                return true;
            return false;
        }

        public bool GetDown()
        {
            // Down is read as a Vertical axis above 0.5, the mirror of GetUp. GetAxis is the
            // smoothed axis, so held keyboard input takes a few frames to pass the threshold.
            // GetLeft and GetRight use GetAxisRaw instead.
            if (Input.GetKey(KeyCode.DownArrow) || Input.GetAxis("Vertical") > 0.5f)
                return true;
            return false;
        }

        public bool PressedUp()
        {
            // This is a rising-edge test against index 0 of the snapshot.
            if (GetUp() && !button_last_state[0])
                return true;
            return false;
        }

        public bool GetUp()
        {
            if (Input.GetKey(KeyCode.UpArrow) || Input.GetAxis("Vertical") < -0.5f)
                return true;
            return false;
        }

        public bool PressedLeft()
        {
            // This is a rising-edge test against index 2 of the snapshot.
            if (GetLeft() && !button_last_state[2])
                return true;
            return false;
        }

        public bool GetLeft()
        {
            // The raw axis is used, so there is no smoothing and the 0.5 threshold is crossed at
            // once.
            if (Input.GetKey(KeyCode.LeftArrow) || Input.GetAxisRaw("Horizontal") < -0.5f)
                return true;
            return false;
        }

        public bool PressedRight()
        {
            // This is a rising-edge test against index 3 of the snapshot.
            if (GetRight() && !button_last_state[3])
                return true;
            return false;
        }

        public bool GetRight()
        {
            if (Input.GetKey(KeyCode.RightArrow) || Input.GetAxisRaw("Horizontal") > 0.5f)
                return true;
            return false;
        }

        public bool IKeyboardSuperFire()
        {
            // Either the primary or the alternate binding counts. These level checks stay true for
            // as long as the input is held.
            if (Input.GetKey(input_kb_super) || Input.GetKey(input_kb_super_alt))
                return true;
            return false;
        }

        public bool IGamepadSuperFire()
        {
            if (Input.GetKey(input_gp_super) || Input.GetKey(input_gp_super_alt))
                return true;
            return false;
        }

        public bool IMouseSuperFire()
        {
            if (Input.GetMouseButton(input_mouse_super))
                return true;
            return false;
        }

        public bool IKeyboardFire()
        {
            if (Input.GetKey(input_kb_fire) || Input.GetKey(input_kb_fire_alt))
                return true;
            return false;
        }

        public bool IGamepadFire()
        {
            if (Input.GetKey(input_gp_fire) || Input.GetKey(input_gp_fire_alt))
                return true;
            return false;
        }

        public bool IMouseFire()
        {
            // When mouse_auto_fire is on, this is true no matter what the mouse button state is.
            if (mouse_auto_fire || Input.GetMouseButton(input_mouse_fire))
                return true;
            return false;
        }

        public bool IKeyboardFireDown()
        {
            // Unlike IKeyboardFire, this is true only on the frame the key goes down.
            if (Input.GetKeyDown(input_kb_fire) || Input.GetKeyDown(input_kb_fire_alt))
                return true;
            return false;
        }

        public bool IGamepadFireDown()
        {
            if (Input.GetKeyDown(input_gp_fire) || Input.GetKeyDown(input_gp_fire_alt))
                return true;
            return false;
        }

        public bool IMouseFireDown()
        {
            if (Input.GetMouseButtonDown(input_mouse_fire))
                return true;
            return false;
        }

        public bool IKeyboardWarpDown()
        {
            // The warp Down checks are level-free in the same way: one frame per press, from
            // either binding.
            if (Input.GetKeyDown(input_kb_warp) || Input.GetKeyDown(input_kb_warp_alt))
                return true;
            return false;
        }

        public bool IGamepadWarpDown()
        {
            if (Input.GetKeyDown(input_gp_warp) || Input.GetKeyDown(input_gp_warp_alt))
                return true;
            return false;
        }

        public bool IMouseWarpDown()
        {
            if (Input.GetMouseButtonDown(input_mouse_warp))
                return true;
            return false;
        }

        public bool PressedBack()
        {
            // This is a rising-edge test against index 4, so holding Escape or joystick button 3
            // backs out only once.
            if (GetBack() && !button_last_state[4])
                return true;
            return false;
        }

        public bool GetBack()
        {
            // Escape also triggers PressedPause, so one Escape press can satisfy both checks in
            // the same frame.
            if (Input.GetKey(KeyCode.Escape) || Input.GetKey(KeyCode.JoystickButton3))
                return true;
            return false;
        }

        public bool PressedMenu()
        {
            // Only the press frame of the Menu key counts. No snapshot is needed because
            // GetKeyDown already tracks the edge.
            return Input.GetKeyDown(KeyCode.Menu);
        }

    };
}
