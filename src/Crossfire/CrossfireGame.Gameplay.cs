/*
 * Runs gameplay one frame at a time as a state machine on sub_state. Setup (0 or 1) leads to the
 * pre-wave upgrade and tutorial step (8), then wave spawning (2) and live play (3). A cleared wave
 * goes to wave complete (4), which returns to 2, or on a chapter's final wave goes to the victory
 * menu (9) or victory dancing (6); a death goes to game over (5) and then the death menu (7).
 * While paused, the frame instead drives tutorial screens, the upgrade shop or the pause menu.
 * Manager updates follow the switch only when unpaused, while sorting runs on every frame.
 */
using UnityEngine;

namespace Crossfire {
	public partial class CrossfireGame {

		public void GameplayUpdate() {
			
			// Popups are placed from this per-frame copy; case 2 moves it 100 units up for its
			// banners, and the wave-complete path sets it back before placing its bonus rows.
			Vector2 screenCenter = SCREEN_CENTER;
			
			if (!paused) {
				// state_timer only advances while unpaused, so every timed wait below (2 s, 5 s)
				// freezes during pauses and tutorials.
				state_timer += FRAMETIME_ACTUAL;
				switch (sub_state) {
					case 0:
					case 1:
						player_manager.CreatePlayers(ARENA_CENTER);
						
						// Score comes back from saved_score, which case 2 snapshots before each
						// wave, so a restart resumes from the score at the start of the last wave
						// played.
						start_wave = wave_num;
						score_total = saved_score;
						
						// Stays -1 until a death stores the row accelerator in it.
						dead_acc = -1;
						
						// A fresh run resets the score; carrying on into the next chapter restores
						// the stored meter and starts a new chapter score instead.
						if (!next_chapter) {
							ResetScore();
						}
						else {
							player_manager.RestoreMeter();
							next_chapter = false;
							score_chapter = 0;
						}
						
						// Until the upgrade screen is unlocked, every tutorial flag is cleared so
						// the hints replay. Otherwise, from wave 11 or in hyper mode, used_super =
						// 1 suppresses the wave 13 superfire tutorial.
						if (!upgrade_screen_unlocked || tutorial_force) {
							double_tap_count = 0;
							swipe_count = 0;
							used_warp = false;
							tutorial_superfire = false;
							used_warp2 = 0;
							used_super = 0;
							wave7_hint = false;
							tutorial_force = true;
						}
						else if (wave_num >= 11 || hyper_mode) {
							used_super = 1;
						}
						
						time_bomb = 0.0f;
						state_timer = 0.0f;
						
						spawn_manager.ResetUFO(true);
						
						if (!hyper_mode) {
							// Integer division rounds back to the first wave of a block of 5, or
							// of 10 in hyper mode: wave 8 gives (7/5)*5+1 = 6, hyper wave 17 gives
							// (16/10)*10+1 = 11.
							wave_num = ((((wave_num - 1) / 5) * 5) + 1);
						}
						else {
							wave_num = ((((wave_num - 1) / 10) * 10) + 1);
						}
						
						// Arms the no-antishield streak flag, which the wave-complete path counts
						// and then re-arms.
						if (StoryWave()) {
							ach_no_antishield = true;
						}
						
						// Goes to 8 rather than 2, so the upgrade and tutorial step runs before
						// the first wave spawns.
						sub_state = 8;
						PlayGameplayMusic();
						
						break;
					case 8:
						// re_upgrade is only set true further down, so this check sees whatever
						// value it had before this pass.
						if (upgrade_screen_unlocked && !auto_upgrade && !tutorial_force) {
							if (re_upgrade && UpgradeWave(wave_num)) {
								pause_state = 0;
								pause_shop = true;
								paused = true;
							}
						}
						else {
							// Without the shop, upgrade points are spent automatically and health
							// is reset; if the upgrade screen is still locked the intro tutorial
							// is forced.
							UpgradeFill(player_manager.player[0]);
							player_manager.SetHealth();
							if (!upgrade_screen_unlocked) {
								tutorial_force = true;
							}
						}
						
						if (tutorial_force) {
							// Tutorials live in ui_manager[2]; special2 selects which tutorial is
							// drawn, and tutorial_screen_type mirrors it for the paused branch
							// that dismisses it.
							int ui_element = ui_manager[2].CreateUIElement(SCREEN_CENTER, 9000, UIElementType.TUTORIAL);
							ui_manager[2].ui_element[ui_element].special2 = 0; //tutorial type 0
							
							tutorial_screen_type = 0;
							
							paused = true;
							tutorial_screen = true;
							tutorial_superfire = false;
							pause_timer = 0;
						}
						
						re_upgrade = true;
						
						// If this pass paused the game, case 2 waits until the shop or tutorial is
						// closed, since the switch only runs while unpaused.
						sub_state = 2;
						
						break;
					case 2:
						
						if (Debug.isDebugBuild) { Debug.Log("GAMEPLAY: Wave Spawning"); }
						
						// Puts the UI atlas material back on the render layer if anything swapped
						// it out.
						if (game_manager.render_layer_script.material != ui_manager[1].origAtlasMat) {
							game_manager.render_layer_script.SetMaterial(ui_manager[1].origAtlasMat);
						}
						
						wave_timer = 0.0f;
						hit_count = 0;
						// Snapshot used by case 0/1 when the wave is restarted.
						saved_score = score_total;
						spawn_manager.SpawnNextWave(wave_num);
						// Moving to 3 here makes this case run exactly once per wave.
						sub_state = 3;
						
						// Upgrade waves also respawn the players at the arena centre.
						if (UpgradeWave(wave_num)) {
							player_manager.RespawnPlayers(ARENA_CENTER);
						}
						
						// Clears any bonus rows and wave banners still showing from the previous
						// wave-complete screen.
						ui_manager[1].DestroyType(UIElementType.ROUND_BONUS);
						ui_manager[1].DestroyType(UIElementType.BIG_POPUP);
						
						screenCenter = SCREEN_CENTER + Vector2.up * 100.0f;
						
						if (BonusWave()) {
							int ui_element = ui_manager[1].CreateUIElement(screenCenter, 4000, UIElementType.MEDIUM_POPUP, "BONUS WAVE!");
							// CreateUIElement returns -1 when no element was made, so the fields
							// are only set on a valid index.
							if (ui_element > -1) {
								ui_manager[1].ui_element[ui_element].death_timer = 2;
								ui_manager[1].ui_element[ui_element].flash = true;
							}
						}
						else if (FinalWave()) {
							int ui_element = ui_manager[1].CreateUIElement(screenCenter, 4000, UIElementType.MEDIUM_POPUP, "FINAL WAVE!");
							if (ui_element > -1) {
								ui_manager[1].ui_element[ui_element].display_string2 = GetWorldName(wave_num);
								ui_manager[1].ui_element[ui_element].death_timer = 2;
								ui_manager[1].ui_element[ui_element].flash = true;
							}
						}
						
						UnlockWaveStart();
						
						//SAVE STATS FIRST!
						if (Debug.isDebugBuild) { Debug.Log("Saving stats before wave start"); }
						// Stats are written before play begins, so the run up to this wave is
						// already on disk.
						SaveStats();
						if (Debug.isDebugBuild) { Debug.Log("Stats saved before wave start"); }
						
						break;
					case 3:
						// The pause keys, the gamepad's pause and the on-screen pause button.
						if (PressedPause())
							PauseGame();
						// wave_timer drives the speed bonus and the wave 7 hint timing.
						wave_timer += FRAMETIME_ACTUAL;
						
						// On waves 1 and 2, warp gestures are counted. swipe_vert_frames counts
						// consecutive swipe frames, so a held swipe adds to swipe_count only on
						// its first frame. After two taps or two swipes, the warp tutorial (type
						// 3) is shown once.
						if (wave_num < 3) {
							if (touch.double_tap) {
								double_tap_count++;
							}
							if (touch.swipe_vert) {
								swipe_vert_frames++;
							}
							else {
								swipe_vert_frames = 0;
							}
							if (swipe_vert_frames == 1) {
								swipe_count++;
							}
							if (!used_warp) {
								if (double_tap_count > 1 || swipe_count > 1) {
									used_warp = true;
									int ui_element = ui_manager[2].CreateUIElement(SCREEN_CENTER, 9000, UIElementType.TUTORIAL);
									ui_manager[2].ui_element[ui_element].special2 = 3; //tutorial type 3
									tutorial_screen_type = 3;
									paused = true;
									tutorial_screen = true;
									pause_timer = 0;
								}
							}
						}
						else if (wave_num == 3) {
							// If the warp tutorial never fired on waves 1–2, wave 3 shows a
							// 5-second reminder popup instead.
							if (!used_warp) {
								used_warp = true;
								int ui_element = ui_manager[1].CreateUIElement(screenCenter, 4000, UIElementType.MEDIUM_POPUP, "WARP TO COLLECT GEMS");
								if (ui_element > -1) {
									ui_manager[1].ui_element[ui_element].death_timer = 5;
									ui_manager[1].ui_element[ui_element].flash = true;
									ui_manager[1].ui_element[ui_element].display_string2 = "REMINDER";
								}
							}
						}
						else if (wave_num == 4) {
							// Setting used_warp2 to 3 makes the wave 4 warp tutorial show only
							// once.
							if (used_warp2 < 3) {
								used_warp2 = 3;
								int ui_element = ui_manager[2].CreateUIElement(SCREEN_CENTER, 9000, UIElementType.TUTORIAL);
								ui_manager[2].ui_element[ui_element].special2 = 3; //tutorial type 3
								tutorial_screen_type = 3;
								paused = true;
								tutorial_screen = true;
								pause_timer = 0;
							}
						}
						else if (wave_num == 7) {
							// After 20 s on wave 7, players who have never reached wave 8 get a
							// hint if any live enemy is shielded; wave7_hint is set either way, so
							// the enemy scan happens only once.
							if (wave_timer > 20 && !wave7_hint && stats[0].high_wave < 8) {
								int count = 0;
								for (int i = 0; i < EnemyManager.MAX_ENEMIES; i++) {
									if (enemy_manager.enemy[i].alive && enemy_manager.enemy[i].super) {
										count++;
									}
								}
								if (count > 0) {
									wave7_hint = true;
									int ui_element = ui_manager[1].CreateUIElement(screenCenter, 4000, UIElementType.MEDIUM_POPUP, "DESTROY THE GENERATOR");
									if (ui_element > -1) {
										ui_manager[1].ui_element[ui_element].death_timer = 5;
										ui_manager[1].ui_element[ui_element].flash = true;
										ui_manager[1].ui_element[ui_element].display_string2 = "SHIELDED ENEMIES";
									}
								}
								else {
									wave7_hint = true;
								}
							}
						}
						else if (wave_num == 13 && used_super < 1) {
							int ui_element = ui_manager[2].CreateUIElement(SCREEN_CENTER, 9000, UIElementType.TUTORIAL);
							ui_manager[2].ui_element[ui_element].special2 = 4; //tutorial type 4
							tutorial_screen_type = 4;
							paused = true;
							tutorial_screen = true;
							pause_timer = 0;
							used_super = 1;
						}
						
						// The first time player 0 has a full meter segment, the superfire tutorial
						// (type 1) pauses the game.
						if (!tutorial_superfire) {
							if (player_manager.player[0].segments_full > 0) {
								int ui_element = ui_manager[2].CreateUIElement(SCREEN_CENTER, 9000, UIElementType.TUTORIAL);
								ui_manager[2].ui_element[ui_element].special2 = 1; //tutorial type 1 -- tutorial_superfire
								tutorial_screen_type = 1;
								paused = true;
								tutorial_screen = true;
								tutorial_superfire = true;
								pause_timer = 0;
							}
						}
						
						// A wave is complete once spawning has finished and no enemies remain. In
						// hyper mode state_timer starts at 0.25, so the 2-second wait in case 4
						// lasts 1.75 s.
						if (done_spawning && enemy_manager.num_enemies == 0) {
							
							audio.PlayCue(0, SCREEN_CENTER);
							state_timer = 0;
							sub_state = 4;
							if (hyper_mode) {
								state_timer = 0.25f;
							}
							
							// Base VP is 5, 10 for a bonus wave and 20 for a final wave, plus 5
							// for a hitless wave once unlock 3 is complete: a perfect final wave
							// earns 25 times the multiplier.
							int count = 5;
							string display_string = "WAVE COMPLETE";
							if (BonusWave(wave_num)) {
								count = 10;
								display_string = "BONUS WAVE COMPLETE";
							}
							else if (FinalWave(wave_num)) {
								count = 20;
								display_string = "CHAPTER COMPLETE";
							}
							
							if (unlocks.unlock_complete[3] && hit_count == 0) {
								count += 5;
								display_string = "PERFECT " + display_string;
							}
							
							long earned_vp = count * ScoreMultiplier();
							
							flurry_params.Clear();
							flurry_params.Add("wave", GetWaveNumName(wave_num));
							flurry_params.Add("chapter", GetWorldName(wave_num));
							flurry_params.Add("earned_vp", earned_vp.ToString());
							FlurryAndroid.logEvent("gamplay_wave_finished", flurry_params);
							
							if (Debug.isDebugBuild) { Debug.Log("Flurry: gameplay_wave_finished"); }
							
							NewVP(display_string, earned_vp);
							achievements.AchieveAdd(10);
							
							// The no-antishield streak grows only if the flag is still true at the
							// end of the wave, and resets otherwise; the flag is then re-armed for
							// the next wave.
							if (ach_no_antishield) {
								ach_no_antishield_count++;
								achievements.AchieveMax(7, ach_no_antishield_count);
							}
							else {
								ach_no_antishield_count = 0;
							}
							ach_no_antishield = true;
							
							// This consecutive-wave count is zeroed by the game-over case.
							ach_consecutive_waves++;
							achievements.AchieveMax(9, ach_consecutive_waves);
							
							screenCenter = SCREEN_CENTER;
							
							// Speed bonus is 250 per whole second under 30, times the multiplier.
							// For example, wave_timer 12.6 gives (int)17.4 = 17, so 4250; anything
							// over 30 s gives 0.
							time_bonus = Mathf.Max(0, (int)(30 - wave_timer) * 250) * ScoreMultiplier();
							
							ui_time_bonus = ui_manager[1].CreateUIElement(screenCenter + Vector2.up * 140, 7500, UIElementType.ROUND_BONUS);
							if (ui_time_bonus > -1) {
								ui_manager[1].ui_element[ui_time_bonus].display_string = "SPEED BONUS";
								ui_manager[1].ui_element[ui_time_bonus].display_string2 = ConvertToScore(time_bonus);
							}
							
							// A hitless wave pays 2500 times the multiplier and extends the no-hit
							// streak; any hit resets the streak.
							hit_bonus = 0;
							if (hit_count == 0) {
								hit_bonus = 2500 * ScoreMultiplier();
								ach_nohit_waves++;
								achievements.AchieveMax(8, ach_nohit_waves);
							}
							else {
								hit_bonus = 0;
								ach_nohit_waves = 0;
							}
							
							// The bonus is banked in case 4 after its 2-second wait, not here.
							score_bonus = hit_bonus + time_bonus;
							ui_hit_bonus = ui_manager[1].CreateUIElement(screenCenter + Vector2.up * 200, 7500, UIElementType.ROUND_BONUS);
							if (ui_hit_bonus > -1) {
								ui_manager[1].ui_element[ui_hit_bonus].display_string = "PERFECT BONUS";
								ui_manager[1].ui_element[ui_hit_bonus].display_string2 = ConvertToScore(hit_bonus);
							}
							
							// A final wave shows the world name with COMPLETE. Otherwise the
							// banner previews the next wave, tagged BOOST! for an upgrade wave, or
							// BONUS POWERUP! for a powerup wave when no powerup is held.
							if (FinalWave()) {
								ui_wave_popup = ui_manager[1].CreateUIElement(screenCenter, 7500, UIElementType.BIG_POPUP);
								if (ui_wave_popup > -1) {
									ui_manager[1].ui_element[ui_wave_popup].display_string = GetWorldName(wave_num);
									ui_manager[1].ui_element[ui_wave_popup].display_string2 = "COMPLETE";
								}
							}
							else {
								ui_wave_popup = ui_manager[1].CreateUIElement(screenCenter, 7500, UIElementType.BIG_POPUP);
								if (ui_wave_popup > -1) {
									ui_manager[1].ui_element[ui_wave_popup].display_string = "WAVE " + GetWaveNumName(wave_num + 1);
									ui_manager[1].ui_element[ui_wave_popup].display_string3 = GetWorldName(wave_num);
									
									if (UpgradeWave(wave_num + 1)) {
										ui_manager[1].ui_element[ui_wave_popup].display_string2 = "BOOST!";
									}
									else if (PowerupWave(wave_num + 1) && item_manager.CurrentPowerups() == 0) {
										ui_manager[1].ui_element[ui_wave_popup].display_string2 = "BONUS POWERUP!";
									}
								}
							}
							
							// Bonus waves drop 20 orbs and ordinary waves 10 once unlock 5 is
							// complete; case 4 drops one per frame. On a final wave the count is
							// left unchanged.
							if (BonusWave()) {
								orb_drop_count = 20;
							}
							else if (!FinalWave()) {
								orb_drop_count = unlocks.unlock_complete[5] ? 10 : 0;
							}
						}
						
						// The death check comes after the completion check, so if both happen on
						// the same frame the game-over state wins.
						if (player_manager.Killed()) {
							state_timer = 0;
							sub_state = 5;
							dead_acc = row_manager.accelerator;
							brightness_overload = 1.5f;
						}
						
						break;
					case 4: //WAVE COMPLETE STATE
						// Pausing still counts until the next wave: the pause menu's QUIT banks score_bonus.
						if (PressedPause())
							PauseGame();
						// Drops one queued orb per frame, so 20 orbs take 20 frames.
						if (orb_drop_count > 0) {
							DropOrb();
							orb_drop_count--;
						}
						if (state_timer >= 2.0f) {
							// After 2 s, enemy shots are cleared and the bonus is banked. The
							// GC.Collect and unload calls then run once per wave, between waves.
							projectile_manager.DestroyEnemyAll();
							
							AddScoreNoBonus(score_bonus);
							score_bonus = 0;
							
							System.GC.Collect();
							Resources.UnloadUnusedAssets();
							
							// wave_num is advanced first so FinalWave can test the wave just
							// cleared. On a chapter end it is decremented back, leaving wave_num
							// on the chapter's final wave for the screens below.
							wave_num++;
							if (FinalWave(wave_num - 1)) {
								if (hyper_mode) {
									// Records the cleared mode under achievement 12 in hyper mode
									// or 11 otherwise; on difficulty 2 it also records achievement
									// 13, offset by 6 in hyper mode.
									achievements.AchieveVariety(12, GetModeNum(wave_num - 1));
								}
								else {
									achievements.AchieveVariety(11, GetModeNum(wave_num - 1));
								}
								if (difficulty == 2) {
									achievements.AchieveVariety(13, GetModeNum(wave_num - 1) + (hyper_mode ? 6 : 0));
								}
								wave_num--;
								
								border_fade_out = true;
								ui_manager[1].DestroyAll();
								int ui_element = ui_manager[1].CreateUIElement(SCREEN_CENTER - Vector2.up * 140, 7500, UIElementType.CONGRATS, GetWorldName(wave_num));
								if (ui_element > -1) {
									ui_manager[1].ui_element[ui_element].alpha = 1.0f;
								}
								AddScore(50000);
								
								ChapterScoreUpdate(GetModeNum(wave_num - 1), score_chapter);
								achievements.AchieveMax(15, score_total);
								achievements.AchieveVariety(14, 0);
								
								ui_element = ui_manager[1].CreateUIElement(SCREEN_CENTER + Vector2.up * 20, 7000, UIElementType.BIG_POPUP, ConvertToScore(score_total));
								ui_manager[1].ui_element[ui_element].display_string3 = "TOTAL SCORE";
								ui_manager[1].ui_element[ui_element].display_string2 = "BEST - " + ConvertToScore(hyper_mode ? high_score_dark : high_score_normal);
								// The label scales by the multiplier AddScore above applied to the 50000.
								ui_element = ui_manager[1].CreateUIElement(SCREEN_CENTER + Vector2.up * 150, 7000, UIElementType.MEDIUM_POPUP, ConvertToScore(50000 * ScoreMultiplier()));
								ui_manager[1].ui_element[ui_element].display_string2 = "COMPLETION BONUS";
								ui_element = ui_manager[1].CreateUIElement(SCREEN_CENTER + Vector2.up * 240, 7000, UIElementType.MEDIUM_POPUP, ConvertToScore(score_chapter));
								ui_manager[1].ui_element[ui_element].display_string2 = GetWorldName(wave_num) + " SCORE";
								ui_manager[1].ui_element[ui_element].display_string3 = "BEST - " + ConvertToScore(hyper_mode ? stats[GetModeNum(wave_num)].high_score_hyper : stats[GetModeNum(wave_num)].high_score);
								
								Vector2 worldPos = SCREEN_CENTER + Vector2.up * 20 + Vector2.right * 350;
								
								// Adds a crystal icon button to the right of the total score;
								// menu_selection -1 means nothing is selected yet.
								menu_ui[0] = ui_manager[1].CreateUIElement(worldPos, 7500, UIElementType.MENU_CRYSTAL);
								menu_rect[0] = RectButtonIcon(worldPos);
								menu_selection = -1;
								
								//Go back to Play Screen
								if (GetModeNum(wave_num - 1) != 4) {
									sub_state = 9;
									state_timer = 0;
									GameplayEnd(false);
									setGOPos("BACK_MP");
								}
								else {
									brightness_overload = 1.5f;
									state_timer = -1.0f;
									player_manager.StoreMeter();
									sub_state = 6;
									GameplayEnd(false);
								}
								
								flurry_params.Clear();
								flurry_params.Add("chapter", GetWorldName(wave_num));
								flurry_params.Add("score_chapter", score_chapter.ToString());
								flurry_params.Add("score_total", score_total.ToString());
								FlurryAndroid.logEvent("gameplay_chapter_finished", flurry_params);
								
								if (Debug.isDebugBuild) { Debug.Log("Flurry: gameplay_chapter_finished"); }								
								
								// The new total becomes the restart point for the next chapter.
								saved_score = score_total;
								if (Debug.isDebugBuild) { Debug.Log("Incrementing levels 1"); }
								FlurryConnect.IncrementLevels();
								FlurryConnect.MakeEligible();
								if (FlurryConnect.ShowRatePrompt()) {
									PauseGame();
								}
								if (Debug.isDebugBuild) { Debug.Log("Monetization done 1"); }
							}
							else {
								// Not a final wave, so the next pass spawns the new wave. Upgrade
								// waves grant 5 points in hyper mode and 3 otherwise; auto_upgrade
								// spends them at once, otherwise the shop opens paused.
								sub_state = 2;
								if (hyper_mode) {
									if (UpgradeWave(wave_num)) {
										if (auto_upgrade) {
											player_manager.AddUpgradePoints(5);
											UpgradeFill(player_manager.player[0]);
											player_manager.SetHealth();
											int powerup_ui_element = ui_manager[1].CreateUIElement(SCREEN_CENTER, 7000, UIElementType.MEDIUM_POPUP, "AUTO-BOOSTED!");
											ui_manager[1].ui_element[powerup_ui_element].display_string3 = "SHIP REPAIRED";
											ui_manager[1].ui_element[powerup_ui_element].death_timer = 2.5f;
										}
										else {
											player_manager.AddUpgradePoints(5);
											pause_state = 0;
											pause_shop = true;
											paused = true;
										}
										if (Debug.isDebugBuild) { Debug.Log("Incrementing levels 2"); }
										FlurryConnect.IncrementLevels();
										if (FlurryConnect.ShowRatePrompt()) {
											PauseGame();
										}
										if (Debug.isDebugBuild) { Debug.Log("Monetization done 2"); }
									}
									else if (PowerupWave(wave_num) && item_manager.CurrentPowerups() == 0) {
										audio.PlayCue(1, SCREEN_CENTER);
										SpawnRandomPowerup(ARENA_CENTER);
									}
								}
								else {
									if (UpgradeWave(wave_num)) {
										if (auto_upgrade) {
											player_manager.AddUpgradePoints(3);
											UpgradeFill(player_manager.player[0]);
											player_manager.SetHealth();
											int powerup_ui_element = ui_manager[1].CreateUIElement(SCREEN_CENTER, 7000, UIElementType.MEDIUM_POPUP, "AUTO-BOOSTED!");
											ui_manager[1].ui_element[powerup_ui_element].display_string3 = "SHIP REPAIRED";
											ui_manager[1].ui_element[powerup_ui_element].death_timer = 2.5f;
										}
										else {
											player_manager.AddUpgradePoints(3);
											pause_state = 0;
											pause_shop = true;
											paused = true;
											
											setGOPos("UPGRADE_DONE_MP");
										}
										if (Debug.isDebugBuild) { Debug.Log("Incrementing levels 3"); }
										FlurryConnect.IncrementLevels();
										if (FlurryConnect.ShowRatePrompt()) {
											PauseGame();
										}
										if (Debug.isDebugBuild) { Debug.Log("Monetization done 3"); }
									}
								}
								
								ui_manager[1].DestroyType(UIElementType.ROUND_BONUS);
								ui_manager[1].DestroyType(UIElementType.BIG_POPUP);
								
								// The first upgrade wave reached unlocks the upgrade screen and
								// ends the forced tutorial; the upgrade tutorial (type 2) is shown
								// unless auto_upgrade is on.
								if (UpgradeWave(wave_num)) {
									if (!upgrade_screen_unlocked || tutorial_force) {
										upgrade_screen_unlocked = true;
										if (!auto_upgrade) {
											int ui_element = ui_manager[2].CreateUIElement(SCREEN_CENTER, 9000, UIElementType.TUTORIAL);
											ui_manager[2].ui_element[ui_element].special2 = 2; //tutorial type 2 -- tutorial_upgrade
											tutorial_screen_type = 2;
											paused = true;
											pause_timer = 0;
											tutorial_screen = true;
										}
										tutorial_force = false;
									}
								}
								
								hit_count = 0;
							}
							// Runs once per wave end, on both the next-wave and the chapter-end
							// paths.
							PlayGameServicesConnect.syncIncrementals();
						}
						break;
					
					case 9: //Victory Menu
						// Music fades linearly over 5 s: volume is (5 - t) * 0.2, so 1 at t = 0,
						// 0.5 at t = 2.5 and 0 at t = 5.
						audio.AdjustMusicVolume((5.0f - state_timer) * 0.2f);
						
						if (state_timer > 5) {
							
							// After 5 s the continue prompt is created once; its wording depends
							// on whether a gamepad is in use.
							if (!ui_manager[1].TypeExists(UIElementType.SMALL_POPUP)) {
							
								if (isPSPhoneSlided() && isGamePad()) {
									ui_manager[1].CreateUIElement(screenCenter + Vector2.up * 320, 7500, UIElementType.SMALL_POPUP, "PRESS X TO CONTINUE");
								}
								else {
									ui_manager[1].CreateUIElement(screenCenter + Vector2.up * 320, 7500, UIElementType.SMALL_POPUP, "TAP TO CONTINUE");
								}
							}
						}
						else {
							overlay_victory_pulse = 1.5f;
						}
						
						UpdateMenuSelection(1, 1);
						
						if ((PSPhoneSlided) && (!touch.tapped) && (!touch.double_tap)) {
							UpdateSelect("BACK_MP", 1);
						}
						
						// Input is ignored for the first second. Selection 0 is the crystal
						// button, which only deselects; any other confirm either moves to the next
						// chapter's story at that mode's start wave, or, from mode 5 up, saves and
						// returns to the main menu.
						if (PressedEnter() && state_timer > 1) {
							if (menu_selection == 0) {				
								audio.PlayCueUI(UIAudio.UI_BACK);
								HighlightSelection(1, 1, menu_selection);
								menu_selection = -1;
							}
							else {
								audio.StopMusic();
								audio.AdjustMusicVolume(1.0f);
								ui_manager[1].DestroyAll();
								if (GetModeNum(wave_num) < 5) {
									next_chapter = true;
									next_game_state = GameState.GS_STORY;
									sub_state = 0;
									
									// Sets both start_wave and wave_num to the next mode's first
									// wave, and stores the meter that case 0/1 restores.
									start_wave = wave_num = GetStartWave(GetModeNum(wave_num)+1);
									player_manager.StoreMeter();
								}
								else {
									AddToLifetimeScore();
									SaveStats();
									ResetGameplay();
									next_game_state = GameState.GS_MAIN_MENU;
									PlayGameServicesConnect.syncIncrementals();
									
									setGOPos("PLAY_MP");
									
									sub_state = 0;
								}
							}
						}
						break;
					
					case 6: //Victory Dancing
						audio.AdjustMusicVolume((5.0f - state_timer) * 0.2f);
						
						if (state_timer > 5 && !ui_manager[1].TypeExists(UIElementType.SMALL_POPUP)) {
							if (isPSPhoneSlided() && isGamePad()) {
								ui_manager[1].CreateUIElement(screenCenter + Vector2.up * 320, 7500, UIElementType.SMALL_POPUP, "PRESS X TO CONTINUE");
							}
							else {
								ui_manager[1].CreateUIElement(screenCenter + Vector2.up * 320, 7500, UIElementType.SMALL_POPUP, "TAP TO CONTINUE");
							}
						}
						
						UpdateMenuSelection(1, 1);
						
						// Confirming here clears the pause and brightness state and moves to the
						// ending instead of the next chapter.
						if (PressedEnter() && state_timer > 1) {
							if (menu_selection == 0) {
								menu_selection = -1;
							}
							else {
								audio.StopMusic();
								audio.AdjustMusicVolume(1.0f);
								state_timer = 0;
								pause_state = 0;
								ui_manager[1].DestroyAll();
								paused = false;
								brightness_overload = 1.0f;
								
								next_game_state = GameState.GS_ENDING;
								sub_state = 0;
							}
						}
						break;
						
					case 5: //GAME OVER
						// The destroy band grows from the arena centre by half its width per
						// second: at t = 1 it spans 0.5x to 1.5x, and at t = 2 it spans 0 to 2x,
						// the full width.
						float left = ARENA_CENTER.x - ARENA_CENTER.x * state_timer * 0.5f;
						float right = ARENA_CENTER.x + ARENA_CENTER.x * state_timer * 0.5f;
						item_manager.DestroyRange(left, right);
						enemy_manager.DestroyRange(left, right);
						projectile_manager.DestroyRange(left, right);
						
						// The consecutive-wave streak is zeroed on every game-over frame.
						ach_consecutive_waves = 0;
						
						// After the 2-second sweep, scores and stats are recorded and saved, then
						// the death menu opens in case 7.
						if (state_timer >= 2) {
							ChapterScoreUpdate(GetModeNum(wave_num), score_chapter);
							achievements.AchieveVariety(14, 0);
							achievements.AchieveMax(15, score_total);
							AddToLifetimeScore();
							SaveStats();
							PlayGameServicesConnect.syncIncrementals();
							
							ui_manager[1].DestroyAll();
							ResetUI();
							
							sub_state = 7;
							pause_state = 0;
							DeathMenu();
						}	
						break;
					
					case 7: //GAMEPLAY -- DISPLAY PAUSE MENU & interpret state transition
						// The death menu stays up while death_menu_active is set; otherwise the
						// quit confirmation is drawn.
						if (death_menu_active) {
							DeathMenu();
						}
						else {
							DrawQuitConfirmation();
						}						
						break;
				}
				
				// Manager updates run only when unpaused, after the state logic, so anything the
				// switch spawned or destroyed this frame is included.
				ResetSoundCounts();
				player_manager.Update();
				enemy_manager.Update();
				projectile_manager.Update();
				item_manager.Update();
				spawn_manager.Update();
				row_manager.Update();
				ui_manager[1].Update(true);
				ui_manager[2].Update(true); //tutorials
				particle_manager.Update();
				BackgroundUpdate();
				
				if (rainbow_super) {
					// The modulo keeps the cycle in [0, 1); at 0.2 per second one full cycle takes
					// 5 s.
					rainbow_super_cycle = (rainbow_super_cycle + FRAMETIME_ACTUAL * 0.2f) % 1;
				}
			}
			else {
				// While paused, a tutorial screen ignores input for its first second. Dismissing
				// the upgrade tutorial on an upgrade wave goes into the shop while staying paused;
				// any other tutorial resumes play.
				if (tutorial_screen) {
					pause_timer += FRAMETIME_ACTUAL;
					if (pause_timer > 1) {
						if (PressedEnter()) {
							if (UpgradeWave() && tutorial_screen_type == 2) {
								pause_timer = 0;
								ui_manager[2].DestroyType(UIElementType.TUTORIAL);
								tutorial_screen = false;
								pause_shop = true;
							}
							else {
								paused = false;
								tutorial_screen = false;
								pause_timer = 0;
								ui_manager[2].DestroyType(UIElementType.TUTORIAL);
							}
						}
					}
					ui_manager[0].Update(true);
					ui_manager[1].Update(true);
					ui_manager[2].Update(true);
				}
				else if (pause_shop) {
					// The shop and pause menu take over input and UI while paused.
					UpgradeShop();
				}
				else {
					PauseMenu();
				}
				BackgroundUpdate();
			}
			
			// Sorting runs every frame, paused or not.
			projectile_manager.SortProjectiles();
			enemy_manager.SortEnemies();
		}
		
		/// <summary>
		/// Modes 0 to 5 play the track with the same number; any other mode number falls back to
		/// track 0.
		/// </summary>
		public void PlayGameplayMusic() {
			switch (GetModeNum()) {
				case 0: PlayMusicTrack(0); break;
				case 1: PlayMusicTrack(1); break;
				case 2: PlayMusicTrack(2); break;
				case 3: PlayMusicTrack(3); break;
				case 4: PlayMusicTrack(4); break;
				case 5: PlayMusicTrack(5); break;
				default: PlayMusicTrack(0); break;
			}
		}
	}
}
