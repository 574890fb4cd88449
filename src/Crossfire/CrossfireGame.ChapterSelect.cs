/*
 * Runs the chapter-select and wave-select menu screens as per-frame state machines keyed on
 * sub_state. Sub_state 0 builds UI elements on ui_manager[1] and stores their handles in menu_ui
 * and their hit areas in menu_rect, sub_state 1 handles input, and the chapter screen adds
 * sub_state 2 for an unlock dialog. Focus is tracked through named mouse points: UpdateSelect and
 * UpdateSelectAlot match the active point's name to a menu_ui slot and write menu_selection.
 * Leaving a screen destroys every ui_manager[1] element, sets next_game_state and resets sub_state
 * to 0 so the next screen rebuilds. The chapter screen sets hyper_mode, mode_start, difficulty and
 * start_wave, which WaveSelectUpdate reads.
 */
using UnityEngine;

namespace Crossfire
{	
	public partial class CrossfireGame
	{
		/// <summary>
		/// Two pages of six slots: 0–5 are normal chapters and 6–11 dark chapters, placed one
		/// MS_PAGE_WIDTH to the right. mode_select_scroll runs from 0 (normal page) to
		/// -MS_PAGE_WIDTH (dark page).
		/// </summary>
		public void ModeSelectUpdate()
		{
			Vector2 pos = Vector2.zero;
			
			// state_timer is reset when a sub_state is entered, so sub_state 1 ignores input for
			// its first 0.5 seconds.
			state_timer += FRAMETIME_ACTUAL;
			switch(sub_state)
			{
			case 0:
				pos = SCREEN_CENTER;
				ui_manager[1].CreateUIElement(pos - Vector2.up * 300.0f,7500,UIElementType.SCREEN_TITLE,"CHAPTER SELECT");
				
				// One score panel per page: the normal totals sit on the first page and the dark
				// totals one page width to the right.
				ui_manager[1].CreateUIElement(pos - Vector2.up * 220,7500,UIElementType.MODE_SCORE,ConvertToScore(high_score_normal),ConvertToScore(score_comp_normal));
				ui_manager[1].CreateUIElement(pos - Vector2.up * 220 + Vector2.right * MS_PAGE_WIDTH,7500,UIElementType.MODE_SCORE,ConvertToScore(high_score_dark),ConvertToScore(score_comp_dark));

				ui_manager[1].CreateUIElement(SCREEN_CENTER + Vector2.up * MS_SMALL_Y_OFFSET, 1000, UIElementType.SELECT_BACKDROP);
		
				mode_select_scroll = 0;
				// noneOffered stays true until the first chapter with no wave reached; that one
				// chapter becomes the purchasable one (special3) and every later locked chapter is
				// shown locked.
				bool noneOffered = true;
				for(int i=0; i<6; i++)
				{
					pos = SCREEN_CENTER + Vector2.right * (mode_offsets_x[i] * MS_OFFSET_X) + 
						Vector2.up * (mode_offsets_y[i] * MS_OFFSET_Y + MS_SMALL_Y_OFFSET);
					
					// When chapter index 5 has no recorded wave in either mode, the epilogue slot
					// is pushed 2000 units down and its point disabled. Slots 3 and 4 then shift
					// right by half a column to fill the row.
					if(stats[5].high_wave == 0 && stats[5].high_wave_hyper == 0)
					{
						if(i==5)
						{
							mousePoints["CHAPTER_" + (i+1) + "_MP"].isEnabled = false;
							pos.y += 2000;
						}
						else if(i==4 || i==3)
							pos.x += MS_OFFSET_X * 0.5f;
							
					}
					
					// menu_ui[i] and menu_rect[i] share the slot index that UpdateSelect and the
					// Enter handling use.
					menu_ui[i] = ui_manager[1].CreateUIElement(pos,7500,UIElementType.MODE_ITEM,i==5? "EPILOGUE" : "CHAPTER");
					menu_rect[i] = RectButtonMode(pos);
					
					// A high_wave below 1 means the chapter was never reached. For example, if
					// chapters 0–2 are reached and 3–5 are not, index 3 becomes purchasable
					// (special3), while indices 4 and 5 are marked locked with their points
					// disabled.
					if(stats[i].high_wave < 1)
					{
						if(noneOffered)
						{
							if (i != 5 || (i == 5 && stats[5].high_wave > 0 && stats[5].high_wave_hyper >= 0))
							mousePoints["CHAPTER_" + (i+1) + "_MP"].isEnabled = true;
							
							ui_manager[1].ui_element[menu_ui[i]].special3 = true;
							noneOffered=false;
						}
						else
						{
							mousePoints["CHAPTER_" + (i+1) + "_MP"].isEnabled = false;
							ui_manager[1].ui_element[menu_ui[i]].unlocked = false;
						}
					}
					else if (i != 5 || (i == 5 && stats[5].high_wave > 0 && stats[5].high_wave_hyper >= 0))
						mousePoints["CHAPTER_" + (i+1) + "_MP"].isEnabled = true;
					
					// special2 holds the 1-based chapter number, 1–6, on both pages; the dark loop
					// gets the same range from i-5.
					ui_manager[1].ui_element[menu_ui[i]].special2 = i+1; 
					
					ui_manager[1].ui_element[menu_ui[i]].display_string3 = ConvertToScore(stats[i].high_score);
				}
				// The victory-points pulse is started only when some chapter was offered for
				// purchase.
				if(!noneOffered)
					overlay_victory_pulse = 1.5f;

				
				for(int i=6; i<12; i++)
				{
					pos = SCREEN_CENTER + Vector2.right * (mode_offsets_x[i-6] * MS_OFFSET_X + MS_PAGE_WIDTH) + 
						Vector2.up * (mode_offsets_y[i-6] * MS_OFFSET_Y + MS_SMALL_Y_OFFSET);
					
					if(stats[5].high_wave == 0 && stats[5].high_wave_hyper == 0)
					{
						if(i == 11)
							pos.y += 2000;
						else if(i==10 || i==9)
							pos.x += MS_OFFSET_X * 0.5f;
					}
					
					menu_ui[i] = ui_manager[1].CreateUIElement(pos,7500,UIElementType.MODE_ITEM,i==11? "EPILOGUE" : "CHAPTER");
					menu_rect[i] = RectButtonMode(pos);
					
					// Dark slot i is locked until the matching chapter, i-6, has a hyper wave of
					// at least 1. Its point name runs from DARK_CHAPTER_1 to DARK_CHAPTER_6.
					if(stats[i-6].high_wave_hyper < 1)
					{
						ui_manager[1].ui_element[menu_ui[i]].unlocked = false;
						mousePoints["DARK_CHAPTER_" + (i-5) + "_MP"].isEnabled = false;
					}
					else
						mousePoints["DARK_CHAPTER_" + (i-5) + "_MP"].isEnabled = true;
					
					ui_manager[1].ui_element[menu_ui[i]].special = true;
					ui_manager[1].ui_element[menu_ui[i]].special2 = i-5;

					ui_manager[1].ui_element[menu_ui[i]].display_string3 = ConvertToScore(stats[i-6].high_score_hyper);
				}

				// The coming-soon popup is centred on the dark page, so it scrolls in with that
				// page.
				if(dark_coming_soon)
				{
					pos = SCREEN_CENTER + Vector2.right * MS_PAGE_WIDTH + Vector2.up * MS_SMALL_Y_OFFSET;
					int comingSoon = ui_manager[1].CreateUIElement(
						pos, 5000, UIElementType.BIG_POPUP, "COMING SOON", string.Empty, "DARK CHAPTERS");
					ui_manager[1].ui_element[comingSoon].special = true;
				}
				
				pos = SCREEN_CENTER + Vector2.up * 225;
				// The scroller's anim_state4 is rewritten every frame at the end of
				// ModeSelectUpdate from the scroll position.
				scroller_ui = ui_manager[1].CreateUIElement(pos,7000,UIElementType.SCROLLER);
				ui_manager[1].ui_element[scroller_ui].anim_state3 = 0.5f; 
				
				// Page arrows appear only once the first chapter has a hyper wave. The right arrow
				// is placed 480 units right of centre and the left one 480 left, with special set.
				if(stats[0].high_wave_hyper > 0)
				{
					pos.x += 480;
					ui_manager[1].CreateUIElement(pos,8000,UIElementType.MODE_ARROW);
					pos.x -= 480 * 2;
					
					int leftArrow = ui_manager[1].CreateUIElement(pos,8000,UIElementType.MODE_ARROW);
					ui_manager[1].ui_element[leftArrow].special = true;
				}
				
				pos = SCREEN_CENTER + Vector2.up * 300.0f;
				// BACK sits at index 12, after all twelve chapter slots; LEADERBOARDS
				// uses index 13.
				menu_ui[12] = ui_manager[1].CreateUIElement(pos,7500,UIElementType.MENU_ITEM,"BACK");
				menu_rect[12] = RectButtonSmall(pos);
				
				pos = SCREEN_CENTER + Vector2.up * 300.0f - Vector2.right * 350;
				menu_ui[13] = ui_manager[1].CreateUIElement(pos,7500,UIElementType.MENU_CRYSTAL,"LEADERBOARDS");
				menu_rect[13] = RectButtonIcon(pos);

			    menu_selection = -1;
				// The scroll jumps straight to the remembered destination, so returning from wave
				// select shows the page picked last time.
				mode_select_scroll = mode_select_destination;
				sub_state = 1;
				state_timer = 0;
				
				setGOPos("CHAPTER_1_MP");
				// On the dark side of the scroll, initial focus goes to dark chapter 1 if it is
				// enabled, otherwise to BACK.
				if (PSPhoneSlided && mode_select_scroll <=-100.5)
				{
					if (mousePoints["DARK_CHAPTER_1_MP"].isEnabled)
					{
						setGOPos("DARK_CHAPTER_1_MP");
					}
					else
					{
						setGOPos("CHAPTER_BACK_MP");
					}
				}
			    SetChapterSelectActions();	
				break;
			case 1:
				if(state_timer > 0.5f)
				{
				    // The Shift keys change page from anywhere. Left and right change page only
				    // while BACK has focus, and focus is put back on BACK afterwards.
				    if(Input.GetKeyDown(KeyCode.RightShift))
				    {
				        game_manager.ScrollRight();
				    }
				    else if(Input.GetKeyDown(KeyCode.LeftShift))
				    {
                        game_manager.ScrollLeft();
				    }
					else if(GetRight() && MTC.activePoint.name == "CHAPTER_BACK_MP")
					{
						game_manager.ScrollRight();
						setGOPos("CHAPTER_BACK_MP");
					}
					else if(GetLeft() && MTC.activePoint.name == "CHAPTER_BACK_MP")
					{
						game_manager.ScrollLeft();
						setGOPos("CHAPTER_BACK_MP");
					}
					// Pressing up from BACK scans points 5 down to 1, skipping 3, on the page
					// given by mode_select_destination. With only chapters 1 and 2 enabled, 5 and
					// 4 fail, 3 is skipped and CHAPTER_2_MP gets focus. Resetting state_timer
					// starts a new 0.5 s lockout.
					if(MTC.activePoint.name == "CHAPTER_BACK_MP" && GetUp())
					{
						for(int i = 5; i > 0; i--)
						{
							if(i != 3)
							{
								string pointName = (mode_select_destination == -MS_PAGE_WIDTH? "DARK_" : string.Empty ) + "CHAPTER_" + i + "_MP";
								if(mousePoints[pointName].isEnabled)
								{
								    setGOPos(pointName);
									state_timer = 0;
									break;
								}
							}
						}
						
					}

					if(touch.swipe_horiz)
					{
						float dist = touch.pos.x - touch.pos_start.x;
						// During a drag the page moves three times the finger distance from where
						// the drag began.
						mode_select_scroll = mode_select_old + dist * 3.0f;
						   
						// Per-frame finger movement is scaled to a 1024-unit-wide screen, so the
						// thresholds below do not depend on resolution.
						dist = (touch.pos.x - touch.pos_prev.x) / ( (float)Screen.width / 1024f );

						// A fast flick picks the page by direction: right moves to 0, left to
						// -MS_PAGE_WIDTH. A slow drag (under 2) picks the nearer page: at -0.4 of
						// a page width it settles at 0, at -0.6 at the dark page. In-between
						// speeds keep the previous destination.
						if(dist * FRAMETIME_ACTUAL > 0.2f || dist > 8.0f)
							mode_select_destination = 0;
						else if(dist * FRAMETIME_ACTUAL < -0.2f || dist < -8.0f)
							mode_select_destination = -MS_PAGE_WIDTH;
						else if(Mathf.Abs(dist) < 2f)
						{
							if(mode_select_scroll > -(MS_PAGE_WIDTH / 2.0f))
								mode_select_destination = 0;
							else
								mode_select_destination = -MS_PAGE_WIDTH;
							
						}
						
						// Beyond either end, the drag origin moves to the current touch and the
						// unclamped scroll becomes the new base before clamping.
						if(mode_select_scroll > 0 || mode_select_scroll < -MS_PAGE_WIDTH)
						{
							touch.pos_start.x = touch.pos.x;
							mode_select_old = mode_select_scroll;
						}
						mode_select_scroll = Mathf.Clamp(mode_select_scroll,-MS_PAGE_WIDTH,0);
					}
					else
					{
						// With no drag, the scroll closes 7% of the remaining gap each frame.
						// After 10 frames about 0.93^10 ≈ 48% of the gap is left.
						mode_select_scroll = mode_select_scroll * 0.93f + mode_select_destination * 0.07f;
						mode_select_scroll = Mathf.Clamp(mode_select_scroll,-MS_PAGE_WIDTH,0);
						// Keeping mode_select_old in step means the next drag starts from the
						// eased position.
						mode_select_old = mode_select_scroll;
					}
					
					// Point-to-slot map: BACK is 12, chapters are 0–5 and dark chapters 6–11;
					// LEADERBOARDS (13) has no point mapped here.
					UpdateSelect("CHAPTER_BACK_MP",12);
					
					for(int check = 0; check < 6; check++)
					{
						UpdateSelect("CHAPTER_" + (check + 1) + "_MP",check);
					}
					for(int check = 0; check < 6; check++)
					{
						UpdateSelect("DARK_CHAPTER_" + (check + 1) + "_MP", check + 6);
					}
					
					UpdateMenuSelectionScroll(12,MENU_OPTIONS,1,mode_select_scroll);
					
					
					if(PressedBack())
					{
						ui_manager[1].DestroyAll();
						
						next_game_state = GameState.GS_MAIN_MENU;
						sub_state = 0;
						
						audio.PlayCueUI(UIAudio.UI_BACK);
						
						setGOPos("PLAY_MP");
					}
					
					if(PressedEnter())
					{
						HighlightSelection(MENU_OPTIONS,1,menu_selection);
						if(menu_selection > -1)
						{
							// Selecting LEADERBOARDS (13) leaves the switch with no action in this
							// method.
							if(menu_selection == 13)
								break;
							
							if(menu_selection < 12)
							{
								// The unlock dialog reuses menu_ui[0] and [1] for UNLOCK and
								// CANCEL. unlock_selection keeps the chapter because
								// menu_selection is overwritten while the dialog is up.
								if(ui_manager[1].ui_element[menu_ui[menu_selection]].special3) //Chapter locked and purchasable
								{
									audio.PlayCueUI(UIAudio.UI_BACK);
									
									unlock_selection = menu_selection;
									ui_manager[1].DestroyAll();
									
									pos = SCREEN_CENTER - Vector2.up * 240;
									ui_manager[1].CreateUIElement(pos,8000,UIElementType.MENU_ITEM,"CHAPTER " + (menu_selection + 1),string.Empty,ConvertToScore(GetModeUnlockCost(menu_selection)) + " VICTORY POINTS");
									pos.y += MENU_SPACING_LARGE;
									
									ui_manager[1].CreateUIElement(pos,7000,UIElementType.MENU_CRYSTAL,"UNLOCK CHAPTER " + (menu_selection + 1) + " EARLY");
									
									pos.y += MENU_SPACING_LARGE;
									
									menu_ui[0] = ui_manager[1].CreateUIElement(pos,8000,UIElementType.MEDIUM_MENU_ITEM,"UNLOCK");
									menu_rect[0] = RectButtonSmall(pos);
									pos.y += MENU_SPACING_LARGE;
									menu_ui[1] = ui_manager[1].CreateUIElement(pos,8000,UIElementType.MEDIUM_MENU_ITEM,"CANCEL");
									menu_rect[1] = RectButtonSmall(pos);
									
									sub_state = 2;
									// The dialog's 0.4 s input delay runs on the real-time clock,
									// not state_timer.
									time = Time.realtimeSinceStartup + 0.4f;
									
									setGOPos("CHAPTER_CANCEL_MP");
									state_timer = 0;
									
								}
								else
								{
									ui_manager[1].DestroyAll();

									// Dark play needs a slot from 6–11 and dark_coming_soon off;
									// mode_start folds both pages to 0–5.
									hyper_mode = !dark_coming_soon && menu_selection >= 6;

									mode_start = menu_selection < 6 ? menu_selection : menu_selection - 6;
									wave_start = 0;
									
									// A negative difficulty becomes 1 in dark mode and 0
									// otherwise. Rookie (0) is raised to 1 in dark mode, where
									// WaveSelectUpdate disables it. This keeps difficulty at 0 or
									// above before WaveSelectUpdate uses it as an offset.
									if(difficulty < 0)
										difficulty = hyper_mode? 1 : 0;
									else if (difficulty == 0 && hyper_mode)
										difficulty = 1;
									
									// start_wave is the chapter's first wave; WaveSelectUpdate
									// titles its screen from it.
									wave_num = start_wave = GetStartWave(mode_start);
									
									next_game_state = GameState.GS_WAVE_SELECT;
									
									sub_state=0;
									
									audio.PlayCueUI(UIAudio.UI_BACK);
									
									UpdateUIColors();
								}
							}
							else //BACK
							{
								ui_manager[1].DestroyAll();
								
								next_game_state = GameState.GS_MAIN_MENU;
								
								sub_state=0;
								
								audio.PlayCueUI(UIAudio.UI_BACK);
								
								setGOPos("PLAY_MP");
							}
						}
					}
				}
				break;						
			case 2:
				overlay_victory_pulse = 1.5f;
				
				UpdateSelect("CHAPTER_UNLOCK_MP",0);
				UpdateSelect("CHAPTER_CANCEL_MP",1);
				UpdateMenuSelection(2,1);
				
				// While iap_waiting is set, the break skips all dialog input, but the scroller
				// update after the switch still runs.
				if(Time.realtimeSinceStartup > time)
				{
					if(iap_waiting)break;
				
					if(PressedBack())
					{
						audio.PlayCueUI(UIAudio.UI_BACK);
						
						sub_state=0;
						state_timer=0;
						
						ui_manager[1].DestroyAll();
					}
				
					if(PressedEnter())
					{
						HighlightSelection(2,1,menu_selection);
					
						switch (menu_selection)
						{
						case 0:
							// A successful purchase deducts the cost and writes the chapter's
							// start wave into its high_wave. Returning to sub_state 0 then
							// rebuilds the screen from the updated stats. If points fall short,
							// the in-app purchase path runs instead.
							if(victory_points >= GetModeUnlockCost(unlock_selection))
							{
								audio.PlayCueUI(UIAudio.UI_BACK_ERROR);
								
								victory_points -= GetModeUnlockCost(unlock_selection);
								stats[unlock_selection].high_wave = start_waves[unlock_selection];
								upgrade_screen_unlocked = true;
								
								sub_state=0;
								state_timer=0;
								
								ui_manager[1].DestroyAll();							
							}
							else
							{
								Start_IAP_Transaction(IAP_MODE.CHAPTER);
							}
							break;
				
						case 1:
							audio.PlayCueUI(UIAudio.UI_BACK);
							
							sub_state=0;
							state_timer=0;
							
							ui_manager[1].DestroyAll();
							break;
						}
					}
				}
				break;
			}

			// The scroller value is 0 on the normal page and 1 on the dark page; at -0.25 page
			// widths it is 0.25. This runs in every sub_state, so it relies on scroller_ui created
			// in sub_state 0.
			ui_manager[1].ui_element[scroller_ui].anim_state4 = - mode_select_scroll/MS_PAGE_WIDTH;
			
			MenuUpdate();
		}
		
