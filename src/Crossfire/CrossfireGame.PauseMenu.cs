/*
 * Runs the in-game pause menu, the game-over menu and its quit confirmation as per-frame state
 * machines driven by the shared pause_state field. It also holds the upgrade-point bookkeeping,
 * the wave-type tests, the starfield and pulse animation, and the UI colour theme. Each menu
 * builds its rows in ui_manager[2] in state 0 and records them in menu_ui and menu_rect, so later
 * states can read the selection through pause_selection. State 1 resets pause_timer, and state 2
 * waits half a second before it accepts input. State 4 either banks the score and leaves for the
 * main menu (pause) or hands control to DrawQuitConfirmation (death).
 */
using UnityEngine;

namespace Crossfire {
	public partial class CrossfireGame {
		/// <summary>
		/// Dismisses the prompt built by TryToUnlock: clears ui_manager[2], sets pause_state to 4
		/// and moves focus back to the named point of the row saved in unlock_selection.
		/// </summary>
		private void CloseTryToUnlock() {
			audio.PlayCueUI(35);
			pause_state = 4;
			ui_manager[2].DestroyAll();
			
			// Only rows 0 to 3 have a point to return to; any other unlock_selection leaves the
			// focus where it is.
			switch(unlock_selection) {
			case 0:
				setGOPos("UPGRADE_MORE_1_MP");
				break;
			case 1:
				setGOPos("UPGRADE_MORE_2_MP");
				break;
			case 2:
				setGOPos("UPGRADE_MORE_3_MP");
				break;
			case 3:
				setGOPos("UPGRADE_MORE_UPGRADED_MP");
				break;
			}
		}
		
		/// <summary>
		/// Returns pause_state to 0 so the menu is rebuilt on the next update, then focuses the
		/// get-more entry and logs a close event, echoing it to the console in debug builds.
		/// </summary>
		private void CloseGetMore() {
			audio.PlayCueUI(35);
			pause_state = 0;
			ui_manager[2].DestroyAll();
			setGOPos("UPGRADE_GETMORE_MP");
			
			FlurryAndroid.logEvent ("gameplay_getmore_closed");
			if(Debug.isDebugBuild == true)
				Debug.Log("Flurry: gameplay_getmore_closed");	
		}
		
		/// <summary>
		/// Replaces the current menu with a cost prompt for the highlighted upgrade. The row is
		/// copied into unlock_selection first because rebuilding menus resets pause_selection. The
		/// prompt has a title with the cost, a description, and UPGRADE and CANCEL rows stored in
		/// menu_ui and menu_rect slots 0 and 1.
		/// </summary>
		public void TryToUnlock(long vp, string name, string desc) {
			unlock_selection = pause_selection;
			ui_manager[2].DestroyAll();
			// Starts 240 units off the screen centre, then steps down by MENU_SPACING_LARGE for
			// each following element.
			Vector2 pos = SCREEN_CENTER - Vector2.up * 240;
			ui_manager[2].CreateUIElement(pos, 8000, UIElementType.SCREEN_TITLE, name, string.Empty, ConvertToScore(vp) + " VICTORY POINTS");

			pos.y += MENU_SPACING_LARGE;
			ui_manager[2].CreateUIElement(pos, 7000, UIElementType.SMALL_POPUP, desc);
			
			pos.y += MENU_SPACING_LARGE;
			menu_ui[0] = ui_manager[2].CreateUIElement(pos, 8000, UIElementType.MEDIUM_MENU_ITEM, "UPGRADE");
			menu_rect[0] = RectButtonSmall(pos);
			pos.y += MENU_SPACING_LARGE;
			menu_ui[1] = ui_manager[2].CreateUIElement(pos, 8000, UIElementType.MEDIUM_MENU_ITEM, "CANCEL");
			menu_rect[1] = RectButtonSmall(pos);
			// Real-time deadline 0.4 s ahead; input code that compares time with
			// Time.realtimeSinceStartup ignores Enter until then, so the press that opened the
			// prompt does not also answer it.
			time = Time.realtimeSinceStartup + 0.4f;
			setGOPos("UPGRADE_MORE_CANCEL_MP");
			pause_state = 6;
		}
		
		/// <summary>
		/// Sums the tier prices between temp_upgrade_value and the requested value. From 0 to 2 the
		/// cost is 1500 + 3500 = 5000, and from 1 to 3 it is 3500 + 10000 = 13500. A value at or
		/// below temp_upgrade_value costs 0, and values above 3 cost the same as 3.
		/// </summary>
		public int GetTempUpgradeCost(int upgrade_value) {
			int points_needed = 0;
			if(temp_upgrade_value < 1 && upgrade_value >=1)
				points_needed += 1500;
			if(temp_upgrade_value < 2 && upgrade_value >=2)
				points_needed += 3500;
			if(temp_upgrade_value < 3 && upgrade_value >=3)
				points_needed += 10000;
			return points_needed;
		}
		
