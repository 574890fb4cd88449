/*
 * Runs the options menu and its clear-data confirmation, the graphics settings screen, the ending
 * sequence and the story screen shown before a chapter. Each is a per-frame update that steps
 * through sub_state. Case 0 builds the screen's UI elements on a ui_manager layer and stores their
 * indices in menu_ui and their hit rectangles in menu_rect. Later cases read input and either
 * change settings or set next_game_state and reset sub_state to 0 so the next screen builds
 * itself. All of them share state_timer, which each update advances by FRAMETIME_ACTUAL, and every
 * update calls MenuUpdate after its switch. The options screens also use time, an absolute
 * realtimeSinceStartup deadline that holds off input for 0.4 seconds after an action.
 */
using UnityEngine;

namespace Crossfire
{
	public partial class CrossfireGame
	{
		/// <summary>
		/// Per-frame update of the options screen: sub_state 0 builds it, 1 handles selection, 2
		/// builds the clear-data confirmation and 3 handles it. The value labels of the first five
		/// rows are refreshed after the switch on every frame, so they follow the live settings
		/// whatever changed them.
		/// </summary>
		public void OptionsUpdate()
		{
			Vector2 pos = SCREEN_CENTER;
			state_timer += FRAMETIME_ACTUAL;
			switch (sub_state)
			{
			case 0:
                options_changed = false;
                // Rewires gamepad navigation. In game there is no CLEAR DATA button, so left/right
                // from each option row jump to GRAPHICS, and GRAPHICS' up/down loop through
                // CUSTOMIZE and CAMERA TILT. From the main menu every such move leads to CLEAR
                // DATA instead.
                if (ingame_options)
                {
                    mousePoints["OPTIONS_TILT_MP"].leftAction.target = mousePoints["OPTIONS_TILT_MP"].rightAction.target = mousePoints["OPTIONS_GRAPHICS_MP"];
                    mousePoints["OPTIONS_AUTO_MP"].leftAction.target = mousePoints["OPTIONS_AUTO_MP"].rightAction.target = mousePoints["OPTIONS_GRAPHICS_MP"];
                    mousePoints["OPTIONS_SOUND_MP"].leftAction.target = mousePoints["OPTIONS_SOUND_MP"].rightAction.target = mousePoints["OPTIONS_GRAPHICS_MP"];
                    mousePoints["OPTIONS_MUSIC_MP"].leftAction.target = mousePoints["OPTIONS_MUSIC_MP"].rightAction.target = mousePoints["OPTIONS_GRAPHICS_MP"];
                    mousePoints["OPTIONS_CONTROLS_MP"].leftAction.target = mousePoints["OPTIONS_CONTROLS_MP"].rightAction.target = mousePoints["OPTIONS_GRAPHICS_MP"];
                    mousePoints["OPTIONS_CUSTOMIZE_MP"].leftAction.target = mousePoints["OPTIONS_CUSTOMIZE_MP"].rightAction.target = mousePoints["OPTIONS_GRAPHICS_MP"];

                    mousePoints["OPTIONS_GRAPHICS_MP"].upAction.target = mousePoints["OPTIONS_CUSTOMIZE_MP"];
                    mousePoints["OPTIONS_GRAPHICS_MP"].downAction.target = mousePoints["OPTIONS_TILT_MP"];
                }
                else
                {
                    mousePoints["OPTIONS_TILT_MP"].leftAction.target = mousePoints["OPTIONS_TILT_MP"].rightAction.target = mousePoints["OPTIONS_CLEAR_MP"];
                    mousePoints["OPTIONS_AUTO_MP"].leftAction.target = mousePoints["OPTIONS_AUTO_MP"].rightAction.target = mousePoints["OPTIONS_CLEAR_MP"];
                    mousePoints["OPTIONS_SOUND_MP"].leftAction.target = mousePoints["OPTIONS_SOUND_MP"].rightAction.target = mousePoints["OPTIONS_CLEAR_MP"];
                    mousePoints["OPTIONS_MUSIC_MP"].leftAction.target = mousePoints["OPTIONS_MUSIC_MP"].rightAction.target = mousePoints["OPTIONS_CLEAR_MP"];
                    mousePoints["OPTIONS_CONTROLS_MP"].leftAction.target = mousePoints["OPTIONS_CONTROLS_MP"].rightAction.target = mousePoints["OPTIONS_CLEAR_MP"];
                    mousePoints["OPTIONS_CUSTOMIZE_MP"].leftAction.target = mousePoints["OPTIONS_CUSTOMIZE_MP"].rightAction.target = mousePoints["OPTIONS_CLEAR_MP"];

                    mousePoints["OPTIONS_GRAPHICS_MP"].upAction.target = mousePoints["OPTIONS_CLEAR_MP"];
                    mousePoints["OPTIONS_GRAPHICS_MP"].downAction.target = mousePoints["OPTIONS_CLEAR_MP"];
                }

                int item = 0;
				pos = SCREEN_CENTER;
				// Rows start 220 units above centre and step 80, so the five option rows and
				// CUSTOMIZE sit at -220, -140, -60, 20, 100 and 180. DONE and GRAPHICS share the
				// row at 300, 250 units right and left of centre.
				ui_manager[2].CreateUIElement(pos - Vector2.up * 300f, 7500, UIElementType.SCREEN_TITLE, "OPTIONS");
				pos = SCREEN_CENTER - Vector2.up * 220f;
				// The second string is replaced each frame by the refresh after the switch, so the
				// value given here only lasts until that runs. The hit rectangle is offset by
				// OO_RIGHT from the row position.
				menu_ui[item] = ui_manager[2].CreateUIElement(pos, 7500, UIElementType.MENU_OPTION, "CAMERA TILT", "HIGH");
				menu_rect[item] = RectButtonSmall(pos + Vector2.right * OO_RIGHT);
				item++;
				pos.y += 80f;
				menu_ui[item] = ui_manager[2].CreateUIElement(pos, 7500, UIElementType.MENU_OPTION, "AUTO-BOOST", "OFF");
				menu_rect[item] = RectButtonSmall(pos + Vector2.right * OO_RIGHT);
				item++;
				pos.y += 80f;
				menu_ui[item] = ui_manager[2].CreateUIElement(pos, 7500, UIElementType.MENU_OPTION, "SOUND EFFECTS", "ON");
				menu_rect[item] = RectButtonSmall(pos + Vector2.right * OO_RIGHT);
				item++;
				pos.y += 80f;
				menu_ui[item] = ui_manager[2].CreateUIElement(pos, 7500, UIElementType.MENU_OPTION, "MUSIC", "ON");
				menu_rect[item] = RectButtonSmall(pos + Vector2.right * OO_RIGHT);
				item++;
				pos.y += 80f;
				// Uses index 4 directly rather than item; item is still 4 here, and slot 4 is what
				// the every-frame refresh reads for the control scheme name.
				menu_ui[4] = ui_manager[2].CreateUIElement(pos, 7500, UIElementType.MENU_OPTION, "CONTROLS", "TOUCH");
				menu_rect[4] = RectButtonSmall(pos + Vector2.right * OO_RIGHT);
				item++;
				pos.y += 80f;
				menu_ui[item] = ui_manager[2].CreateUIElement(pos + Vector2.right * OO_RIGHT, 7500, UIElementType.MENU_ITEM, "CUSTOMIZE");
				menu_rect[item] = RectButtonSmall(pos + Vector2.right * OO_RIGHT);
				item++;
				pos.y += 120f;
				pos.x += 250f;
				menu_ui[item] = ui_manager[2].CreateUIElement(pos, 7500, UIElementType.MENU_ITEM, "DONE");
				menu_rect[item] = RectButtonSmall(pos);
				item++;
				pos.x -= 500f;
				menu_ui[item] = ui_manager[2].CreateUIElement(pos, 7500, UIElementType.MENU_ITEM, "GRAPHICS");
				menu_rect[item] = RectButtonSmall(pos);
				item++;
                // Slot 8 exists only outside a game. CLEAR DATA is placed 110 above GRAPHICS (y
                // 190), and its navigation point is enabled or disabled to match, so the item
                // count used below (9 or 8) agrees with the buttons created.
                if (!ingame_options)
                {
                    if (!mousePoints["OPTIONS_CLEAR_MP"].isEnabled)
                    {
                        mousePoints["OPTIONS_CLEAR_MP"].isEnabled = true;
                    }
                    pos.y -= 110f;
                    menu_ui[8] = ui_manager[2].CreateUIElement(pos, 7500, UIElementType.MENU_ITEM, "CLEAR DATA");
                    menu_rect[8] = RectButtonSmall(pos);
                }
                else if (mousePoints["OPTIONS_CLEAR_MP"].isEnabled)
                {
                    mousePoints["OPTIONS_CLEAR_MP"].isEnabled = false;
                }
				// -1 means nothing is selected; Enter is ignored until a selection exists.
				menu_selection = -1;
				sub_state = 1;
				state_timer = 0f;
				break;
			case 1:
				// Input is ignored for the first half second after the screen is built.
				if (state_timer > 0.5f)
				{
                    if (ingame_options)
                    {
                        UpdateMenuSelection(8, 2);
                    }
                    else
                    {
                        UpdateMenuSelection(9, 2);
                    }

                    // The focused navigation point is matched to its menu index (TILT 0 through
                    // CLEAR 8) only on frames without a tap or double tap.
                    if (!touch.tapped && !touch.double_tap)
                    {
                        UpdatePauseSelect("OPTIONS_TILT_MP", 0);
                        UpdatePauseSelect("OPTIONS_AUTO_MP", 1);
                        UpdatePauseSelect("OPTIONS_SOUND_MP", 2);
                        UpdatePauseSelect("OPTIONS_MUSIC_MP", 3);
                        UpdatePauseSelect("OPTIONS_CONTROLS_MP", 4);
                        UpdatePauseSelect("OPTIONS_CUSTOMIZE_MP", 5);
                        UpdatePauseSelect("OPTIONS_DONE_MP", 6);
                        UpdatePauseSelect("OPTIONS_GRAPHICS_MP", 7);
                        UpdatePauseSelect("OPTIONS_CLEAR_MP", 8);
                    }
                    
                    if (PressedBack())
					{
						CloseOptions();
					}
					// Each toggle below sets time 0.4 seconds ahead, so repeated presses change a
					// setting at most once per 0.4 seconds.
					if (time < Time.realtimeSinceStartup && PressedEnter() && menu_selection > -1)
					{
						HighlightSelection(9, 2, menu_selection);
						switch (menu_selection)
						{
						case 0:
                            // Cycles 0, 1, 2, 0. Camera strength scales with the level: level 2
                            // passes 1.5 and 1.0, and level 0 passes zeros.
                            mouse_tilt = (mouse_tilt + 1) % 3;
                            game_manager.bloom.SetCameraCraziness((float)mouse_tilt * 0.75f, (float)mouse_tilt * 0.5f);
                            audio.PlayCueUI(31);
                            time = Time.realtimeSinceStartup + 0.4f;
                            options_changed = true;
                            break;
						case 1:
							auto_upgrade = !auto_upgrade;
                            audio.PlayCueUI(31);
                            time = Time.realtimeSinceStartup + 0.4f;
                            options_changed = true;
                            break;
						case 2:
							option_sfx = !option_sfx;

							// The sound toggle drives volume_fx to 0 or 1; the label refresh below
							// reads volume_fx, not option_sfx.
							game_manager.audio_layer_script.volume_fx = ((!option_sfx) ? 0f : 1f);
                            audio.PlayCueUI(31);
                            time = Time.realtimeSinceStartup + 0.4f;
                            options_changed = true;
                            break;
						case 3:
							option_music = !option_music;

							// The current track is played again after the flag changes, passing
							// hyper_mode.
							game_manager.audio_layer_script.music_enabled = option_music;
							game_manager.audio_layer_script.PlayCurrentTrack(hyper_mode);
							
                            audio.PlayCueUI(31);
                            time = Time.realtimeSinceStartup + 0.4f;
                            options_changed = true;
							break;
						case 4:
							    // Cycles TILT → TOUCH → BUTTONS → TILT. control_options_changed
							    // records this separately from options_changed.
							    switch (control_options.move_type)
							    {
							    case MoveInputType.TILT:
								    SetControlType(MoveInputType.TOUCH);
								    break;
							    case MoveInputType.BUTTONS:
								    SetControlType(MoveInputType.TILT);
								    break;
							    case MoveInputType.TOUCH:
								    SetControlType(MoveInputType.BUTTONS);
								    break;
							    }

							control_options_changed = true;
                            audio.PlayCueUI(31);
                            time = Time.realtimeSinceStartup + 0.4f;
                            options_changed = true;
                            break;
						case 5:
							// Leaves for the controls screen. Destroying this layer's elements and
							// resetting sub_state lets that screen build from scratch;
							// LogOptionsChange is called on the way out.
							next_game_state = GameState.GS_CONTROLS;
							sub_state = 0;
							state_timer = 0f;
							ui_manager[2].DestroyAll();
							audio.PlayCueUI(35);
							time = Time.realtimeSinceStartup + 0.4f;
							FlurryAndroid.logEvent("menu_controls_pressed");
							if (Debug.isDebugBuild)
							{
								Debug.Log("Flurry: menu_controls_pressed");
							}
							LogOptionsChange();
							break;
						case 6:
							CloseOptions();
							break;
						case 7:
							// Same exit pattern as CUSTOMIZE, but to the graphics screen;
							// CloseOptions2 later returns here with focus on GRAPHICS.
							next_game_state = GameState.GS_OPTIONS2;
							sub_state = 0;
							state_timer = 0f;
							ui_manager[2].DestroyAll();
							audio.PlayCueUI(35);
							FlurryAndroid.logEvent("menu_graphics_pressed");
							if (Debug.isDebugBuild)
							{
								Debug.Log("Flurry: menu_graphics_pressed");
							}
							LogOptionsChange();
							break;
                        case 8:
                            // Moves to the confirmation; sub_state 2 builds it on the next frame
                            // on the emptied layer.
                            sub_state = 2;
                            state_timer = 0f;
                            ui_manager[2].DestroyAll();
                            audio.PlayCueUI(35);
                            break;
						}
					}
				}
				break;
			case 2:
                // Focus starts on NO, and time blocks input for 0.4 seconds after the dialog
                // opens.
                setGOPos("NO_MP");
                pos = SCREEN_CENTER;
				sub_state = 3;
				time = Time.realtimeSinceStartup + 0.4f;
				pos.y -= 120f;
				ui_manager[2].CreateUIElement(pos, 7500, UIElementType.MEDIUM_POPUP, "CONFIRM RESET DATA");
				pos.y += 80f;
                ui_manager[2].CreateUIElement(pos, 7500, UIElementType.SMALL_POPUP, "ALL PURCHASED VICTORY POINTS WILL BE RESTORED!");
                pos.y += 120f;
				// YES and NO reuse slots 0 and 1 of menu_ui and menu_rect.
				menu_ui[0] = ui_manager[2].CreateUIElement(pos, 7500, UIElementType.MEDIUM_MENU_ITEM, "YES");
				menu_rect[0] = RectButtonLarge(pos);
				pos.y += 120f;
				menu_ui[1] = ui_manager[2].CreateUIElement(pos, 7500, UIElementType.MEDIUM_MENU_ITEM, "NO");
				menu_rect[1] = RectButtonLarge(pos);
				menu_selection = -1;
				break;
            case 3:
                UpdateSelect("YES_MP", 0);
                UpdateSelect("NO_MP", 1);
                UpdateMenuSelection(2, 2);

                if (Time.realtimeSinceStartup > time)
                {
                    if (PressedBack())
                    {
                        CloseClearConf();
                    }
                    if (PSPhoneSlided)
                    {
                        HighlightSelection(2, 2, menu_selection);
                    }
					if (PressedEnter() && menu_selection > -1)
					{
                        HighlightSelection(2, 2, menu_selection);
                        // NO (index 1) is renumbered to 3 before the switch, so case 3 handles it
                        // and YES stays case 0.
                        if (menu_selection == 1)
                        {
                            menu_selection = 3;
                        }
						switch (menu_selection)
						{
						case 0:
                            // DataWipe runs only from the main-menu options; in game, YES just
                            // closes the dialog.
                            if (!ingame_options)
                            {
                                DataWipe();
                            }
							CloseClearConf();
							break;
						case 3:
							CloseClearConf();
							break;
						}
					}
				}
				break;
			}
			
			
            // Tilt 2 shows HIGH, 1 shows LOW and anything else OFF. Sound shows ON when volume_fx
            // is above zero. CONTROLS reads menu_ui[4], which case 0 sets directly.
            ui_manager[2].ui_element[menu_ui[0]].display_string2 = ((mouse_tilt != 2) ? ((mouse_tilt != 1) ? "OFF" : "LOW") : "HIGH");
			ui_manager[2].ui_element[menu_ui[1]].display_string2 = ((!auto_upgrade) ? "OFF" : "ON");
			ui_manager[2].ui_element[menu_ui[2]].display_string2 = ((!(game_manager.audio_layer_script.volume_fx > 0f)) ? "OFF" : "ON");
			ui_manager[2].ui_element[menu_ui[3]].display_string2 = ((!game_manager.audio_layer_script.music_enabled) ? "OFF" : "ON");
			ui_manager[2].ui_element[menu_ui[4]].display_string2 = GetMoveTypeName();
			MenuUpdate();
		}