		/// <summary>
		/// Slot layout: waves fill 0 to WAVE_STARTS-1, the three difficulties follow, then START at
		/// WAVE_STARTS+3 and BACK at WAVE_STARTS+4. WAVE_STARTS is recomputed from mode_start every
		/// frame.
		/// </summary>
		public void WaveSelectUpdate()
		{
			Vector2 pos = Vector2.zero;
			state_timer += FRAMETIME_ACTUAL;
			WAVE_STARTS = GetModeStarts(mode_start);
			
			switch(sub_state)
			{
			case 0:
				pos = SCREEN_CENTER - Vector2.up * 300.0f;
				
				ui_manager[1].CreateUIElement(pos,7500,UIElementType.SCREEN_TITLE,GetWorldName(start_wave));
				
				pos.y += 60;
				ui_manager[1].CreateUIElement(pos,7500,UIElementType.SMALL_POPUP,"STARTING WAVE");

				pos.y += 90;
				for(int i = 0; i < WAVE_STARTS; i++)
				{
					Vector2 offset;
					// Below three starts, each button sits at the centre. At three or more, slot 1
					// is centred: with three, the offsets are -1, 0 and +1 step widths.
					if(WAVE_STARTS < 3)
						offset = Vector2.zero;
					else
					offset = Vector2.right * ( (i-1) * WS_STEP_WIDTH);
					
					// Start waves are 10 apart from the chapter's first wave.
					int wave = GetStartWave(mode_start) + i * 10;
					
					// Slot i shows i*10+1, so slot 2 reads "21".
					menu_ui[i] = ui_manager[1].CreateUIElement(pos + offset,7500,UIElementType.WAVE_ITEM,
	                    (wave - GetStartWave(mode_start) + 1).ToString());  //+1 because looping starts at 0
					menu_rect[i] = RectButtonWave(pos + offset);
					
					// A start is locked while the mode's best wave is below it. With a best of
					// first wave + 15, the starts at +0 and +10 are open and +20 is locked.
					if(hyper_mode)
					{
						if (stats[mode_start].high_wave_hyper < wave)
						{
							ui_manager[1].ui_element[menu_ui[i]].unlocked = false;
							mousePoints["DIFF_WAVE_" + (i+1) + "_MP"].isEnabled = false;
						}
						else
							mousePoints["DIFF_WAVE_" + (i+1) + "_MP"].isEnabled = true;
					}
					else
					{
						if (stats[mode_start].high_wave < wave)
						{
							ui_manager[1].ui_element[menu_ui[i]].unlocked = false;
							mousePoints["DIFF_WAVE_" + (i+1) + "_MP"].isEnabled = false;
						}
						else
							mousePoints["DIFF_WAVE_" + (i+1) + "_MP"].isEnabled = true;
					}
					
					ui_manager[1].ui_element[menu_ui[i]].display_string2 = GetUpgradePoints(wave).ToString();
				}

				pos.y += 110;
				ui_manager[1].CreateUIElement(pos,7500,UIElementType.SMALL_POPUP,"DIFFICULTY");

				pos.y += 100.0f;
				
				pos.x -= 380;
				menu_ui[WAVE_STARTS] = ui_manager[1].CreateUIElement(pos,7500,UIElementType.DIFFICULTY_ITEM,d_name[0]);
				
				
				// Rookie is always disabled in dark mode.
				if(hyper_mode)
				{
					ui_manager[1].ui_element[menu_ui[WAVE_STARTS]].unlocked = false;
					mousePoints["DIFF_ROOKIE_MP"].isEnabled = false;
					ui_manager[1].ui_element[menu_ui[WAVE_STARTS]].display_string2 = "NOT IN DARK";
				}
				else
				{
					ui_manager[1].ui_element[menu_ui[WAVE_STARTS]].display_string2 = "1X SCORE";
					mousePoints["DIFF_ROOKIE_MP"].isEnabled = true;
				}
				
				menu_rect[WAVE_STARTS] = RectButtonSmall(pos);

				pos.x += 380;
				menu_ui[WAVE_STARTS + 1] = ui_manager[1].CreateUIElement(pos,7500,
					UIElementType.DIFFICULTY_ITEM,d_name[1]);
				
				ui_manager[1].ui_element[menu_ui[WAVE_STARTS + 1]].display_string2 = hyper_mode? "3X SCORE" : "2X SCORE";
				
				menu_rect[WAVE_STARTS+1] = RectButtonSmall(pos);
	
				pos.x += 380;
				menu_ui[WAVE_STARTS + 2 ] = ui_manager[1].CreateUIElement(pos,7500,
					UIElementType.DIFFICULTY_ITEM,d_name[2]);
				
				ui_manager[1].ui_element[menu_ui[WAVE_STARTS + 2]].display_string2 = hyper_mode ? "5X SCORE" : "3X SCORE";
				
				// Ace stays locked until its unlock is complete.
				if (!unlocks.unlock_complete[(int)Unlocks.UnlockID.ACE_DIFFICULTY])
				{
					ui_manager[1].ui_element[menu_ui[WAVE_STARTS + 2]].unlocked = false;
					mousePoints["DIFF_ACE_MP"].isEnabled = false;
				}
				else
					mousePoints["DIFF_ACE_MP"].isEnabled = true;
								
				menu_rect[WAVE_STARTS+2] = RectButtonSmall(pos);
				
				pos = SCREEN_CENTER + Vector2.up * 200;
				menu_ui[WAVE_STARTS + 3] = ui_manager[1].CreateUIElement(pos,7500,UIElementType.MEDIUM_MENU_ITEM,"START");
				menu_rect[WAVE_STARTS+3] = RectButtonLarge(pos);
				
				pos = SCREEN_CENTER + Vector2.up * 300.0f;
				menu_ui[WAVE_STARTS + 4] = ui_manager[1].CreateUIElement(pos,7500,UIElementType.MENU_ITEM,"BACK");
				menu_rect[WAVE_STARTS+4] = RectButtonSmall(pos);
				
				menu_selection = -1;
				
				
				setGOPos("DIFF_START_MP");
				SetWaveSelectActions();
				sub_state = 1;
				state_timer = 0;
				break;
			case 1:
				
				if(state_timer > 0.5f)
				{
					for(int i=0; i<WAVE_STARTS; i++)
					{
						UpdateSelectAlot("DIFF_WAVE_" + (i+1) + "_MP",i);
					}
					if (PSPhoneSlided)
					{
						UpdateSelectAlot("DIFF_ROOKIE_MP",WAVE_STARTS);
						UpdateSelectAlot("DIFF_HOTSHOT_MP",WAVE_STARTS+1);
						UpdateSelectAlot("DIFF_ACE_MP",WAVE_STARTS+2);
						UpdateSelect("DIFF_START_MP",WAVE_STARTS+3);
						UpdateSelect("DIFF_BACK_MP",WAVE_STARTS+4);
					}
					
					UpdateMenuSelection(WAVE_STARTS + 5 + 1,1);
					
					if(PressedBack())
					{
						ui_manager[1].DestroyAll();
						
						next_game_state = GameState.GS_MODE_SELECT;
						
						sub_state=0;
						
						audio.PlayCueUI(UIAudio.UI_BACK);
					}
				
					// With the pointer active, focus alone picks the wave or difficulty without
					// Enter, and horizontal input plays a click.
					if(menu_selection >-1 && PSPhoneSlided)
					{
						HighlightSelection(WAVE_STARTS + 5 + 1, 1, menu_selection);
						if (Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.RightArrow)||Input.GetAxis("Horizontal")!=0)
							audio.PlayCueUI(UIAudio.UI_CLICK_BUTTON);
						if(menu_selection < WAVE_STARTS)
							wave_start = menu_selection;
						else if(menu_selection < WAVE_STARTS + 3)
							difficulty = menu_selection - WAVE_STARTS;
					}
					
					if(PressedEnter())
					{
						HighlightSelection(WAVE_STARTS + 5 + 1, 1, menu_selection);
						if(menu_selection > -1)
						{
							if(menu_selection < WAVE_STARTS)
							{
								if(menu_selection==0)
								{
									setGOPos("DIFF_WAVE_1_MP");
								}
								if(menu_selection==1)
								{
									setGOPos("DIFF_WAVE_2_MP");
								}
								if(menu_selection==2)
								{
									setGOPos("DIFF_WAVE_3_MP");
								}
								
								wave_start = menu_selection;
								
								audio.PlayCueUI(UIAudio.UI_CLICK_BUTTON);
							}
							else if(menu_selection < WAVE_STARTS + 3)
							{
								difficulty = menu_selection - WAVE_STARTS;
								audio.PlayCueUI(UIAudio.UI_CLICK_BUTTON);
								if(menu_selection==WAVE_STARTS)
								{
									setGOPos("DIFF_ROOKIE_MP");
								}
								if(menu_selection==WAVE_STARTS + 1)
								{
									setGOPos("DIFF_HOTSHOT_MP");
								}
								if(menu_selection==WAVE_STARTS + 2)
								{
									setGOPos("DIFF_ACE_MP");
								}
							}
							else if(menu_selection < WAVE_STARTS + 4)
							{
								ui_manager[1].DestroyAll();
							
                                // The chosen start is 10 waves per slot past the chapter's first
                                // wave: slot 1 gives first + 10.
                                wave_num = start_wave = GetStartWave(mode_start) + wave_start * 10;
								
								new_upgrades = true;
								re_upgrade = true;
								
								ach_consecutive_waves = 0;
								next_chapter = false;
								audio.PlayCueUI(UIAudio.UI_BACK);
								
								// Only a run from the first start plays the story; later starts go
								// straight to gameplay.
								if(wave_start == 0)
									next_game_state = GameState.GS_STORY;
								else
								{
									next_game_state = GameState.GS_GAMEPLAY;
									border_fade_out = false;
								}
								sub_state = 0;
                                flurry_params.Clear();
                                flurry_params.Add("chapter", GetWorldName(start_wave));
                                flurry_params.Add("wave", GetWaveNumName(start_wave));
                                // Any difficulty other than 1 or 2 is logged as ROOKIE.
                                switch (difficulty)
                                {
                                    case 1: flurry_params.Add("difficulty", "HOTSHOT"); break;
                                    case 2: flurry_params.Add("difficulty", "ACE"); break;
                                    default: flurry_params.Add("difficulty", "ROOKIE"); break;
                                }
                                FlurryAndroid.logEvent("menu_game_start", flurry_params);
                                if (Debug.isDebugBuild) Debug.Log("Flurry: menu_game_start");

							}
							else if(menu_selection < WAVE_STARTS + 5)
							{
								ui_manager[1].DestroyAll();
								
								next_game_state = GameState.GS_MODE_SELECT;
								
								sub_state=0;

								audio.PlayCueUI(UIAudio.UI_BACK);
							}
						}
					}
				}
				break;
			}
			