		/// <summary>
		/// Spends points one level at a time across all slots. Pass i raises every slot sitting at
		/// level i, then counts the slots now above i. If any slot is still at or below i, the fill
		/// stops, so no slot moves two levels ahead of another. A pass is skipped when
		/// upgrade_points is not positive.
		/// </summary>
		public void UpgradeFill(Player p) {
			for(int i = 0; i < 4; i++) {
				if(p.upgrade_points > 0) {
					int nums_full = 0;
					for(int k = 0; k < MAX_UPGRADES; k++) {
						if(p.upgrade[k] == i)
							p.UpgradeAdd(k);
						if(p.upgrade[k] > i)
							nums_full++;
					}
					if(nums_full < MAX_UPGRADES)
						break;
				}
			}
		}
		
		/// <summary>
		/// Moves player 0's slot u toward level col one step per recursive call. It stops when the
		/// level matches, or when UpgradeAdd or UpgradeRemove reports failure. The recursion depth
		/// equals the number of steps taken.
		/// </summary>
		public void SetUpgradeValue(int u, int col) {
			Player p = player_manager.player[0];
			if(p.upgrade[u] > col) {
				if(p.UpgradeRemove(u) == true)
					SetUpgradeValue(u, col);
			} else if(p.upgrade[u] < col) {
				if(p.UpgradeAdd(u) == true)
					SetUpgradeValue(u, col);
			}
		}
		
		public bool AddUpgradePoint(int p, int u) {
			return player_manager.player[p].UpgradeAdd(u);
		}
		
		public bool RemoveUpgradePoint(int p, int u) {
			return player_manager.player[p].UpgradeRemove(u);
		}
		
		public int MaxUpgrade() {
			return 4;
		}
		
		/// <summary>
		/// True only when player 0 holds more than 5 unspent points and has spent under 110. With 6
		/// unspent and 100 spent it is true; with 5 unspent, or 110 spent, it is false.
		/// </summary>
		public bool NeedToUpgrade() {
			if(player_manager.player[0].upgrade_points <= 5)
				return false;
			if(player_manager.player[0].UpgradeSpent () >= 110)
				return false;
			return true;
		}
		
		/// <summary>
		/// Records the wave reached as a high wave for the current mode, keeping a separate record
		/// for hyper mode. A popup appears only when the record rises and the converted wave is 1,
		/// 11 or 21.
		/// </summary>
		public void UnlockWaveStart() {
			int old_high_wave = -1;
			int new_high_wave = -1;
			int popup = -1;
			
			Vector2 ui_pos = SCREEN_CENTER;
			int m = GetModeNum();
			
			if(hyper_mode == true) {		
				old_high_wave = stats[m].high_wave_hyper;
				
				// Mathf.Max keeps a lower wave from overwriting an existing record.
				stats[m].high_wave_hyper = Mathf.Max(stats[m].high_wave_hyper, wave_num);
				
				new_high_wave = stats[m].high_wave_hyper;
			}
			else {
				old_high_wave = stats[m].high_wave;	
				
				stats[m].high_wave = Mathf.Max(stats[m].high_wave, wave_num);

				new_high_wave = stats[m].high_wave;
			}
			
			// old_high_wave equal to new_high_wave means the record did not rise, so no unlock
			// message is shown.
			if(old_high_wave != new_high_wave) {
				// Any other converted value leaves popup at -1, so no message is shown.
				switch(GetWaveNumConverted(new_high_wave)) {
				case 1:
					popup = ui_manager[1].CreateUIElement(ui_pos, 7000, UIElementType.MEDIUM_POPUP, "WAVE 1 START UNLOCKED", GetWorldName(wave_num));
					break;
				case 11:
					popup = ui_manager[1].CreateUIElement(ui_pos, 7000, UIElementType.MEDIUM_POPUP, "WAVE 11 START UNLOCKED", GetWorldName(wave_num));
					break;
				case 21:
					popup = ui_manager[1].CreateUIElement(ui_pos, 7000, UIElementType.MEDIUM_POPUP, "WAVE 21 START UNLOCKED", GetWorldName(wave_num));
					break;
				}
			}
			// popup stays -1 when no popup was created, so the timer is only set on an element
			// that exists.
			if(popup > -1) {
				ui_manager[1].ui_element[popup].death_timer = 2.5f;
			}
		}
		