        /// <summary>
        /// Closes the dialog. sub_state 0 rebuilds the whole options screen on the next frame, and
        /// focus returns to CLEAR DATA.
        /// </summary>
        private void CloseClearConf()
        {
            audio.PlayCueUI(35);
            sub_state = 0;
            ui_manager[2].DestroyAll();
            setGOPos("OPTIONS_CLEAR_MP");
        }

		/// <summary>
		/// Per-frame update of the graphics screen: sub_state 0 builds one AWESOMENESS row, three
		/// information lines and DONE, and sub_state 1 handles input. graphics_changed is cleared
		/// on entry and set whenever the level changes.
		/// </summary>
		public void Options2Update()
		{
			Vector2 pos = SCREEN_CENTER;
			state_timer += FRAMETIME_ACTUAL;
			switch (sub_state)
			{
			case 0:
				graphics_changed = false;
				int item = 0;
				pos = SCREEN_CENTER;
				ui_manager[2].CreateUIElement(pos - Vector2.up * 300f, 7500, UIElementType.SCREEN_TITLE, "GRAPHICS SETTINGS");
				pos = SCREEN_CENTER - Vector2.up * 220f;
				menu_ui[item] = ui_manager[2].CreateUIElement(pos, 7500, UIElementType.MENU_OPTION, "AWESOMENESS", "HIGH");
				menu_rect[item] = RectButtonSmall(pos + Vector2.right * OO_RIGHT);
				pos.y += 80f;
				// The recommended label maps extra_recommended 2 to HIGH, 1 to MEDIUM and anything
				// else to LOW. Text-only elements are not stored in menu_ui, so only indices 0 and
				// 1 are selectable.
				ui_manager[2].CreateUIElement(pos, 7500, UIElementType.SMALL_POPUP, "RECOMMENDED SETTING - " + ((extra_recommended != 2) ? ((extra_recommended != 1) ? "LOW" : "MEDIUM") : "HIGH"));
				pos.y += 120f;
				ui_manager[2].CreateUIElement(pos, 7500, UIElementType.SMALL_POPUP, "RECOMMENDED AND AVAILABLE SETTINGS");
				pos.y += 60f;
				ui_manager[2].CreateUIElement(pos, 7500, UIElementType.SMALL_POPUP, "ARE BASED ON YOUR DEVICE");
				item++;
				pos.y += 120f;
                menu_ui[item] = ui_manager[2].CreateUIElement(pos, 7500, UIElementType.MEDIUM_MENU_ITEM, "DONE");
                menu_rect[item] = RectButtonLarge(pos);
                menu_selection = -1;

                // Initial gamepad focus is on DONE.
                setGOPos("OPTIONS2_DONE_MP");
				sub_state = 1;
				state_timer = 0f;
				break;
			case 1:
				if (state_timer > 0.5f)
				{
                    UpdatePauseSelect("OPTIONS2_AWESOME_MP", 0);
                    UpdatePauseSelect("OPTIONS2_DONE_MP", 1);
                    UpdateMenuSelection(OPTIONS2_MAX, 2);

                    if (PressedBack())
                    {
                        CloseOptions2();
                    }
					if (PressedEnter() && menu_selection > -1)
					{
						HighlightSelection(OPTIONS2_MAX, 2, menu_selection);
						switch (menu_selection)
						{
						case 0:
                                // Here the debounce guards only the level change; DONE and Back
                                // are not delayed.
                                if (time < Time.realtimeSinceStartup)
                                {
                                    // Wraps past extra_max back to extra_min: with min 0 and max
                                    // 2, pressing at HIGH (2) gives LOW (0). Particle amounts are
                                    // recalculated at once.
                                    extra_gfx++;
                                    if (extra_gfx > extra_max)
                                    {
                                        extra_gfx = extra_min;
                                    }
                                    enemy_manager.UpdateParticlesAmount();
                                    audio.PlayCueUI(31);
                                    time = Time.realtimeSinceStartup + 0.4f;
                                    graphics_changed = true;
                                }
                            break;
						case 1:
                            CloseOptions2();
							break;
						}
					}
				}
				break;
			}
			// Same level-to-label mapping as the recommended line.
			ui_manager[2].ui_element[menu_ui[0]].display_string2 = ((extra_gfx != 2) ? ((extra_gfx != 1) ? "LOW" : "MEDIUM") : "HIGH");
			MenuUpdate();
		}