			// Every frame, only the current difficulty and wave_start flash. Both index menu_ui,
			// so difficulty must be 0–2 and wave_start below WAVE_STARTS.
			for(int i = 0; i < 3; i++ )
				ui_manager[1].ui_element[menu_ui[WAVE_STARTS + i]].flash = false;
			ui_manager[1].ui_element[menu_ui[WAVE_STARTS + difficulty]].flash = true;
			
			for(int i = 0; i < WAVE_STARTS; i++)
				ui_manager[1].ui_element[menu_ui[i]].flash = false;
			ui_manager[1].ui_element[menu_ui[wave_start]].flash = true;
			
			MenuUpdate();
		}

		/// <summary>
		/// A wave counts as unlocked when the best wave recorded for its mode (from GetModeNum) in
		/// the chosen variant has reached it; -1 is never unlocked.
		/// </summary>
		public bool WaveUnlocked(int wave, bool hyper)
		{
			if (wave == -1)
				return false;
			
			int mode = GetModeNum(wave);
			
			if (hyper)
				return stats[mode].high_wave_hyper >= wave;
			else
				return stats[mode].high_wave >= wave;
		}

	    /// <summary>
	    /// With PSPhoneSlided, the MouseTabController is looked up on each call; a name match
	    /// highlights the slot and sets menu_selection, and anything else clears its flash.
	    /// Otherwise only the flash is cleared, skipping slots whose handle is -1.
	    /// </summary>
	    public void UpdateSelect(string objName, int layer, int uiNum)
	    {
			if (PSPhoneSlided)
			{
				if(((MonoBehaviour)game_manager.GetComponent("MouseTabController")
							as MouseTabController).activePoint.gameObject.name == objName)
				{
					HighlightSelection(5,layer,uiNum);
					menu_selection = uiNum;
				}
				else
				{
					ui_manager[1].ui_element[menu_ui[uiNum]].flash = false;
				}
			}
			else
			{
				if (menu_ui[uiNum] != -1)
				{
					ui_manager[1].ui_element[menu_ui[uiNum]].flash = false;					
				}
			}
	    }
	    public void UpdateSelect(string objName, int uiNum)
	    {
	        UpdateSelect(objName, 1, uiNum);
	    }
	    