		/// <summary>
		/// Called every frame while paused. The menu button opens options from any state, and the
		/// state switch below still runs in the same frame.
		/// </summary>
		public void PauseMenu() {
			if(PressedMenu()) {
				ingame_options = true;
				ui_manager[2].DestroyAll();
				audio.PlayCueUI(35);
				next_game_state = GameState.GS_OPTIONS;
				old_sub_state = sub_state;
				sub_state = 0;
				setGOPos("OPTIONS_DONE_MP");
			}

			Vector2 pos = SCREEN_CENTER;

				// Accumulates the time since state 1 reset it; state 2 reads it to delay input.
				pause_timer += FRAMETIME_ACTUAL;

			switch(pause_state) {
			case 0:
				// When pause_hide is set, nothing is built, but the state still advances.
				if(pause_hide == false) {
					overlay_victory_pulse = 1.5f;
					pos -= Vector2.up * 250.0f;
					int id = ui_manager[2].CreateUIElement(pos, 7000, UIElementType.SCREEN_TITLE, "PAUSED");
					ui_manager[2].ui_element[id].display_string2 = GetWorldName(wave_num) + " - WAVE " + GetWaveNumName(wave_num);

					player_manager.SaveHealth();

					pos.y += 110;
					menu_ui[0] = ui_manager[2].CreateUIElement(pos, 7000, UIElementType.MEDIUM_MENU_ITEM, "RESUME");
					menu_rect[0] = RectButtonLarge(pos);
					pos.y += MENU_SPACING_LARGE;
					menu_ui[1] = ui_manager[2].CreateUIElement(pos, 7000, UIElementType.MEDIUM_MENU_ITEM, "OPTIONS");
					menu_rect[1] = RectButtonLarge(pos);
					pos.y += MENU_SPACING_LARGE;
					menu_ui[2] = ui_manager[2].CreateUIElement(pos, 7000, UIElementType.MEDIUM_MENU_ITEM, "UPGRADES");
					menu_rect[2] = RectButtonLarge(pos);
					pos.y += MENU_SPACING_LARGE;
					menu_ui[3] = ui_manager[2].CreateUIElement(pos, 7000, UIElementType.MEDIUM_MENU_ITEM, "QUIT");
					menu_rect[3] = RectButtonLarge(pos);
					// -1 means no row is selected until input picks one.
					pause_selection = -1;
				}
				pause_state = 1;
				break;
			case 1:
				// Spends one frame here so pause_timer starts from zero after the menu exists.
				pause_state = 2;
				pause_timer = 0.0f;
				break;
			case 2:
				// Ignores input for 0.5 s after the menu appears.
				if(pause_timer > 0.5f) {
				    // Maps the four named points to rows 0 to 3, then takes the row under the
				    // pointer as the selection.
				    if(PSPhoneSlided == true){
						UpdatePauseSelect("PAUSE_RESUME_MP", 0);
						UpdatePauseSelect("PAUSE_OPTIONS_MP", 1);
						UpdatePauseSelect("PAUSE_UNLOCKS_MP", 2);
						UpdatePauseSelect("PAUSE_QUIT_MP", 3);
						pause_selection = menu_selection;
					}
					UpdatePauseSelection(4, 2);					
					// stick_pause set to 1 forces RESUME and counts as a press, so it resumes at
					// once.
					if(stick_pause == 1) {
						pause_selection = 0;
					}
					if(PressedBack()) {
						ClosePauseMenu();
					}
					if(PressedEnter() == true || stick_pause == 1) {
						HighlightSelection(4, 2, pause_selection);
						switch(pause_selection) {
						case 0:
							ClosePauseMenu();
							break;
						// Saves sub_state into old_sub_state before zeroing it, and sets
						// ingame_options, so the options screen is entered from gameplay with the
						// earlier sub-state kept.
						case 1:
							ingame_options = true;
							ui_manager[2].DestroyAll();
							audio.PlayCueUI(35);
							next_game_state = GameState.GS_OPTIONS;
							old_sub_state = sub_state;
							sub_state = 0;
							setGOPos("OPTIONS_DONE_MP");
							FlurryAndroid.logEvent ("gameplay_options_pressed");
							if(Debug.isDebugBuild == true)
								Debug.Log("Flurry: gameplay_options_pressed");	
							break;
						case 2:
							ingame_options = true;
							ui_manager[2].DestroyAll();
							audio.PlayCueUI(35);
							next_game_state = GameState.GS_UNLOCKS;
							old_sub_state = sub_state;
							sub_state = 0;
							setGOPos("DONE_MP");
							
							FlurryAndroid.logEvent ("gameplay_upgrades_pressed");
							if(Debug.isDebugBuild == true)
								Debug.Log("Flurry: gameplay_upgrades_pressed");	
							break;
						// Swaps the pause menu for a YES/NO quit prompt in pause_state 3, focused
						// on NO, with the same 0.4 s Enter delay that TryToUnlock uses.
						case 3:
							pause_state = 3;
							ui_manager[2].DestroyAll();
							pos.y -= MENU_SPACING_LARGE;
							ui_manager[2].CreateUIElement(pos, 7500, UIElementType.SMALL_POPUP, "CONFIRM QUIT");
							pos.y += MENU_SPACING_LARGE;
							menu_ui[0] = ui_manager[2].CreateUIElement(pos, 7500, UIElementType.MEDIUM_MENU_ITEM, "YES");
							menu_rect[0] = RectButtonLarge(pos);
							pos.y += MENU_SPACING_LARGE;
							menu_ui[1] = ui_manager[2].CreateUIElement(pos, 7500, UIElementType.MEDIUM_MENU_ITEM, "NO");
							menu_rect[1] = RectButtonLarge(pos);
							pause_selection = -1;
							setGOPos("PAUSE_NO_MP");
						
							FlurryAndroid.logEvent ("gameplay_quit_pressed");
							if(Debug.isDebugBuild == true)
								Debug.Log("Flurry: gameplay_quit_pressed");
							time = Time.realtimeSinceStartup + 0.4f;
							
							audio.PlayCueUI(35);
							break;
						}
					}
				}
				break;
			// Back and NO both return to state 0, which rebuilds the pause menu on the next frame;
			// YES moves to state 4.
			case 3:
				if(PressedBack()) {
					audio.PlayCueUI(35);
					pause_state = 0;
					ui_manager[2].DestroyAll();
					setGOPos("PAUSE_QUIT_MP");
					
					FlurryAndroid.logEvent ("gameplay_quit_canceled");
					if(Debug.isDebugBuild == true)
						Debug.Log("Flurry: gameplay_quit_canceled");	
				}
				if(PSPhoneSlided == true){
					UpdatePauseSelect("PAUSE_YES_MP", 0);
					UpdatePauseSelect("PAUSE_NO_MP", 1);
					pause_selection = menu_selection;
				}
				UpdatePauseSelection(2, 2);

				if(time < Time.realtimeSinceStartup && PressedEnter() == true) {
					HighlightSelection(2, 2, pause_selection);
					switch(pause_selection) {
					case 0:
						audio.PlayCueUI(35);
						pause_state = 4;
						setGOPos("PLAY_MP");
					
						FlurryAndroid.logEvent ("gameplay_quit_confirmed");
						if(Debug.isDebugBuild == true)
							Debug.Log("Flurry: gameplay_quit_confirmed");
						break;
					case 1:
						audio.PlayCueUI(35);
						pause_state = 0;
						ui_manager[2].DestroyAll();
						setGOPos("PAUSE_QUIT_MP");
					
						FlurryAndroid.logEvent ("gameplay_quit_canceled");
						if(Debug.isDebugBuild == true)
							Debug.Log("Flurry: gameplay_quit_canceled");	
						break;
					}
				}
				break;
			// Adds the pending bonus to the score and clears it, then updates chapter score,
			// achievements and lifetime score before SaveStats, so the saved stats include this
			// run. GoToMenu then resets pause_state and paused.
			case 4:
				AddScoreNoBonus(score_bonus);
				score_bonus = 0;
				ChapterScoreUpdate(GetModeNum(wave_num), score_chapter);
				achievements.AchieveVariety(14, 0);
				achievements.AchieveMax(15, score_total);
				AddToLifetimeScore();
				SaveStats();
				GoToMenu();
				overlay_victory_pulse = 1.5f;

				// try to sync incremental achievements when game is paused or player dies
				PlayGameServicesConnect.syncIncrementals();
				break;
			}
			// All three UI layers update every frame, whatever the state.
			ui_manager[0].Update(true);
			ui_manager[1].Update(true);
			ui_manager[2].Update(true);
			
		}
		