        /// <summary>
        /// Returns to the options screen, which sub_state 0 rebuilds with focus on GRAPHICS.
        /// SaveStats runs before leaving, and LogGraphicsChange after.
        /// </summary>
        private void CloseOptions2()
        {
            ui_manager[2].DestroyAll();
            next_game_state = GameState.GS_OPTIONS;
            sub_state = 0;
            SaveStats();
            audio.PlayCueUI(35);
            setGOPos("OPTIONS_GRAPHICS_MP");

            FlurryAndroid.logEvent("menu_graphics_closed");
            if (Debug.isDebugBuild)
            {
                Debug.Log("Flurry: menu_graphics_closed");
            }
            LogGraphicsChange();
        }

		/// <summary>
		/// Ending sequence: sub_state 0 sets up the screen and an optional SKIP button, and 1
		/// queues every story and credits line in one frame. Sub_state 2 waits until state_timer
		/// passes the accumulated time_delay_total, and 3 hands over to the story screen.
		/// </summary>
		public void EndingUpdate()
		{
			Vector2 pos = SCREEN_CENTER + Vector2.up * 150f;
			state_timer += FRAMETIME_ACTUAL;
			switch (sub_state)
			{
			case 0:
				PlayMusicTrack(7);
				border_fade_out = true;
				// Must start at zero because AddStoryLine adds into it, and each line's appearance
				// time is this running sum.
				time_delay_total = 0f;
				pos.y = SCREEN_CENTER.y;
				ui_manager[1].CreateUIElement(pos, 4000, UIElementType.STORY_BARS);
				ui_manager[1].CreateUIElement(pos - Vector2.up * 260f, 8000, UIElementType.SCREEN_TITLE, "SUPER CROSSFIRE");
				show_skip = false;
				// SKIP is offered only when stats[5] holds a high wave above zero for the current
				// mode: high_wave_hyper in hyper mode, high_wave otherwise.
				if (hyper_mode)
				{
					if (stats[5].high_wave_hyper > 0)
					{
						show_skip = true;
					}
				}
				else if (stats[5].high_wave > 0)
				{
					show_skip = true;
				}
				if (show_skip)
				{
					pos.y += 300f;
					menu_ui[0] = ui_manager[1].CreateUIElement(pos, 7500, UIElementType.MENU_ITEM, "SKIP");
					menu_rect[0] = RectButtonSmall(pos);
				}
				sub_state = 1;
				state_timer = 0f;
				break;
			case 1:
			{
				// Each story line adds its delay to a running total that sets when it appears;
				// chapter headings wait 0.5 seconds for the first and 3.2 seconds afterwards, and
				// body lines wait 1.6 seconds.
				float line_delay = 1.6f;
				float heading_delay = 0.5f;
				for (int i = 0; i < 5; i++)
				{
					// The chapter 1 heading appears at 0.5 and its lines at 2.1, 3.7, 5.3 and 6.9.
					// The chapter 2 heading follows at 6.9 + 3.2 = 10.1.
					AddStoryLine(GetWorldName(GetStartWave(i), false), heading_delay, true, string.Empty);
					AddStoryLine(GetStory1(i), line_delay, false, string.Empty);
					AddStoryLine(GetStory2(i), line_delay, false, string.Empty);
					AddStoryLine(GetStory3(i), line_delay, false, string.Empty);
					AddStoryLine(GetStory4(i), line_delay, false, string.Empty);
					heading_delay = 3.2f;
				}
				AddStoryLine("FINAL CHAPTER", heading_delay, true, string.Empty);
				// Every end string except the last uses the body delay; the last waits
				// heading_delay (3.2).
				for (int j = 0; j < end_strings.Length - 1; j++)
				{
					AddStoryLine(GetEndStory(j), line_delay, false, string.Empty);
				}
				AddStoryLine(GetEndStory(end_strings.Length - 1), heading_delay, false, string.Empty);
				// Headings pass major true, so they get STORY_LINE_MAJOR. The CREDITS heading and
				// the closing line double heading_delay to 6.4.
				AddStoryLine("CREDITS", heading_delay * 2f, true, string.Empty);
				AddStoryLine("DEVELOPED BY RALVELIA", heading_delay, true, string.Empty);
				AddStoryLine("ALEX MORGAN", line_delay, false, string.Empty);
				AddStoryLine("SPECIAL THANKS", heading_delay, true, string.Empty);
				AddStoryLine("DANA, ROBIN, AND KIM", line_delay, false, string.Empty);
				AddStoryLine("CHRIS MORGAN", line_delay, false, string.Empty);
				AddStoryLine("THANKS FOR PLAYING!", heading_delay * 2f, false, string.Empty);
				// Adds 12.8 seconds of hold after the last line before the sequence ends.
				time_delay_total += heading_delay * 4f;
				sub_state = 2;
				break;
			}
			case 2:
				// The SKIP button responds only after the first half second.
				if (show_skip && state_timer > 0.5f)
				{
					UpdateMenuSelection(1, 1);
					if (PressedEnter() && menu_selection > -1)
					{
						sub_state = 3;
						state_timer = 0f;
					}
				}
                // Holding a touch, Enter or Back adds five more frame times per frame, so the
                // sequence runs at six times speed.
                if (touch.active || GetEnter() || GetBack())
                {
                    state_timer += FRAMETIME_ACTUAL * 5f;
                }
				if (state_timer > time_delay_total)
				{
					sub_state = 3;
					state_timer = 0f;
				}
				break;
			case 3:
				ui_manager[1].DestroyAll();
				next_chapter = true;
				next_game_state = GameState.GS_STORY;
				sub_state = 0;
				// Continues into the story screen at the wave from GetStartWave(5), written to
				// both start_wave and wave_num.
				start_wave = (wave_num = GetStartWave(5));
				state_timer = 0f;
				break;
			}
			MenuUpdate();
		}