	    /// <summary>
	    /// On a match, the flash and flash_alot flags are cleared on the first MAIN_MENU_OPTIONS
	    /// slots before the matched slot gets them, so only one slot flashes. This needs at least
	    /// that many valid menu_ui handles.
	    /// </summary>
	    public void UpdateSelectAlot(string objName, int uiNum)
	    {
			if (PSPhoneSlided)
			{
				if(((MonoBehaviour)game_manager.GetComponent("MouseTabController")
							as MouseTabController).activePoint.gameObject.name == objName)
				{
					if (uiNum > -1)
					{
						for( int i=0; i<MAIN_MENU_OPTIONS; i++)
						{
							ui_manager[1].ui_element[menu_ui[i]].flash_alot = false;
							ui_manager[1].ui_element[menu_ui[i]].flash = false;
						}
						ui_manager[1].ui_element[menu_ui[uiNum]].flash_alot = true;
						ui_manager[1].ui_element[menu_ui[uiNum]].flash = true;
					}
					menu_selection = uiNum;
					
				}
				else
				{
					ui_manager[1].ui_element[menu_ui[uiNum]].flash_alot = false;
					ui_manager[1].ui_element[menu_ui[uiNum]].flash = false;
				}
			}
			else
			{
				ui_manager[1].ui_element[menu_ui[uiNum]].flash_alot = false;
				ui_manager[1].ui_element[menu_ui[uiNum]].flash = false;
			}
	    }
	    
	    /// <summary>
	    /// Main menu points map to slots 0–4, 6 and 7. MORE_GAMES and GOOGLE_PLAY (slot U_BASE) are
	    /// polled only when monetization is allowed.
	    /// </summary>
	    public void MainMenuUpdateSelection()
	    {
	           
	            UpdateSelect("PLAY_MP",0);
	            UpdateSelect("UNLOCKS_MP",1);
	            UpdateSelect("ACHIEVE_MP",2);
	            UpdateSelect("OPTIONS_MP",3);
	            UpdateSelect("MUSIC_MP",4);
	            UpdateSelect("STORE_MP",6);
	            UpdateSelect("EXIT_MP",7);
	            
	            if (ContentLockConstants.MonetizationAllowed())
	            {
	                UpdateSelect("MORE_GAMES_MP", 9);
	                UpdateSelect("GOOGLE_PLAY_MP", U_BASE);
	            }
	    }
    }
}