		/// <summary>
		/// Clears paused and sets pause_state back to 0 so the next pause rebuilds the menu from
		/// scratch.
		/// </summary>
		private void ClosePauseMenu() {
			audio.PlayCueUI(35);
			pause_state = 0;
			paused = false;
			ui_manager[2].DestroyAll();
						
			FlurryAndroid.logEvent ("gameplay_resume");
			if(Debug.isDebugBuild == true)
				Debug.Log("Flurry: gameplay_resume");
		}
		
		/// <summary>
		/// Game-over counterpart of PauseMenu, running the same state sequence on ui_manager[2].
		/// The best-score lines use the dark or hyper records when hyper_mode is set.
		/// </summary>
		public void DeathMenu() {
			overlay_victory_pulse = 1.5f;

			Vector2 pos = SCREEN_CENTER;

			pause_timer += FRAMETIME_ACTUAL;
			switch(pause_state) {
			case 0:
				pos -= Vector2.up * 300.0f;
				int id = ui_manager[2].CreateUIElement(pos, 7000, UIElementType.SCREEN_TITLE, "GAME OVER");
				pos.y += 110;
				id = ui_manager[2].CreateUIElement(pos, 7000, UIElementType.BIG_POPUP, ConvertToScore (score_total));
				ui_manager[2].ui_element[id].display_string3 = "FINAL SCORE";
				ui_manager[2].ui_element[id].display_string2 = "BEST - " + ConvertToScore (hyper_mode? high_score_dark : high_score_normal);
				pos.y += 130;
				id = ui_manager[2].CreateUIElement(pos, 7000, UIElementType.MEDIUM_POPUP, ConvertToScore (score_chapter));
				ui_manager[2].ui_element[id].display_string2 = GetWorldName(wave_num) + " SCORE";
				ui_manager[2].ui_element[id].display_string3 = "BEST - " + ConvertToScore (hyper_mode? stats[GetModeNum(wave_num)].high_score_hyper : stats[GetModeNum(wave_num)].high_score);
				
				player_manager.SaveHealth();
				
				pos.y += 110;
				menu_ui[0] = ui_manager[2].CreateUIElement(pos, 7000, UIElementType.MEDIUM_MENU_ITEM, "CONTINUE");
				menu_rect[0] = RectButtonLarge(pos);
				pos.y += MENU_SPACING_LARGE;
				menu_ui[1] = ui_manager[2].CreateUIElement(pos, 7000, UIElementType.MEDIUM_MENU_ITEM, "RECONFIGURE");
				// RECONFIGURE works only when the upgrade screen is unlocked and no tutorial is
				// forced. The same flag greys the row and disables its point.
				bool unlocked = upgrade_screen_unlocked && tutorial_force == false;
				mousePoints["OVER_RECON_MP"].enabled = unlocked;
				ui_manager[2].ui_element[menu_ui[1]].unlocked = unlocked;
				// With RECONFIGURE locked, the down action on CONTINUE goes straight to QUIT,
				// skipping it.
				if(upgrade_screen_unlocked == false || tutorial_force == true) {
					addActionMP("OVER_CONT_MP", "OVER_QUIT_MP", new ActionDir(MouseTabControlPoint.addDownAction));
				} else {
					addActionMP("OVER_CONT_MP", "OVER_RECON_MP", new ActionDir(MouseTabControlPoint.addDownAction));
					addActionMP("OVER_RECON_MP", "OVER_QUIT_MP", new ActionDir(MouseTabControlPoint.addDownAction));
				}
				menu_rect[1] = RectButtonLarge(pos);
				pos.y += MENU_SPACING_LARGE;
				menu_ui[2] = ui_manager[2].CreateUIElement(pos, 7000, UIElementType.MEDIUM_MENU_ITEM, "QUIT");
				menu_rect[2] = RectButtonLarge(pos);

				// The crystal icon is row 3, set apart to the right; UpdatePauseSelection is given
				// 4 rows so it can be reached.
				pos = SCREEN_CENTER - Vector2.up * 190 + Vector2.right * 350;
				menu_ui[3] = ui_manager[2].CreateUIElement(pos, 7500, UIElementType.MENU_CRYSTAL);
				menu_rect[3] = RectButtonIcon(pos);
				
				pause_selection = -1;
				setGOPos("OVER_CONT_MP");
				pause_state = 1;
				break;
			case 1:
				pause_timer = 0.0f;
				pause_state = 2;
				break;
			case 2:
				// Same 0.5 s input delay as the pause menu.
				if(pause_timer > 0.5f) {
				    if(PSPhoneSlided == true){
						UpdatePauseSelect("OVER_CONT_MP", 0);
						UpdatePauseSelect("OVER_RECON_MP", 1);
						UpdatePauseSelect("OVER_QUIT_MP", 2);
						pause_selection = menu_selection;
					}
					UpdatePauseSelection(4, 2);
					
					if(PressedEnter() == true) {
						HighlightSelection(4, 2, pause_selection);
						switch(pause_selection) {
						// CONTINUE and RECONFIGURE both trim overspent upgrades first and differ
						// only in re_upgrade. pause_state returns to 0 so the next game over
						// rebuilds this menu.
						case 0:
							FixUpgradeOverage();
							re_upgrade = false;
							sub_state = 1;
							ui_manager[2].DestroyAll();
							pause_state = 0;
							break;
						case 1:
							FixUpgradeOverage();
							re_upgrade = true;
							sub_state = 1;
							ui_manager[2].DestroyAll();
							pause_state = 0;
							break;
						// QUIT goes to state 4, which passes control to the quit confirmation.
						case 2:
							ui_manager[2].DestroyAll();
							pause_state = 4;	
							setGOPos("PLAY_MP");
							audio.PlayCueUI(35);
							break;
						// Selecting the crystal row does nothing here.
						case 3:
							break;
						}
					}
				}
				break;
			case 3:
				UpdatePauseSelection(2, 2);
				
				if(PressedEnter() == true) {
					HighlightSelection(2, 2, pause_selection);
					switch(pause_selection) {
					case 0:
						audio.PlayCueUI(35);
						pause_state = 4;
						break;
					case 1:
						audio.PlayCueUI(35);						
						pause_state = 0;
						ui_manager[2].DestroyAll();
						break;
					}
				}
				break;
			// Leaves the death menu for the confirmation screen: pause_state resets to 0 so that
			// screen builds its UI first, and clearing death_menu_active hands control to it.
			case 4:
				death_menu_active = false;
				pause_state = 0;
				// Called in the same frame so the confirmation UI is built at once.
				DrawQuitConfirmation();
				break;
			}
		}
		