		/// <summary>
		/// Appends one line on layer 1 at SCREEN_CENTER. delay_time is the gap after the previous
		/// line, not an absolute time; the line's anim_state4 receives the running total.
		/// </summary>
		public void AddStoryLine(string s, float delay_time, bool major, string s2)
		{
			time_delay_total += delay_time;
			UIElementType type = (major ? UIElementType.STORY_LINE_MAJOR : UIElementType.STORY_LINE);
			int ui_element = ui_manager[1].CreateUIElement(SCREEN_CENTER, 7000, type, s, s2);
			ui_manager[1].ui_element[ui_element].anim_state4 = time_delay_total;
		}

		/// <summary>
		/// Per-frame story screen before a chapter: sub_state 0 builds the title and four story
		/// lines with staggered start times, 1 waits for Enter and an optional tutorial choice, and
		/// 2 starts gameplay.
		/// </summary>
		public void StoryUpdate()
		{
			// Hyper mode shortens both delays. Normal lines start at 0.25, 0.75, 1.25 and 1.75
			// seconds; hyper lines at 0.1, 0.35, 0.6 and 0.85.
			float first_delay = ((!hyper_mode) ? 0.25f : 0.1f);
			float line_gap = ((!hyper_mode) ? 0.5f : 0.25f);
			Vector2 pos = SCREEN_CENTER;
			state_timer += FRAMETIME_ACTUAL;
			switch (sub_state)
			{
			case 0:
				PlayMusicTrack(8);
				UpdateUIColors();
				state_timer = 0f;
				pos.y -= 200f;
				ui_manager[1].CreateUIElement(pos, 7500, UIElementType.BIG_POPUP, GetWorldName(wave_num));
				pos.y += 160f;
				int ui_element = ui_manager[1].CreateUIElement(pos, 7500, UIElementType.STORY_TEXT, GetStory1(GetModeNum(wave_num)));
				ui_manager[1].ui_element[ui_element].anim_state4 = first_delay + line_gap * 0f;
				pos.y += 80f;
				ui_element = ui_manager[1].CreateUIElement(pos, 7500, UIElementType.STORY_TEXT, GetStory2(GetModeNum(wave_num)));
				ui_manager[1].ui_element[ui_element].anim_state4 = first_delay + line_gap * 1f;
				pos.y += 80f;
				ui_element = ui_manager[1].CreateUIElement(pos, 7500, UIElementType.STORY_TEXT, GetStory3(GetModeNum(wave_num)));
				ui_manager[1].ui_element[ui_element].anim_state4 = first_delay + line_gap * 2f;
				pos.y += 80f;
				ui_element = ui_manager[1].CreateUIElement(pos, 7500, UIElementType.STORY_TEXT, GetStory4(GetModeNum(wave_num)));
				ui_manager[1].ui_element[ui_element].anim_state4 = first_delay + line_gap * 3f;
				pos.y = SCREEN_CENTER.y;
				ui_element = ui_manager[1].CreateUIElement(pos, 7000, UIElementType.STORY_BARS);
				// The tutorial button appears only on wave 1 outside hyper mode with
				// upgrade_screen_unlocked; sub_state 1 checks the same three conditions again.
				if (wave_num == 1 && upgrade_screen_unlocked && !hyper_mode)
				{
					menu_ui[0] = ui_manager[1].CreateUIElement(pos - Vector2.up * 300f, 7500, UIElementType.MENU_ITEM, "SHOW TUTORIAL");
					menu_rect[0] = RectButtonMode(pos - Vector2.up * 300f);
				}
				sub_state = 1;
				break;
			case 1:
                // Gamepad handling of the tutorial button: Up focuses and highlights it, and Down
                // clears both the highlight and the focus.
                if (wave_num == 1 && upgrade_screen_unlocked && !hyper_mode && isPSPhoneSlided() && isGamePad())
                {
                    if (PressedUp())
                    {
                        setGOPos("SHOW_TUTORIAL_MP");
                        HighlightSelection(1, 1, 0);
                    }
                    else if (PressedDown())
                    {
                        HighlightSelection(1, 1, -1);
                        setActiveMP(null);
                    }
                }
                // Enter is ignored for the first second.
                if (PressedEnter() && state_timer > 1f)
				{
					sub_state = 2;
                    // && binds tighter than ||, so this is true for a pointer inside the tutorial
                    // rectangle under the three wave conditions, or for gamepad focus on
                    // SHOW_TUTORIAL_MP without them. Either way gameplay starts, and this only
                    // adds the flash and tutorial_force.
                    if (wave_num == 1 && upgrade_screen_unlocked && !hyper_mode && menu_rect[0].Contains(mouse_position) || isPSPhoneSlided() && isGamePad() && MTC.activePoint == mousePoints["SHOW_TUTORIAL_MP"])
					{
						ui_manager[1].ui_element[menu_ui[0]].flash = true;
						tutorial_force = true;
					}
				}
                // The continue prompt appears once the fourth line's slot has passed: 2.25 s
                // normally, 1.1 s in hyper mode. The TypeExists check keeps it from being created
                // again each frame.
                if (state_timer > first_delay + line_gap * 4f && !ui_manager[1].TypeExists(UIElementType.SMALL_POPUP))
				{
                    if (isPSPhoneSlided() && isGamePad())
                    {
                        ui_manager[1].CreateUIElement(pos + Vector2.up * 300f, 7500, UIElementType.SMALL_POPUP, "PRESS X TO CONTINUE");
                    }
                    else
                    {
                        ui_manager[1].CreateUIElement(pos + Vector2.up * 300f, 7500, UIElementType.SMALL_POPUP, "TAP TO CONTINUE");
                    }
                }
				break;
			case 2:
				// Clears the story layer before gameplay takes over.
				ui_manager[1].DestroyAll();
				next_game_state = GameState.GS_GAMEPLAY;
				border_fade_out = false;
				sub_state = 0;
				break;
			}
			MenuUpdate();
			// Runs every frame, whatever the sub_state, with a filter value of 0.
			audio.AdjustMusicFilter(0f, hyper_mode);
		}
	}
}
