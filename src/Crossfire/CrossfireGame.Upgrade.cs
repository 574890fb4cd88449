/*
 * UpgradeShop runs the in-game boost-point shop as a state machine keyed on pause_state, advancing
 * one step per call. State 0 builds the upgrade grid and its three buttons, and state 1 handles
 * keyboard and mouse navigation, upgrade picks and button presses. State 2 tears the shop down and
 * resumes play, state 3 is the warning shown when Done is pressed with points left, and states 4
 * and 5 build and run the get-more screen. State 6 confirms a purchase, and state 7 leads back to
 * state 4. The states share `time` as an input cooldown, plus upgrade_select/upgrade_column and
 * the menu_ui/menu_rect slots that index elements in ui_manager[2].
 */
using UnityEngine;

namespace Crossfire
{
public partial class CrossfireGame 
{
	/// <summary>
	/// Each call advances pause_timer by FRAMETIME_ACTUAL, runs only the branch for the current
	/// pause_state, then updates all UI managers. Handlers set pause_state for the next call rather
	/// than falling through, so a transition takes effect on the following call.
	/// </summary>
	public void UpgradeShop()
	{
		// pause_timer is zeroed when state 0 finishes and again in state 2, so in state 1 it
		// measures time since the shop was built and gates input for the first second.
		pause_timer += FRAMETIME_ACTUAL;
		Vector2 pos;
		pos = SCREEN_CENTER;
		
		
#region UPGRADE_POPUP_INIT
		
		// State 0 runs once per opening: it creates the elements and hit rectangles, then moves
		// straight to state 1.
		if (pause_state == 0)
		{
			// set up default position for mouse cursor
			if (MTC.activePoint != mousePoints["UPGRADE_AUTOFILL_MP"] &&
				MTC.activePoint != mousePoints["UPGRADE_GETMORE_MP"])
			{
				// The cursor starts on Autofill unless it is already on Autofill or Get More.
				setGOPos("UPGRADE_AUTOFILL_MP");
			}
			
			// ui_player_shop keeps the panel's index so later presses can set its anim_state3.
			ui_player_shop = ui_manager[2].CreateUIElement(pos, 7500, UIElementType.UPGRADE_PLAYER);
			
			upgrade_select = -1;
			upgrade_column = 1;
			
			// upgrade_rect holds five rectangles per upgrade row at index row*5+column. Rows in
			// the first half use the left base x and rows in the second half use the right base x.
			// The y uses i%5, so the right half restarts at the top. Column x offsets are -4.5,
			// -3, -1, +1 and +3 spacings. The first gap is 1.5 spacings and the others are 2.
			// Example: row 7 is in the right half at y = US_ROW_TOP + 2*US_ROW_SPACING and owns
			// rects 35..39.
			for (int i = 0; i < MAX_UPGRADES/2; i++)
			{
				upgrade_rect[i * 5 + 0] = RectButtonUpgrade(new Vector2(US_LEFT_COLUMN - 4.5f*US_COLUMN_SPACING, US_ROW_TOP + US_ROW_SPACING * (i%5)));
				upgrade_rect[i * 5 + 1] = RectButtonUpgrade(new Vector2(US_LEFT_COLUMN - 3.0f*US_COLUMN_SPACING, US_ROW_TOP + US_ROW_SPACING * (i%5)));
				upgrade_rect[i * 5 + 2] = RectButtonUpgrade(new Vector2(US_LEFT_COLUMN - 1.0f*US_COLUMN_SPACING, US_ROW_TOP + US_ROW_SPACING * (i%5)));
				upgrade_rect[i * 5 + 3] = RectButtonUpgrade(new Vector2(US_LEFT_COLUMN + 1.0f*US_COLUMN_SPACING, US_ROW_TOP + US_ROW_SPACING * (i%5)));
				upgrade_rect[i * 5 + 4] = RectButtonUpgrade(new Vector2(US_LEFT_COLUMN + 3.0f*US_COLUMN_SPACING, US_ROW_TOP + US_ROW_SPACING * (i%5)));
			}
			
			for (int i = MAX_UPGRADES/2; i < MAX_UPGRADES; i++)
			{
				upgrade_rect[i * 5 + 0] = RectButtonUpgrade(new Vector2(US_RIGHT_COLUMN - 4.5f*US_COLUMN_SPACING, US_ROW_TOP + US_ROW_SPACING * (i%5)));
				upgrade_rect[i * 5 + 1] = RectButtonUpgrade(new Vector2(US_RIGHT_COLUMN - 3.0f*US_COLUMN_SPACING, US_ROW_TOP + US_ROW_SPACING * (i%5)));
				upgrade_rect[i * 5 + 2] = RectButtonUpgrade(new Vector2(US_RIGHT_COLUMN - 1.0f*US_COLUMN_SPACING, US_ROW_TOP + US_ROW_SPACING * (i%5)));
				upgrade_rect[i * 5 + 3] = RectButtonUpgrade(new Vector2(US_RIGHT_COLUMN + 1.0f*US_COLUMN_SPACING, US_ROW_TOP + US_ROW_SPACING * (i%5)));
				upgrade_rect[i * 5 + 4] = RectButtonUpgrade(new Vector2(US_RIGHT_COLUMN + 3.0f*US_COLUMN_SPACING, US_ROW_TOP + US_ROW_SPACING * (i%5)));
			}
			
			// Autofill sits at center + (-250, +310) and Done 500 to its right. Autofill is
			// unlocked (selectable) only while NeedToUpgrade() is true, and Done gets the special
			// flag in the same case.
			pos.x -= 250.0f;pos.y += 310.0f;
			menu_ui[0] = ui_manager[2].CreateUIElement(pos, 8000, UIElementType.MENU_ITEM, "AUTOFILL");
			menu_rect[0] = RectButtonLarge(pos);
			ui_manager[2].ui_element[menu_ui[0]].unlocked = NeedToUpgrade();
			
			pos.x += 500;
			menu_ui[1] = ui_manager[2].CreateUIElement(pos, 8000, UIElementType.MENU_ITEM, "DONE");
			menu_rect[1] = RectButtonLarge(pos);
			ui_manager[2].ui_element[menu_ui[1]].special = NeedToUpgrade();
			
			// Get More is centered horizontally, 320 units from the center in y, on the opposite
			// side from Autofill and Done.
			pos.y = SCREEN_CENTER.y - 320.0f;
			pos.x = SCREEN_CENTER.x;
			menu_ui[2] = ui_manager[2].CreateUIElement(pos, 8000, UIElementType.MENU_ITEM, "GET MORE");
			menu_rect[2] = RectButtonLarge(pos);
			
			// With temp_upgrade_value above 2 and unlock 7 complete, Get More is locked and the
			// cursor goes to Autofill. The same condition recurs in state 1, where it makes
			// vertical moves skip Get More and go straight between the buttons and the grid.
			if (temp_upgrade_value > 2 && unlocks.unlock_complete[7])
			{
				ui_manager[2].ui_element[menu_ui[2]].unlocked = false;
				setGOPos("UPGRADE_AUTOFILL_MP");
			}
			
			// The selection is cleared so state 1 starts with no grid cell highlighted.
			// upgrade_column -1 keeps the keyboard highlight off until a move sets a column.
			pause_state = 1;
			pause_timer = 0.0f;
			upgrade_select = -1;
			upgrade_column = -1;
			menu_selection = -1;
		}
		
		#endregion
		
		#region UPGRADE_POPUP
		
		else if (pause_state == 1)
		{
			// update pause select
			UpdatePauseSelect("UPGRADE_AUTOFILL_MP", 0);
			// The mouse-point names map to indices 0, 1 and 2, the same order as menu_ui and
			// menu_rect for Autofill, Done and Get More.
			UpdatePauseSelect("UPGRADE_DONE_MP", 1);
			UpdatePauseSelect("UPGRADE_GETMORE_MP", 2);
			
			// `time` is a cooldown timestamp. Every navigation branch pushes it 0.15 s ahead, so a
			// held direction moves one step per 0.15 s.
			if (Time.realtimeSinceStartup > time)
			{
				// Any direction key zeroes mouse_position so the hover checks below stop picking
				// the rectangle under the last mouse position over the keyboard choice.
				if (GetDown() || GetUp() || GetRight() || GetLeft())
				{
					mouse_position = new Vector2();
				}
				
				// autofill -> top
				if (GetDown() &&
					MTC.activePoint != null &&
					MTC.activePoint.name == "UPGRADE_AUTOFILL_MP")
				{
					// A null activePoint means focus is in the grid, tracked by upgrade_select
					// (rows 0-4 left, 5-9 right) and upgrade_column. A non-null activePoint means
					// focus is on a button and upgrade_select is -1. Down from Autofill goes to
					// row 0 when Get More is locked, otherwise to Get More.
					if (temp_upgrade_value > 2 && unlocks.unlock_complete[7])
					{
						// autofill -> top row
						upgrade_select = 0;
						upgrade_column = 0;
						MTC.activePoint = null;
						time = Time.realtimeSinceStartup + 0.15f;
					}
					else
					{
						// autofill -> get more
						upgrade_select = -1;
						MTC.activePoint = mousePoints["UPGRADE_GETMORE_MP"];
						time = Time.realtimeSinceStartup + 0.15f;
					}
				}
				// done -> top
				else if (GetDown() &&
					MTC.activePoint != null &&
					MTC.activePoint.name == "UPGRADE_DONE_MP")
				{
					// Down from Done mirrors Autofill but enters the right half at row 5.
					if (temp_upgrade_value > 2 && unlocks.unlock_complete[7])
					{
						// done -> top row
						upgrade_select = 5;
						upgrade_column = 0;
						MTC.activePoint = null;
						time = Time.realtimeSinceStartup + 0.15f;
					}
					else
					{
						// done -> get more
						upgrade_select = -1;
						MTC.activePoint = mousePoints["UPGRADE_GETMORE_MP"];
						time = Time.realtimeSinceStartup + 0.15f;
					}
				}
				// get more to done
				else if (GetUp() &&
					MTC.activePoint != null &&
					MTC.activePoint.name == "UPGRADE_GETMORE_MP")
				{
					// Up from Get More lands on Done, so the vertical path wraps: buttons, then
					// Get More, then the grid, then back to the buttons.
					upgrade_select = -1;
					MTC.activePoint = mousePoints["UPGRADE_DONE_MP"];
					time = Time.realtimeSinceStartup + 0.15f;
				}
				else if (GetUp() &&
					MTC.activePoint != null &&
					MTC.activePoint.name == "UPGRADE_AUTOFILL_MP")
				{
					// autofill -> bottom row
					upgrade_select = 4;
					// Up from Autofill enters the bottom of the left half (row 4) and up from Done
					// the bottom of the right half (row 9). The column resets to 0.
					upgrade_column = 0;
					MTC.activePoint = null;
					time = Time.realtimeSinceStartup + 0.15f;
				}
				else if (GetUp() &&
					MTC.activePoint != null &&
					MTC.activePoint.name == "UPGRADE_DONE_MP")
				{
					// done -> bottom row
					upgrade_select = 9;
					upgrade_column = 0;
					MTC.activePoint = null;
					time = Time.realtimeSinceStartup + 0.15f;
				}
				// get more -> top row
				else if (GetDown() &&
					MTC.activePoint != null &&
					MTC.activePoint.name == "UPGRADE_GETMORE_MP")
				{
					// Down from Get More always enters the top of the right half, row 5.
					upgrade_select = 5;
					upgrade_column = 0;
					MTC.activePoint = null;
					time = Time.realtimeSinceStartup + 0.15f;
				}
				// bottom row to autofill
				else if (GetDown() &&
					upgrade_select == 4)
				{
					// Leaving the grid from a bottom row clears upgrade_select so the keyboard
					// highlight disappears while a button has focus.
					upgrade_select = -1;
					MTC.activePoint = mousePoints["UPGRADE_AUTOFILL_MP"];
					time = Time.realtimeSinceStartup + 0.15f;
				}
				// bottom row to done
				else if (GetDown() &&
					upgrade_select == 9)
				{
					upgrade_select = -1;
					MTC.activePoint = mousePoints["UPGRADE_DONE_MP"];
					time = Time.realtimeSinceStartup + 0.15f;
				}
				// top row to autofill or done
				else if (GetUp() &&
					(upgrade_select == 0 || upgrade_select == 5))
				{
					// left column
					if (upgrade_select == 0)
					{						
						// From top row 0 or 5, up goes to the button on that side when Get More is
						// locked, otherwise to Get More.
						if (temp_upgrade_value > 2 && unlocks.unlock_complete[7])
						{
							MTC.activePoint = mousePoints["UPGRADE_AUTOFILL_MP"];
						}
						else
						{
							MTC.activePoint = mousePoints["UPGRADE_GETMORE_MP"];
						}
						upgrade_select = -1;
						time = Time.realtimeSinceStartup + 0.15f;
					}
					// right column
					else
					{
						if (temp_upgrade_value > 2 && unlocks.unlock_complete[7])
						{
							MTC.activePoint = mousePoints["UPGRADE_DONE_MP"];
						}
						else
						{
							MTC.activePoint = mousePoints["UPGRADE_GETMORE_MP"];
						}
						upgrade_select = -1;
						time = Time.realtimeSinceStartup + 0.15f;
					}
				}
				// stat up
				else if (GetUp() &&
					upgrade_select > -1 &&
					!(MTC.activePoint != null &&
					(MTC.activePoint.name == "UPGRADE_DONE_MP" ||
					MTC.activePoint.name == "UPGRADE_AUTOFILL_MP")))
				{
					// Rows 0 and 5 were handled above, so this decrement never crosses from one
					// half into the other.
					upgrade_select--;
					time = Time.realtimeSinceStartup + 0.15f;	
				}
				// stat down
				else if (GetDown() &&
					upgrade_select < 9 &&
					upgrade_select > -1 &&
					!(MTC.activePoint != null && MTC.activePoint.name == "UPGRADE_GETMORE_MP"))
				{			
					// Rows 4 and 9 were handled above, so this increment also stays within its
					// half.
					upgrade_select++;
					time = Time.realtimeSinceStartup + 0.15f;
				}
				// stat right
				else if (GetRight() &&
					upgrade_select < 10 &&
					upgrade_select > -1)
				{
					// Columns run 0-4. Stepping right past column 4 jumps to the same row position
					// in the other half at column 0. Example: row 2 col 4 goes to row 7 col 0, and
					// row 7 col 4 goes to row 2 col 0.
					if (upgrade_column < 4)
					{
						upgrade_column++;
					}
					else
					{
						if (upgrade_select < 5)
						{
							upgrade_select += 5;
						}
						else
						{
							upgrade_select -= 5;
						}
						upgrade_column = 0;
					}
					time = Time.realtimeSinceStartup + 0.15f;
				}
				// stat left
				else if (GetLeft() &&
					upgrade_select < 10 &&
					upgrade_select > -1)
				{
					// This mirrors the right move: row 7 col 0 goes to row 2 col 4, and row 2 col
					// 0 goes to row 7 col 4.
					if (upgrade_column > 0)
					{
						upgrade_column--;
					}
					else
					{
						if (upgrade_select >= 5)
						{
							upgrade_select -= 5;
						}
						else
						{
							upgrade_select += 5;
						}
						upgrade_column = 4;
					}
					time = Time.realtimeSinceStartup + 0.15f;
				}
			}
			
			// For the first second after the shop is built, no highlight is computed and presses
			// are ignored.
			if (pause_timer > 1.0f)
			{
				// highlighting based on selection (keyboard)
				int highlighted = -1;
				
				// The keyboard highlight uses the same index space as upgrade_rect. Example: row 3
				// column 2 gives 3*5+2 = 17.
				if (upgrade_select != -1 && upgrade_column != -1)
				{
					menu_selection = upgrade_select * 5 + upgrade_column;
					highlighted = menu_selection;
				}
				
				
				// highlighting based on mouse position
				for (int i = 0; i < MAX_UPGRADES*5; i++)
				{
					// Hover runs after the keyboard step, so a mouse over any cell overrides it.
					// If rectangles overlap, the last match wins.
					if (upgrade_rect[i].Contains(mouse_position))
					{
						highlighted = i;
					}
				}
				for (int i = 0; i < 3; i++)
				{
					// Buttons extend the index space past the grid: MAX_UPGRADES*5 + 0, 1 and 2
					// are Autofill, Done and Get More. Locked buttons cannot be hovered.
					if (menu_rect[i].Contains(mouse_position) && ui_manager[2].ui_element[menu_ui[i]].unlocked)
					{
						highlighted = i + MAX_UPGRADES*5;
					}
				}
				
				if (Touching() || PressedEnter())
				{
					// set upgrade with enter
					if (highlighted < MAX_UPGRADES*5 && highlighted > -1)
					{
						// The flat index is decoded back into row and column. Example: 17 gives
						// row 3, column 2.
						upgrade_select = highlighted / 5;
						upgrade_column = highlighted % 5;
						
						Player p = player_manager.player[0];
						
						int old_upgrade_value = p.upgrade[upgrade_select];
						SetUpgradeValue(upgrade_select, upgrade_column);
						int new_upgrade_value = p.upgrade[upgrade_select];
						// The confirmation sound plays only when SetUpgradeValue actually changed
						// the player's stored value for that row.
						if (old_upgrade_value != new_upgrade_value)
						{
							audio.PlayCueUI(34);
						}
					}
					// set upgrade with press
					else if (time < Time.realtimeSinceStartup)
					{
						// Button focus comes from menu_selection, which is mapped into the same
						// extended index space, so key and mouse presses share one dispatch. This
						// path also waits for the cooldown.
						UpdateMenuSelection(3, 2);
						if (menu_selection == 2)
						{
							highlighted = MAX_UPGRADES*5 + 2;
						}
						else if (menu_selection == 0)
						{
							highlighted = MAX_UPGRADES*5 + 0;
						}
						else if (menu_selection == 1)
						{
							highlighted = MAX_UPGRADES*5 + 1;
						}
						
						
						// set upgrade for real
						if (PressedEnter())
						{
							// autofill
							if (highlighted == MAX_UPGRADES*5 + 0)
							{
								// Autofill animates the player panel, fills the remaining points,
								// moves the cursor to Done and sets a longer 0.3 s cooldown.
								audio.PlayCueUI(35);
								ui_manager[2].ui_element[ui_player_shop].anim_state3 = 1.0f;
								UpgradeFill(player_manager.player[0]);
								setGOPos("UPGRADE_DONE_MP");
								time = Time.realtimeSinceStartup + 0.3f;
							}
							// warning for smart people
							else if (highlighted == MAX_UPGRADES*5 + 1)
							{
								// While points remain, Done opens the state 3 warning instead of
								// closing. ui_manager[2] is cleared and rebuilt around pos, which
								// still equals SCREEN_CENTER here. The message sits one large
								// spacing above, Autofill at center and Back one spacing below,
								// and these reuse menu_ui slots 0 and 1.
								if (NeedToUpgrade())
								{
									pause_state = 3;				
									ui_manager[2].ui_element[menu_ui[1]].flash = true;
									ui_manager[2].DestroyAll();
									pos.y -= MENU_SPACING_LARGE;
									ui_manager[2].CreateUIElement(pos, 7500, UIElementType.SMALL_POPUP, "MORE THAN 5 BOOST POINTS REMAINING");
									pos.y += MENU_SPACING_LARGE;
									
									menu_ui[0] = ui_manager[2].CreateUIElement(pos, 7500, UIElementType.MEDIUM_MENU_ITEM, "AUTOFILL");
									menu_rect[0] = RectButtonLarge(pos);
									pos.y += MENU_SPACING_LARGE;
									
									menu_ui[1] = ui_manager[2].CreateUIElement(pos, 7500, UIElementType.MEDIUM_MENU_ITEM, "BACK");
									menu_rect[1] = RectButtonLarge(pos);
									
									pause_selection = -1;
									
									setGOPos("CONFIRM_BACK_MP");
									time = Time.realtimeSinceStartup + 0.4f;
									audio.PlayCueUI(35);
								}
								else
								{
									// When no points remain, Done moves to state 2, which closes
									// the shop on the next call.
									audio.PlayCueUI(35);
									ui_manager[2].ui_element[ui_player_shop].anim_state3 = 1.0f;
									ui_manager[2].ui_element[menu_ui[1]].flash = true;
									pause_state = 2;
								}
							}
							else if (highlighted == MAX_UPGRADES*5 + 2)
							{
								// Get More moves to state 4, which rebuilds the screen on the next
								// call. An analytics event is logged and echoed to the console
								// only in debug builds.
								ui_manager[2].ui_element[menu_ui[2]].flash = true;
								pause_state = 4;
								audio.PlayCueUI(35);
								setGOPos("UPGRADE_MORE_BACK_MP");
								
								FlurryAndroid.logEvent("gameplay_getmore_pressed");
								if (Debug.isDebugBuild)
								{
									Debug.Log("Flurry: gameplay_getmore_pressed");
								}
							}
						}
					}
					
					
					// The button flags are refreshed after every press, except in state 3, where
					// menu_ui[0] and [1] now point at the warning's elements.
					if (pause_state != 3)
					{
						if (!NeedToUpgrade())
						{
							ui_manager[2].ui_element[menu_ui[1]].special = false;
						}
						else
						{
							ui_manager[2].ui_element[menu_ui[1]].special = true;
						}
						
						if (NeedToUpgrade())
						{
							ui_manager[2].ui_element[menu_ui[0]].unlocked = true;
						}
						else
						{
							ui_manager[2].ui_element[menu_ui[0]].unlocked = false;
						}
					}
				}
			}
		}
				
		#endregion
		
		#region BACK_FROM_UPGRADE_POPUP
		
		else if (pause_state == 2)
		{
			// Closing removes only the panel and menu items, resets pause_state to 0 so the next
			// opening rebuilds everything, and unpauses before SetHealth runs.
			ui_manager[2].DestroyType(UIElementType.UPGRADE_PLAYER);
			ui_manager[2].DestroyType(UIElementType.MENU_ITEM);
			pause_shop = false;
			pause_state = 0;
			pause_timer = 0f;
			paused = false;
			
			player_manager.SetHealth();
		}
		
		#endregion
		
		#region UPGRADE_WARNING
		
		else if (pause_state == 3)
		{
			if (PSPhoneSlided)
			{
				// The warning's mouse points map to 0 (Autofill) and 1 (Back) and are copied into
				// pause_selection.
				UpdatePauseSelect("CONFIRM_AUTOFILL_MP", 0);
				UpdatePauseSelect("CONFIRM_BACK_MP", 1);
				pause_selection = menu_selection;
			}
			
			UpdatePauseSelection(2, 2);
			
			
			// Back clears the popup and returns to state 0, which rebuilds the full shop on the
			// next call.
			if (PressedBack())
			{
				audio.PlayCueUI(35);
				pause_state = 0;
				ui_manager[2].DestroyAll();
			}
			else if (Time.realtimeSinceStartup > time && PressedEnter())
			{
				HighlightSelection(2, 2, pause_selection);
				
				switch (pause_selection)
				{
				case 0:
					// Autofill from the warning fills the points and then closes the shop via
					// state 2.
					UpgradeFill(player_manager.player[0]);
					
					audio.PlayCueUI(35);
					pause_state = 2;
					ui_manager[2].DestroyAll();
					break;
				case 1:
					audio.PlayCueUI(35);
					pause_state = 0;
					ui_manager[2].DestroyAll();
					break;
				}
			}
		}
		
		#endregion
		
		#region GET_MORE_POINTS
		
		else if (pause_state == 4)
		{
			// Before rebuilding, the up/down links between the get-more mouse points are rewired
			// so that owned options are skipped. Temporary tier k is hidden once
			// temp_upgrade_value is at least k, and the permanent row is hidden once unlock 7 is
			// complete. The visible list wraps: Buy and Back go down to the top visible option,
			// and that option goes up to Back.
			if (unlocks.unlock_complete[7])
			{
				if (temp_upgrade_value == 3)
				{
					// With all three temporary tiers bought and the permanent unlock owned, no
					// options remain, so Buy and Back get no vertical targets.
					mousePoints["UPGRADE_MORE_BUY_MP"].upAction.target = null;
					mousePoints["UPGRADE_MORE_BACK_MP"].upAction.target = null;
					
					mousePoints["UPGRADE_MORE_BUY_MP"].downAction.target = null;
					mousePoints["UPGRADE_MORE_BACK_MP"].downAction.target = null;
				}
				else
				{
					mousePoints["UPGRADE_MORE_BUY_MP"].upAction.target = mousePoints["UPGRADE_MORE_3_MP"];
					mousePoints["UPGRADE_MORE_BACK_MP"].upAction.target = mousePoints["UPGRADE_MORE_3_MP"];
					mousePoints["UPGRADE_MORE_3_MP"].downAction.target = mousePoints["UPGRADE_MORE_BACK_MP"];
				}
				
			}
			else
			{
				mousePoints["UPGRADE_MORE_BUY_MP"].upAction.target = mousePoints["UPGRADE_MORE_UPGRADED_MP"];
				mousePoints["UPGRADE_MORE_BACK_MP"].upAction.target = mousePoints["UPGRADE_MORE_UPGRADED_MP"];
				
				mousePoints["UPGRADE_MORE_UPGRADED_MP"].downAction.target = mousePoints["UPGRADE_MORE_BACK_MP"];
				
				if (temp_upgrade_value == 3)
				{				
					mousePoints["UPGRADE_MORE_UPGRADED_MP"].upAction.target = mousePoints["UPGRADE_MORE_BACK_MP"];
					mousePoints["UPGRADE_MORE_BUY_MP"].downAction.target = mousePoints["UPGRADE_MORE_UPGRADED_MP"];
					mousePoints["UPGRADE_MORE_BACK_MP"].downAction.target = mousePoints["UPGRADE_MORE_UPGRADED_MP"];
				}
				else
				{
					mousePoints["UPGRADE_MORE_UPGRADED_MP"].upAction.target = mousePoints["UPGRADE_MORE_3_MP"];
					mousePoints["UPGRADE_MORE_3_MP"].downAction.target = mousePoints["UPGRADE_MORE_UPGRADED_MP"];
				}
			}
			
			// This block sets the top end of the list. At 2, tier 3 is the top; at 1, tier 2; at
			// 0, tier 1. Each lower tier's up link points to the next visible one.
			if (temp_upgrade_value == 2)
			{
				mousePoints["UPGRADE_MORE_3_MP"].upAction.target = mousePoints["UPGRADE_MORE_BACK_MP"];
				mousePoints["UPGRADE_MORE_BUY_MP"].downAction.target = mousePoints["UPGRADE_MORE_3_MP"];
				mousePoints["UPGRADE_MORE_BACK_MP"].downAction.target = mousePoints["UPGRADE_MORE_3_MP"];
			}
			else if (temp_upgrade_value < 2)
			{
				mousePoints["UPGRADE_MORE_3_MP"].upAction.target = mousePoints["UPGRADE_MORE_2_MP"];
				mousePoints["UPGRADE_MORE_2_MP"].downAction.target = mousePoints["UPGRADE_MORE_3_MP"];
				
				if (temp_upgrade_value == 1)
				{
					mousePoints["UPGRADE_MORE_2_MP"].upAction.target = mousePoints["UPGRADE_MORE_BACK_MP"];
					mousePoints["UPGRADE_MORE_BUY_MP"].downAction.target = mousePoints["UPGRADE_MORE_2_MP"];
					mousePoints["UPGRADE_MORE_BACK_MP"].downAction.target = mousePoints["UPGRADE_MORE_2_MP"];
				}
				else
				{
					mousePoints["UPGRADE_MORE_2_MP"].upAction.target = mousePoints["UPGRADE_MORE_1_MP"];
					mousePoints["UPGRADE_MORE_1_MP"].downAction.target = mousePoints["UPGRADE_MORE_2_MP"];
			
					mousePoints["UPGRADE_MORE_1_MP"].upAction.target = mousePoints["UPGRADE_MORE_BACK_MP"];
					mousePoints["UPGRADE_MORE_BUY_MP"].downAction.target = mousePoints["UPGRADE_MORE_1_MP"];
					mousePoints["UPGRADE_MORE_BACK_MP"].downAction.target = mousePoints["UPGRADE_MORE_1_MP"];
				}
	
			}
			
			// The screen is rebuilt from scratch every time state 4 runs, so purchases return here
			// to refresh it. Slots menu_ui[0..2] are the temporary prices, 3 is the permanent
			// unlock, 4 is Buy, 5 is Back and 6 is the title. These match pause_selection 0-5 in
			// state 5.
			ui_manager[2].DestroyAll();
			
			pos.y -= 300.0f;
			// The title's "CURRENT - 10" and the subheader's "0/30" are placeholders, overwritten
			// on every state 5 call.
			menu_ui[6] = ui_manager[2].CreateUIElement(pos, 7500, UIElementType.SCREEN_TITLE, "GET MORE BOOST POINTS", string.Empty, "CURRENT - 10");
			pos.y += 90;
			ui_subheader = ui_manager[2].CreateUIElement(pos, 7500, UIElementType.SMALL_POPUP, "TEMPORARY - EXPIRE ON DEATH");
			ui_manager[2].ui_element[ui_subheader].display_string2 = "0/30 TEMPORARY BOOST POINTS";
			
			pos.y += 85;
			pos.x = SCREEN_CENTER.x - BUYVP_OFFSET1;
			ui_bonus_up1 = ui_manager[2].CreateUIElement(pos, 7000, UIElementType.SMALL_POPUP, "+10 TOTAL BOOST POINTS");
			ui_manager[2].ui_element[ui_bonus_up1].special = true;	
			
			pos.x += BUYVP_OFFSET2;
			// Each price button shows GetTempUpgradeCost(k) for tier k, formatted by
			// ConvertToScore.
			menu_ui[0] = ui_manager[2].CreateUIElement(pos, 7500, UIElementType.MENU_ITEM, ConvertToScore(GetTempUpgradeCost(1)));
			ui_manager[2].ui_element[menu_ui[0]].special2 = 1;
			menu_rect[0] = RectButtonSmall(pos);
			
			pos.y += MENU_SPACING_SMALL;
			pos.x = SCREEN_CENTER.x - BUYVP_OFFSET1;
			ui_bonus_up2 = ui_manager[2].CreateUIElement(pos, 7000, UIElementType.SMALL_POPUP, "+20 TOTAL BOOST POINTS");
			ui_manager[2].ui_element[ui_bonus_up2].special = true;	
			
			pos.x += BUYVP_OFFSET2;
			menu_ui[1] = ui_manager[2].CreateUIElement(pos, 7500, UIElementType.MENU_ITEM, ConvertToScore(GetTempUpgradeCost(2)));
			ui_manager[2].ui_element[menu_ui[1]].special2 = 1;
			menu_rect[1] = RectButtonSmall(pos);
			
			pos.y += MENU_SPACING_SMALL;
			pos.x = SCREEN_CENTER.x - BUYVP_OFFSET1;
			ui_bonus_up3 = ui_manager[2].CreateUIElement(pos, 7000, UIElementType.SMALL_POPUP, "+30 TOTAL BOOST POINTS");
			ui_manager[2].ui_element[ui_bonus_up3].special = true;	
			
			pos.x += BUYVP_OFFSET2;
			menu_ui[2] = ui_manager[2].CreateUIElement(pos, 7500, UIElementType.MENU_ITEM, ConvertToScore(GetTempUpgradeCost(3)));
			ui_manager[2].ui_element[menu_ui[2]].special2 = 1;
			menu_rect[2] = RectButtonSmall(pos);
			
			pos.x = SCREEN_CENTER.x;
			pos.y += MENU_SPACING_SMALL;
			ui_manager[2].CreateUIElement(pos, 7500, UIElementType.SMALL_POPUP, "PERMANENT UPGRADE");
			
			pos.y += 60;
			// The permanent option shows unlock 7's name and cost, and is marked not unlocked once
			// that unlock is complete.
			menu_ui[3] = ui_manager[2].CreateUIElement(pos, 7000, UIElementType.UNLOCK, unlocks.unlock_name[7], ConvertToScore(unlocks.unlock_vp[7]));
			ui_manager[2].ui_element[menu_ui[3]].unlocked = !unlocks.unlock_complete[7];
			menu_rect[3] = RectButtonSmall(pos);
			
			
			pos.x = SCREEN_CENTER.x - 300.0f;
			pos.y += MENU_SPACING_LARGE;
			menu_ui[4] = ui_manager[2].CreateUIElement(pos, 7000, UIElementType.MEDIUM_MENU_ITEM, "BUY");
			ui_manager[2].ui_element[menu_ui[4]].special = true;
			menu_rect[4] = RectButtonLarge(pos);
			
			pos.x = SCREEN_CENTER.x + 300.0f;
			menu_ui[5] = ui_manager[2].CreateUIElement(pos, 7000, UIElementType.MEDIUM_MENU_ITEM, "BACK");
			menu_rect[5] = RectButtonLarge(pos);
			
			// No Enter is acted on for 0.4 s after the screen is built.
			time = Time.realtimeSinceStartup + 0.4f;
			pause_selection = -1;
			pause_state = 5;
		}
		
		#endregion
		
		#region GET_MORE_POINTS_POPUP
		
		else if (pause_state == 5)
		{
			overlay_victory_pulse = 1.0f;
			// Six selectable items are handled here, matching menu_ui slots 0-5.
			UpdatePauseSelection(6, 2);
			
			// update pause selection
			if (PSPhoneSlided && !touch.tapped && !touch.double_tap)
			{
				UpdatePauseSelect("UPGRADE_MORE_1_MP", 0);
				UpdatePauseSelect("UPGRADE_MORE_2_MP", 1);
				UpdatePauseSelect("UPGRADE_MORE_3_MP", 2);
				UpdatePauseSelect("UPGRADE_MORE_UPGRADED_MP", 3);
				// Buy maps to 4 and Back to 5, matching the slot order rather than the on-screen
				// order.
				UpdatePauseSelect("UPGRADE_MORE_BACK_MP", 5);
				UpdatePauseSelect("UPGRADE_MORE_BUY_MP", 4);
				
				pause_selection = menu_selection;				
				HighlightSelection(6, 2, pause_selection);
			}
			
			// back
			if (PressedBack())
			{
				CloseGetMore();
			}
			
			if (time < Time.realtimeSinceStartup && PressedEnter())
			{
				HighlightSelection(6, 2, pause_selection);
				
				switch (pause_selection)
				{
				// temporary boost
				case 0:
					// Cases 0-2 pass the tier's cost and text to TryToUnlock. The sound plays
					// whether or not that succeeds.
					TryToUnlock(GetTempUpgradeCost(1), "+10 TOTAL BOOST POINTS", "TEMPORARY - EXPIRES ON DEATH");
					audio.PlayCueUI(35);
					break;
				case 1:
					TryToUnlock(GetTempUpgradeCost(2), "+20 TOTAL BOOST POINTS", "TEMPORARY - EXPIRES ON DEATH");
					audio.PlayCueUI(35);
					break;
				case 2:
					TryToUnlock(GetTempUpgradeCost(3), "+30 TOTAL BOOST POINTS", "TEMPORARY - EXPIRES ON DEATH");
					audio.PlayCueUI(35);
					break;
				// permanent boost
				case 3:
					TryToUnlock(unlocks.unlock_vp[7], unlocks.unlock_name[7], unlocks.unlock_desc[7]);
					audio.PlayCueUI(35);
					break;
				// victory points
				case 4:
					// Buy leaves for the store game state. The current sub_state is kept in
					// old_sub_state before being reset to 0.
					ingame_options = true;
					ui_manager[2].DestroyAll();
					audio.PlayCueUI(35);
					next_game_state = GameState.GS_STORE;
					old_sub_state = sub_state;
					sub_state = 0;
					
					FlurryAndroid.logEvent("getmore_buy_pressed");
					if (Debug.isDebugBuild)
					{
						Debug.Log("Flurry: getmore_buy_pressed");
					}
					
					break;
				case 5:
					CloseGetMore();
					break;
				}
			}
			
			// The refresh is skipped if a handler above changed state, since the elements it
			// writes may have been destroyed.
			if (pause_state == 5)
			{
				// hide temporary boost upgrades
				if (temp_upgrade_value > 0)
				{
					// activate temporary boost 1
					ui_manager[2].ui_element[menu_ui[0]].unlocked = false;
					// Tiers already bought are shown as not unlocked, both the price button and
					// its label. Tier k is covered once temp_upgrade_value is at least k.
					ui_manager[2].ui_element[ui_bonus_up1].unlocked = false;
				}
				
				if (temp_upgrade_value > 1)
				{
					// activate temporary boost 2
					ui_manager[2].ui_element[menu_ui[1]].unlocked = false;
					ui_manager[2].ui_element[ui_bonus_up2].unlocked = false;
				}
				
				if (temp_upgrade_value > 2)
				{
					// activate temporary boost 3
					ui_manager[2].ui_element[menu_ui[2]].unlocked = false;
					ui_manager[2].ui_element[ui_bonus_up3].unlocked = false;
				}
				
				// The subheader reports the active temporary points, e.g. temp_upgrade_value 2
				// gives (2*U_BASE)/30.
				ui_manager[2].ui_element[ui_subheader].display_string2 = (temp_upgrade_value * U_BASE).ToString() + "/30 TEMPORARY BOOST POINTS";
				
				// Bought tiers show "ACTIVE" in place of their price.
				ui_manager[2].ui_element[menu_ui[0]].display_string = temp_upgrade_value > 0 ? "ACTIVE" : ConvertToScore(GetTempUpgradeCost(1));
				ui_manager[2].ui_element[menu_ui[1]].display_string = temp_upgrade_value > 1 ? "ACTIVE" : ConvertToScore(GetTempUpgradeCost(2));
				ui_manager[2].ui_element[menu_ui[2]].display_string = temp_upgrade_value > 2 ? "ACTIVE" : ConvertToScore(GetTempUpgradeCost(3));
				
				// hide permanent boost if already owned
				ui_manager[2].ui_element[menu_ui[3]].unlocked = !unlocks.unlock_complete[7];
				
				// The title's third line shows the live GetUpgradePoints() total.
				ui_manager[2].ui_element[menu_ui[6]].display_string3 = "CURRENT - " + GetUpgradePoints();
			}
		}
		
		#endregion
		
		#region UNLOCK_POPUP_INIT
		
		else if (pause_state == 6)
		{
			// State 6 is a two-choice confirm: 0 unlocks, 1 cancels. Both Back and Enter wait for
			// the cooldown.
			UpdatePauseSelection(2, 2);
			
			if (PSPhoneSlided && !touch.tapped && !touch.double_tap)
			{
				UpdatePauseSelect("UPGRADE_MORE_UNLOCK_MP", 0);
				UpdatePauseSelect("UPGRADE_MORE_CANCEL_MP", 1);	
				
				pause_selection = menu_selection;	
				HighlightSelection(2, 2, pause_selection);
			}
			
			// cancel
			if (time < Time.realtimeSinceStartup && PressedBack())
			{
				CloseTryToUnlock();
			}
	 		
			if (time < Time.realtimeSinceStartup && PressedEnter())
			{
				HighlightSelection(2, 2, pause_selection);
				
				switch (pause_selection)
				{
				// unlock!
				case 0:
					// try to unlock temporary upgrades
					switch (unlock_selection)
					{
					case 0:
					case 1:
					case 2:
						// Tier k = unlock_selection+1 costs GetTempUpgradeCost(k) in full but
						// grants only the difference from the current tier, (k -
						// temp_upgrade_value)*U_BASE. Example: owning tier 1 and buying tier 3
						// adds 2*U_BASE. The "previous" parameter must be recorded before
						// temp_upgrade_value is overwritten. On success the flow returns to state
						// 4 to rebuild, and stats are saved.
						if (victory_points >= GetTempUpgradeCost(unlock_selection+1))
						{
							audio.PlayCueUI(23);
							player_manager.player[0].upgrade_points += (unlock_selection+1-temp_upgrade_value) * U_BASE;
							victory_points -= GetTempUpgradeCost(unlock_selection+1);
							flurry_params.Clear();
							flurry_params.Add("previous", (temp_upgrade_value * U_BASE).ToString());
							temp_upgrade_value = (unlock_selection+1);
								
							pause_state = 4;
							ui_manager[2].DestroyAll();
							
							setGOPos("UPGRADE_MORE_BACK_MP");
							SaveStats();
							
							flurry_params.Add("amount", ((unlock_selection+1) * U_BASE).ToString());
							
							FlurryAndroid.logEvent("getmore_tempboost_vp_purchase", flurry_params);
							if (Debug.isDebugBuild)
							{
								Debug.Log("Flurry: getmore_tempboost_vp_purchase");
							}
						}
						else
						{
							// When victory points fall short, an in-app purchase is started
							// instead.
							Start_IAP_Transaction(IAP_MODE.TEMP_BOOST);
						}
						break;
					case 3:
						// try to unlock permanent upgrade
						if (victory_points >= unlocks.unlock_vp[7])
						{
							audio.PlayCueUI(23);
							victory_points -= unlocks.unlock_vp[7];
							
							unlocks.unlock_complete[7] = true;
							unlocks.NewUnlock(7);
							
							pause_state = 4;
							ui_manager[2].DestroyAll();
							
							setGOPos("UPGRADE_MORE_BACK_MP");
							SaveStats();
							
							FlurryAndroid.logEvent("getmore_boosted_vp_purchase");
							if (Debug.isDebugBuild)
							{
								Debug.Log("Flurry: getmore_boosted_vp_purchase");
							}
						}
						else
						{
							Start_IAP_Transaction(IAP_MODE.PERMANENT_BOOST);
						}
						
						
						break;
					}
					break;
				// cancel
				case 1:
					CloseTryToUnlock();
					break;
				}
			}
		}
		
		#endregion
		
		#region GET_MORE_BUY_POPUP
		
		else if (pause_state == 7)
		{
			// State 7 has a single option. Enter on it clears the UI and returns to state 4 to
			// rebuild the get-more screen.
			UpdatePauseSelection(1, 2);
			
			// back to options
			if (PressedEnter())
			{
				HighlightSelection(1, 2, pause_selection);
				
				if (pause_selection == 0)
				{
					audio.PlayCueUI(35);
					pause_state = 4;
					ui_manager[2].DestroyAll();
				}
			}
		}
		
		#endregion
		
		// All UI managers update on every call, after state handling, so elements created or
		// changed in this call are updated in the same call.
		ui_manager[0].Update(true);
		ui_manager[1].Update(true);
		ui_manager[2].Update(true);
	}
}
}