		/// <summary>
		/// Confirmation entered from DeathMenu, with its own use of pause_state: 0 builds, 1 reads
		/// input, 2 quits and 3 returns to the game-over menu.
		/// </summary>
		public void DrawQuitConfirmation() {
			switch(pause_state) {
			case 0:
				Vector2 pos = SCREEN_CENTER;
				pos -= Vector2.up * 150;
				int id = ui_manager[2].CreateUIElement(pos, 7000, UIElementType.SCREEN_TITLE, "QUIT AND LOSE PROGRESS?");
				pos.y += MENU_SPACING_LARGE;
				menu_ui[0] = ui_manager[2].CreateUIElement(pos, 7000, UIElementType.MEDIUM_MENU_ITEM, "YES");
				menu_rect[0] = RectButtonLarge(pos);
				pos.y += MENU_SPACING_LARGE;
				menu_ui[1] = ui_manager[2].CreateUIElement(pos, 7000, UIElementType.MEDIUM_MENU_ITEM, "NO");
				menu_rect[1] = RectButtonLarge(pos);
				
				setGOPos("OVER_YES_MP");
				pause_state = 1;
				break;
			case 1:
				// The YES/NO points are mapped every frame, with no PSPhoneSlided check.
				UpdatePauseSelect("OVER_YES_MP", 0);
				UpdatePauseSelect("OVER_NO_MP", 1);
				pause_selection = menu_selection;
				
				// pause_timer is neither advanced nor reset here, so this test uses the value
				// DeathMenu left.
				if(pause_timer > 0.5f) {
					UpdatePauseSelection(2, 2);
					if(PressedEnter() == true) {
						HighlightSelection(2, 2, pause_selection);
						switch(pause_selection) {
						case 0:
							pause_state = 2;
							break;
						case 1:
							pause_state = 3;
							break;
						}
					}
				} 
				break;
			// YES goes to the main menu through GoToMenu; unlike PauseMenu's quit, it banks no
			// bonus and saves no stats.
			case 2:
				death_menu_active = true;
				pause_state = 0;
				GoToMenu();
				break;
			// NO restores the death menu, and calling DeathMenu with pause_state 0 rebuilds its UI
			// in this frame.
			case 3:
				death_menu_active = true;
				pause_state = 0;
				ui_manager[2].DestroyAll();
				DeathMenu();
				break;
			}
		}
		
		/// <summary>
		/// Removes upgrade levels until player 0's spending fits GetUpgradePoints, then stores the
		/// difference as unspent points. Passes run from the top level down, and slots from last to
		/// first. A slot lowered from 4 to 3 can be lowered again in the next pass if overage is
		/// still positive. If spending already fits, nothing is removed and upgrade_points is set
		/// to the leftover, for example 10000 available minus 8000 spent gives 2000.
		/// </summary>
		public void FixUpgradeOverage() {
			// Resets the base that GetTempUpgradeCost measures from.
			temp_upgrade_value = 0;
			
			Player p = player_manager.player[0];
			
			int overage = p.UpgradeSpent() - GetUpgradePoints();
			for (int u_level = 3; u_level >=0; u_level--){
				for(int u = MAX_UPGRADES - 1; u >= 0; --u) {
					if(overage > 0 && p.upgrade[u] == (u_level + 1)) {
						p.upgrade[u] -= 1;
						// Refunds the price of the level just removed. If 2000 over and the refund
						// is 3500, overage becomes -1500, giving 1500 points.
						overage -= p.UpgradeCostLevel(u, u_level);
					}
				}
			}
			// overage is zero or negative here, so its negation is the refund still
			// unassigned.
			p.upgrade_points = - overage;
		}
		
		/// <summary>
		/// Same as GoToMenu except that this sets ingame_options to false, while GoToMenu clears
		/// tutorial_force and ui_manager[1].
		/// </summary>
		public void ReturnToMenu() {
			ingame_options = false;
			ResetUI();
			border_fade_out = true;
			pause_state = 0;
			paused = false;
			next_game_state = GameState.GS_MAIN_MENU;
			sub_state = 0;
			ResetGameplay();
		}
		
		public void GoToMenu() {
			tutorial_force = false;
			ui_manager[1].DestroyAll();
			ResetUI();
			border_fade_out = true;
			pause_state = 0;
			paused = false;
			next_game_state = GameState.GS_MAIN_MENU;
			sub_state = 0;
			ResetGameplay();
		}
		
		public bool StoryWave() {
			return StoryWave(wave_num);
		}
		/// <summary>
		/// Only waves 1, 61, 101 and 151 count.
		/// </summary>
		public bool StoryWave(int wave) {
			if(wave == 1 || wave == 61 || wave == 101 || wave == 151)
				return true;
			return false;
		}
		public bool ScoreAttack() {
			return ScoreAttack(wave_num);
		}
		/// <summary>
		/// True for waves strictly between 60 and 100, and above 150.
		/// </summary>
		public bool ScoreAttack(int wave) {
			if((wave > 60 && wave < 100) || wave > 150)
				return true;
			return false;
		}
		public bool BonusWave() {
			return BonusWave(wave_num);
		}
		/// <summary>
		/// A wave on a multiple of 10 is a bonus wave unless it is also listed as a final wave.
		/// </summary>
		public bool BonusWave(int wave) {
			// Wave 20 is a bonus wave; wave 30 is not, because FinalWave lists it.
			if(wave%10 == 0 && !FinalWave(wave))
				return true;
			return false;
		}
		public bool PowerupWave() {
			return PowerupWave(wave_num);
		}
		/// <summary>
		/// Outside hyper mode there are never power-up waves. In hyper mode every fifth wave (1, 6,
		/// 11...) counts, except those that start a block of ten.
		/// </summary>
		public bool PowerupWave(int wave) {
			if(hyper_mode == true) {
				// This matches waves 6, 16 and 26, but not 1, 11 or 21.
				if(wave%5 == 1 && wave%10 != 1)
					return true;
				return false;
			}
			return false;
		}
		
		public bool UpgradeWave() {
			return UpgradeWave(wave_num);
		}
		
		/// <summary>
		/// Hyper mode grants upgrades only at the start of each block of ten; normal mode grants
		/// them every fifth wave, 1, 6, 11 and so on.
		/// </summary>
		public bool UpgradeWave(int wave) {
			if(hyper_mode == true) {
				if(wave%10 == 1)
					return true;
				return false;
			}
			if(wave%5 == 1)
				return true;
			return false;
		}
		
		public bool FinalWave() {
			return FinalWave(wave_num);
		}
		
		/// <summary>
		/// Only the six listed waves are final.
		/// </summary>
		public bool FinalWave(int wave) {
			if(wave == 30 || wave == 60 || wave == 90 || wave == 100 || wave == 130 || wave == 160)
				return true;
			return false;
		}
		
		/// <summary>
		/// Drops an orb within 50 units vertically of the arena centre. The horizontal spread grows
		/// with state_timer: the half-width is 100 + 200 * state_timer, so 0.5 gives ±200.
		/// </summary>
		public void DropOrb() {
			Vector2 drop = Vector2.up * (ARENA_CENTER.y + UnityEngine.Random.Range(-50.0f, 50.0f));
			drop += Vector2.right * (ARENA_CENTER.x + UnityEngine.Random.Range(-100.0f + state_timer * -200.0f, 100.0f + state_timer *  200.0f));
			int orb = item_manager.CreateItem(drop, ItemType.ORB);
			// CreateItem returns -1 when no orb is made, so the flip is applied only to a real
			// item.
			if(orb > -1) {
				item_manager.item[orb].flipped = !item_manager.item[orb].flipped;
			}
		}
		
		/// <summary>
		/// The camera and alternate_frame update even while paused; the starfield and pulse freeze.
		/// </summary>
		public void BackgroundUpdate() {
			camera.Update();
			alternate_frame = !alternate_frame;
			if(paused == false) {
				StarfieldUpdate();
				
				// Wrapping at DEGREES_360 keeps pulse bounded, and the sine maps it into pulse_out
				// between 0 and 1.
				pulse = ((pulse + FRAMETIME_MINIMUM) % DEGREES_360);
				pulse_out = 0.5f + 0.5f * Mathf.Sin(pulse);
			}
		}
		
		/// <summary>
		/// Picks a colour theme from the mode number, with unknown modes falling back to mode 0's
		/// theme. It sets hue, saturation and value for that theme and derives the UI colours from
		/// them.
		/// </summary>
		public void UpdateUIColors() {
			int theme = old_color;
			switch(GetModeNum()) {
				case 0:
					theme = 3;
					break;
				case 1:
					theme = 0;
					break;
				case 2:
					theme = 5;
					break;
				case 3:
					theme = 2;
					break;
				case 4:
					theme = 1;
					break;
				case 5:
					theme = 4;
					break;
				default:
					theme = 3;
					break;
			}
			// Resets brightness_overload to 1 each time the theme is applied.
			brightness_overload = 1.0f;
			switch(theme) {
			case 0:
				bg_hue = 0.000f;
				bg_hue_hi = 0.160f;
				bg_saturation = 1.000f;
				bg_value = 0.950f;
				break;
			case 1:
				bg_hue = 0.0f;
				bg_hue_hi = 0.55f;
				bg_saturation = 1.0f;
				bg_value = 1.0f;
				break;
			case 2:
				bg_hue = 0.58f;
				bg_hue_hi = 0.41f;
				bg_saturation = 1.000f;
				bg_value = 0.95f;
				break;
			case 3:
				bg_hue = 0.67f;
				bg_hue_hi = 0.83f;
				bg_saturation = 1.000f;
				bg_value = 1.05f;
				break;
			case 4:
				bg_hue = 0.06f;
				bg_hue_hi = 0.60f;
				bg_saturation = 1.050f;
				bg_value = 0.60f;
				break;
			case 5:
				bg_hue = 0.78f;
				bg_hue_hi = 0.06f;
				bg_saturation = 0.90f;
				bg_value = 0.95f;
				break;
			}
			// Hyper mode makes backdrops and outlines grey, with saturation 0 and values from 0 to
			// 0.46, and keeps colour only in the highlights.
			if(hyper_mode == true) {
				brighten = false;
				bg_saturation = 0.00f;
				C_ui_backdrop0 = HSBColor.ConvertToColorBrighten(bg_hue, 0.00f, 0.00f, brighten);
				C_ui_backdrop1 = HSBColor.ConvertToColorBrighten(bg_hue, 0.00f, 0.12f, brighten);
				C_ui_backdrop2 = HSBColor.ConvertToColorBrighten(bg_hue, 0.00f, 0.24f, brighten);
				C_ui_outline1 = HSBColor.ConvertToColorBrighten(bg_hue, 0.00f, 0.35f, brighten);
				C_ui_outline2 = HSBColor.ConvertToColorBrighten(bg_hue, 0.00f, 0.46f, brighten);
				C_ui_highlight1 = HSBColor.ConvertToColorBrighten(bg_hue, 0.95f, 0.90f, brighten);
				C_ui_highlight2 = HSBColor.ConvertToColorBrighten(bg_hue, 0.75f, 1.00f, brighten);
			} else {
				brighten = true;
				// Backdrop to outline layers step value from 26% to 90% of bg_value while
				// saturation tapers; highlights use the second hue, bg_hue_hi.
				C_ui_backdrop0 = HSBColor.ConvertToColorBrighten(bg_hue, bg_saturation * 1.10f, bg_value * 0.26f, brighten);
				C_ui_backdrop1 = HSBColor.ConvertToColorBrighten(bg_hue, bg_saturation * 1.05f, bg_value * 0.44f, brighten);
				C_ui_backdrop2 = HSBColor.ConvertToColorBrighten(bg_hue, bg_saturation * 1.00f, bg_value * 0.62f, brighten);
				C_ui_outline1 = HSBColor.ConvertToColorBrighten(bg_hue, bg_saturation * 0.90f, bg_value * 0.81f, brighten);
				C_ui_outline2 = HSBColor.ConvertToColorBrighten(bg_hue, bg_saturation * 0.80f, bg_value * 0.90f, brighten);
				C_ui_highlight1 = HSBColor.ConvertToColorBrighten(bg_hue_hi, 0.75f, 0.98f, brighten);
				C_ui_highlight2 = HSBColor.ConvertToColorBrighten(bg_hue_hi, 0.55f, 1.00f, brighten);
				
			}
		}
		
		/// <summary>
		/// Allocates the star arrays, so it must run before StarfieldUpdate. Stars spread ±1000
		/// around the arena centre.
		/// </summary>
		public void StarfieldInit() {
			star_pos = new Vector2[NUM_STARS];
			star_speed = new float[NUM_STARS];
			for(int i = 0; i < NUM_STARS; i++) {
				star_pos[i].x = ARENA_CENTER.x + UnityEngine.Random.Range(-1000.0f, 1000.0f);
				star_pos[i].y = StarfieldY();
				star_speed[i] = UnityEngine.Random.Range(star_speed_min, star_speed_max);
			}
		}
		
		public void StarfieldUpdate() {
			// Story state speeds stars up by 1.5, and hyper mode reverses them at 1.5; both
			// together give -2.25 times FRAMETIME_RATIO.
			float speed_scale = FRAMETIME_RATIO * 
					((game_state == GameState.GS_STORY) ? 1.5f : 1.0f) * ((hyper_mode == true)? -1.5f : 1.0f);
			for(int i = 0; i < NUM_STARS; i++) {
				star_pos[i].x += star_speed[i] * speed_scale;
				// A star leaving either edge reappears on the opposite edge with a new height and
				// speed, so wrapping works in both directions of travel.
				if(star_pos[i].x < ARENA_CENTER.x - 1000) {
					star_pos[i].x = ARENA_CENTER.x + 1000.0f;
					star_pos[i].y = StarfieldY();
					star_speed[i] = UnityEngine.Random.Range(star_speed_min, star_speed_max);
				} else if(star_pos[i].x > ARENA_CENTER.x + 1000) {
					star_pos[i].x = ARENA_CENTER.x - 1000.0f;
					star_pos[i].y = StarfieldY();
					star_speed[i] = UnityEngine.Random.Range(star_speed_min, star_speed_max);
				}
			}
		}
		
		/// <summary>
		/// Cubing a value in [-1, 1] keeps its sign and pulls it toward 0, so stars gather near the
		/// centre line; 0.5 becomes 0.125.
		/// </summary>
		public float StarfieldY() {
			float r = UnityEngine.Random.Range(-1.0f, 1.0f);
			r = r*r*r;
			return ARENA_CENTER.y + r * STAR_RANGE_Y;
		}
		
		public bool isPSPhoneSlided(){
			return PSPhoneSlided;
		}

        /// <summary>
        /// True only when movement is set to buttons.
        /// </summary>
        public bool isGamePad() {
            return control_options.move_type == MoveInputType.BUTTONS;
        }
        
		/// <summary>
		/// range 0 gives the red shade and 1 the yellow; Color.Lerp clamps values outside 0 to 1.
		/// </summary>
		public Color EnemyColor0(float range) {
			return Color.Lerp(C_enemy_red0, C_enemy_yellow0, range);
		}
		
		public Color EnemyColor1(float range) {
			return Color.Lerp(C_enemy_red1, C_enemy_yellow1, range);
		}
		
		public Color EnemyColor2(float range) {
			return Color.Lerp(C_enemy_red2, C_enemy_yellow2, range);
		}
		
		public Color EnemyColor3(float range) {
			return Color.Lerp(C_enemy_red3, C_enemy_yellow3, range);
		}
		/// <summary>
		/// The Alt variants blend from the same reds toward blue instead.
		/// </summary>
		public Color EnemyColor0Alt(float range) {
			return Color.Lerp(C_enemy_red0, C_enemy_blue0, range);
		}
		
		public Color EnemyColor1Alt(float range) {
			return Color.Lerp(C_enemy_red1, C_enemy_blue1, range);
		}
		
		public Color EnemyColor2Alt(float range) {
			return Color.Lerp(C_enemy_red2, C_enemy_blue2, range);
		}
		
		public Color EnemyColor3Alt(float range) {
			return Color.Lerp(C_enemy_red3, C_enemy_blue3, range);
		}
		
		/// <summary>
		/// The second argument is true only for hyper mode in the gameplay state.
		/// </summary>
		public void PlayMusicTrack(int track) {
			audio.PlayMusic(track, hyper_mode && game_state == GameState.GS_GAMEPLAY);
		}
		
		/// <summary>
		/// Zeroes all ten sound counters listed here, and no others.
		/// </summary>
		public void ResetSoundCounts() {
			sound_spawn = 0;
			sound_mega_spawn = 0;
			sound_hit = 0;
			sound_shield = 0;
			sound_deflect = 0;
			sound_small_explode = 0;
			sound_flip = 0;
			sound_ammo = 0;
			sound_super_full = 0;
			sound_warp = 0;
		}
		
	}
}
