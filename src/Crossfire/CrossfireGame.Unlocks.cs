/*
 * Runs the upgrade-purchase screen and the control-customisation screen as per-frame state
 * machines keyed on sub_state, along with the helpers that close them and report settings changes.
 * Each Update method builds its UI elements in sub_state 0 and reads navigation and Enter/Back
 * input in later sub_states. Along the way it fills menu_ui, menu_rect and menu_selection, which
 * the shared menu code reads, and it ends with MenuUpdate. Unlock navigation comes from a table of
 * ranked candidate lists per direction, built by InitUnlockNeighbors and recomputed by
 * UpdateUnlockNeighbors after each rebuild of the grid. Closing a screen saves or logs, moves the
 * cursor back to the entry that opened it and sets next_game_state; the Log methods send analytics
 * events only when their changed flag is set.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Crossfire
{
public partial class CrossfireGame 
{
    /// <summary>
    /// Builds the navigation table for the upgrade grid. For each of the ten upgrade points, plus
    /// BUY and DONE, it stores a list of candidate points for each direction, ordered from most to
    /// least preferred. Candidates are looked up by unlock name plus "_MP", so unlock_name must be
    /// filled and every point registered in mousePoints before this runs.
    /// </summary>
    private void InitUnlockNeighbors()
    {
        // A new outer dictionary replaces any earlier table, so calling this again rebuilds every
        // entry instead of adding to it.
        neighborsList = new Dictionary<MouseTabControlPoint, Dictionary<MouseTabControlPoint.MOUSE_TAB_ACTIONS, List<MouseTabControlPoint>>>();
        Dictionary<MouseTabControlPoint.MOUSE_TAB_ACTIONS, List<MouseTabControlPoint>> actions = new Dictionary<MouseTabControlPoint.MOUSE_TAB_ACTIONS, List<MouseTabControlPoint>>();
        List<MouseTabControlPoint> priority = new List<MouseTabControlPoint>();
        
        // Upgrade 0 has no LEFT list. Its UP list tries 5 first and then fans out to 9, and its
        // RIGHT list runs 1 to 4 in order.
        actions[MouseTabControlPoint.MOUSE_TAB_ACTIONS.UP] = CreatePriorityList( new int[5] { 5, 6, 7, 8, 9 } );
        actions[MouseTabControlPoint.MOUSE_TAB_ACTIONS.RIGHT] = CreatePriorityList( new int[4] { 1, 2, 3, 4 } );
        neighborsList[ mousePoints[ unlocks.unlock_name[0] + "_MP"] ] = actions;
        
        // A fresh actions dictionary is needed for every point because neighborsList keeps a
        // reference to it. Reusing one instance would leave every point sharing the last set of
        // lists.
        actions = new Dictionary<MouseTabControlPoint.MOUSE_TAB_ACTIONS, List<MouseTabControlPoint>>();
        actions[MouseTabControlPoint.MOUSE_TAB_ACTIONS.UP] = CreatePriorityList( new int[5] { 6, 5, 7, 8, 9 } );
        actions[MouseTabControlPoint.MOUSE_TAB_ACTIONS.LEFT] = CreatePriorityList( new int[1] { 0 } );
        actions[MouseTabControlPoint.MOUSE_TAB_ACTIONS.RIGHT] = CreatePriorityList( new int[3] { 2, 3, 4 } );
        neighborsList[ mousePoints[ unlocks.unlock_name[1] + "_MP"] ] = actions;
        
        actions = new Dictionary<MouseTabControlPoint.MOUSE_TAB_ACTIONS, List<MouseTabControlPoint>>();
        // Ranked by closeness: from upgrade 2, UP tries its counterpart 7 first, then the
        // neighbours either side (6, then 8), then the outer pair 5 and 9.
        actions[MouseTabControlPoint.MOUSE_TAB_ACTIONS.UP] = CreatePriorityList( new int[5] { 7, 6, 8, 5, 9 } );
        actions[MouseTabControlPoint.MOUSE_TAB_ACTIONS.LEFT] = CreatePriorityList( new int[2] { 1, 0 } );
        actions[MouseTabControlPoint.MOUSE_TAB_ACTIONS.RIGHT] = CreatePriorityList( new int[2] { 3, 4 } );
        neighborsList[ mousePoints[ unlocks.unlock_name[2] + "_MP"] ] = actions;
        
        actions = new Dictionary<MouseTabControlPoint.MOUSE_TAB_ACTIONS, List<MouseTabControlPoint>>();
        actions[MouseTabControlPoint.MOUSE_TAB_ACTIONS.UP] = CreatePriorityList( new int[5] { 8, 7, 9, 6, 5 } );
        actions[MouseTabControlPoint.MOUSE_TAB_ACTIONS.LEFT] = CreatePriorityList( new int[3] { 2, 1, 0 } );
        actions[MouseTabControlPoint.MOUSE_TAB_ACTIONS.RIGHT] = CreatePriorityList( new int[1] { 4 } );
        neighborsList[ mousePoints[ unlocks.unlock_name[3] + "_MP"] ] = actions;
        
        // Upgrade 4 is the last of the first group, so it gets no RIGHT list, just as upgrade 0
        // gets no LEFT list.
        actions = new Dictionary<MouseTabControlPoint.MOUSE_TAB_ACTIONS, List<MouseTabControlPoint>>();
        actions[MouseTabControlPoint.MOUSE_TAB_ACTIONS.UP] = CreatePriorityList( new int[5] { 9, 8, 7, 6, 5 } );
        actions[MouseTabControlPoint.MOUSE_TAB_ACTIONS.LEFT] = CreatePriorityList( new int[4] { 3, 2, 1, 0 } );
        neighborsList[ mousePoints[ unlocks.unlock_name[4] + "_MP"] ] = actions;
        
        actions = new Dictionary<MouseTabControlPoint.MOUSE_TAB_ACTIONS, List<MouseTabControlPoint>>();
        // The second group mirrors the first: UP from upgrades 5 to 9 ranks items 0 to 4 by the
        // same closeness rule, and 5 and 9 lack LEFT and RIGHT respectively.
        actions[MouseTabControlPoint.MOUSE_TAB_ACTIONS.UP] = CreatePriorityList( new int[5] { 0, 1, 2, 3, 4 } );
        actions[MouseTabControlPoint.MOUSE_TAB_ACTIONS.RIGHT] = CreatePriorityList( new int[4] { 6, 7, 8, 9 } );
        neighborsList[ mousePoints[ unlocks.unlock_name[5] + "_MP"] ] = actions;
        
        actions = new Dictionary<MouseTabControlPoint.MOUSE_TAB_ACTIONS, List<MouseTabControlPoint>>();
        actions[MouseTabControlPoint.MOUSE_TAB_ACTIONS.UP] = CreatePriorityList( new int[5] { 1, 0, 2, 3, 4 } );
        actions[MouseTabControlPoint.MOUSE_TAB_ACTIONS.LEFT] = CreatePriorityList( new int[1] { 5 } );
        actions[MouseTabControlPoint.MOUSE_TAB_ACTIONS.RIGHT] = CreatePriorityList( new int[3] { 7, 8, 9 } );
        neighborsList[ mousePoints[ unlocks.unlock_name[6] + "_MP"] ] = actions;
        
        actions = new Dictionary<MouseTabControlPoint.MOUSE_TAB_ACTIONS, List<MouseTabControlPoint>>();
        actions[MouseTabControlPoint.MOUSE_TAB_ACTIONS.UP] = CreatePriorityList( new int[5] { 2, 1, 3, 0, 4 } );
        actions[MouseTabControlPoint.MOUSE_TAB_ACTIONS.LEFT] = CreatePriorityList( new int[2] { 6, 5 } );
        actions[MouseTabControlPoint.MOUSE_TAB_ACTIONS.RIGHT] = CreatePriorityList( new int[2] { 8, 9 } );
        neighborsList[ mousePoints[ unlocks.unlock_name[7] + "_MP"] ] = actions;
        
        actions = new Dictionary<MouseTabControlPoint.MOUSE_TAB_ACTIONS, List<MouseTabControlPoint>>();
        actions[MouseTabControlPoint.MOUSE_TAB_ACTIONS.UP] = CreatePriorityList( new int[5] { 3, 2, 4, 1, 0 } );
        actions[MouseTabControlPoint.MOUSE_TAB_ACTIONS.LEFT] = CreatePriorityList( new int[3] { 7, 6, 5 } );
        actions[MouseTabControlPoint.MOUSE_TAB_ACTIONS.RIGHT] = CreatePriorityList( new int[1] { 9 } );
        neighborsList[ mousePoints[ unlocks.unlock_name[8] + "_MP"] ] = actions;
        
        actions = new Dictionary<MouseTabControlPoint.MOUSE_TAB_ACTIONS, List<MouseTabControlPoint>>();
        actions[MouseTabControlPoint.MOUSE_TAB_ACTIONS.UP] = CreatePriorityList( new int[5] { 4, 3, 2, 1, 0 } );
        actions[MouseTabControlPoint.MOUSE_TAB_ACTIONS.LEFT] = CreatePriorityList( new int[4] { 8, 7, 6, 5 } );
        neighborsList[ mousePoints[ unlocks.unlock_name[9] + "_MP"] ] = actions;
        
        actions = new Dictionary<MouseTabControlPoint.MOUSE_TAB_ACTIONS, List<MouseTabControlPoint>>();
        // BUY and DONE only get sideways lists: from BUY, LEFT scans 4 down to 0 and RIGHT scans 0
        // up to 4. DONE does the same over 5 to 9. No point in the table gets a DOWN list.
        actions[MouseTabControlPoint.MOUSE_TAB_ACTIONS.LEFT] = CreatePriorityList( new int[5] { 4, 3, 2, 1, 0 } );
        actions[MouseTabControlPoint.MOUSE_TAB_ACTIONS.RIGHT] = CreatePriorityList( new int[5] { 0, 1, 2, 3, 4 } );
        neighborsList[ mousePoints[ "BUY_MP"] ] = actions;
        
        actions = new Dictionary<MouseTabControlPoint.MOUSE_TAB_ACTIONS, List<MouseTabControlPoint>>();
        actions[MouseTabControlPoint.MOUSE_TAB_ACTIONS.LEFT] = CreatePriorityList( new int[5] { 9, 8, 7, 6, 5 } );
        actions[MouseTabControlPoint.MOUSE_TAB_ACTIONS.RIGHT] = CreatePriorityList( new int[5] { 5, 6, 7, 8, 9 } );
        neighborsList[ mousePoints[ "DONE_MP"] ] = actions;
    }
    
    /// <summary>
    /// Re-runs the neighbour calculation for each upgrade index in the UP, LEFT and RIGHT
    /// directions, the three directions the table fills for upgrades. It is called after the grid
    /// is rebuilt, once each point's isEnabled flag has been set.
    /// </summary>
    private void UpdateUnlockNeighbors()
    {
        if ( Debug.isDebugBuild )
        {
            Debug.Log( "Updating Unlock Neighbors" );
        }
        for (int index = 0; index < UNLOCKS_MAX; index++)
        {
            CalculateUnlockedNeighbors( index, MouseTabControlPoint.MOUSE_TAB_ACTIONS.UP );
            CalculateUnlockedNeighbors( index, MouseTabControlPoint.MOUSE_TAB_ACTIONS.LEFT );
            CalculateUnlockedNeighbors( index, MouseTabControlPoint.MOUSE_TAB_ACTIONS.RIGHT );
        }
    }
    
    /// <summary>
    /// Turns a list of upgrade indexes into the matching mouse points, keeping their order so the
    /// first index stays the first choice. For example, {3, 4} yields the points for unlock_name[3]
    /// and unlock_name[4].
    /// </summary>
    private List<MouseTabControlPoint> CreatePriorityList( int[] indexes )
    {
        List<MouseTabControlPoint> priority = new List<MouseTabControlPoint>();
        foreach( int index in indexes )
        {
            priority.Add( mousePoints[unlocks.unlock_name[index] + "_MP"] );
        }
        return priority;
    }
    
    /// <summary>
    /// Per-frame driver for the upgrade screen. Sub_state 0 builds the grid and goes to 1. In 1 the
    /// player picks an upgrade, BUY or DONE, and picking an unbought upgrade opens a confirm popup
    /// in 2. Buying, cancelling or backing out of the popup returns to 0, which rebuilds the grid.
    /// State 3 leaves the screen; state 4 waits for Enter on a single item and then rebuilds.
    /// </summary>
    public void UnlocksUpdate()
    {
		var menu_pos = SCREEN_CENTER;
        // state_timer counts time since the last reset to 0. Both the build step and the closing
        // path reset it, and sub_state 1 uses it to delay input.
        state_timer += FRAMETIME_ACTUAL;
        overlay_victory_pulse = 1.5f;
        switch ( sub_state )
        {
           // Menu slots 0 to 9 are the upgrades in unlock order, slot 10 is BUY and slot 11 is
           // DONE. Later code compares menu_selection against these slot numbers.
           case 0:
                menu_pos = SCREEN_CENTER;
                
                ui_manager[2].CreateUIElement( menu_pos - Vector2.up * 300.0f, 7500, UIElementType.SCREEN_TITLE, "UPGRADES" );
                
                int m = 0;
                
                // Items 0-4 form the column at x -280 and items 5-9 the column at x +280. Each
                // column starts 230 above centre and steps down by 100 per item.
                menu_pos = SCREEN_CENTER - (Vector2.up*230) - (Vector2.right*280);
                for ( m = 0; m < 5; m++ )
                {
                    // The element's unlocked flag is the inverse of unlock_complete, so an upgrade
                    // that has been bought is drawn as unavailable.
                    menu_ui[m] = ui_manager[2].CreateUIElement( menu_pos, 7000, UIElementType.UNLOCK, unlocks.unlock_name[m], ConvertToScore( unlocks.unlock_vp[m] ) );
                    ui_manager[2].ui_element[menu_ui[m]].unlocked = !unlocks.unlock_complete[m];
                    menu_rect[m] = RectButtonSmall( menu_pos );
                    menu_pos.y += 100.0f;
                    // The matching mouse point is disabled for bought upgrades, so the neighbour
                    // recalculation at the end of this case sees which points can still be picked.
                    mousePoints[ unlocks.unlock_name[m] + "_MP"].isEnabled = !unlocks.unlock_complete[m];
                }
                if ( dark_coming_soon )
                {
                    ui_manager[2].ui_element[menu_ui[0]].special = true;
                }
                    
                
                menu_pos = SCREEN_CENTER - (Vector2.up * 230) + (Vector2.right*280);
                for ( m = 5; m < 10; m++ )
                {
                    menu_ui[m] = ui_manager[2].CreateUIElement( menu_pos, 7000, UIElementType.UNLOCK, unlocks.unlock_name[m], ConvertToScore( unlocks.unlock_vp[m] ) );
                    ui_manager[2].ui_element[menu_ui[m]].unlocked = !unlocks.unlock_complete[m];
                    menu_rect[m] = RectButtonSmall( menu_pos );
                    menu_pos.y += 100.0f;
                    mousePoints[ unlocks.unlock_name[m] + "_MP"].isEnabled = !unlocks.unlock_complete[m];
                }
                
                // Worked position: after five steps of 100 from -230 the y offset is +270, and the
                // extra 20 puts BUY and DONE at +290, 300 either side of centre.
                menu_pos.x = SCREEN_CENTER.x - 300.0f;
                menu_pos.y += 20;        
                // m is 10 after the second loop, so BUY takes slot 10 and, after m++, DONE takes
                // slot 11.
                menu_ui[m] = ui_manager[2].CreateUIElement( menu_pos, 7000, UIElementType.MEDIUM_MENU_ITEM, "BUY" );
                ui_manager[2].ui_element[menu_ui[m]].special = true;
                menu_rect[m] = RectButtonLarge( menu_pos );
                m++;
                
                menu_pos.x = SCREEN_CENTER.x + 300.0f;
                menu_ui[m] = ui_manager[2].CreateUIElement( menu_pos, 7000, UIElementType.MEDIUM_MENU_ITEM, "DONE" );
                menu_rect[m] = RectButtonLarge( menu_pos );
                
                // With -1 nothing is selected until the player moves or points, and the Enter
                // branch below ignores -1.
                menu_selection = -1;
                
                sub_state = 1;
                state_timer = 0;
                
                // Runs after every isEnabled flag above is set for this build, so the recalculated
                // neighbours reflect the current set of bought upgrades.
                UpdateUnlockNeighbors();
                break;
            case 1:
                // Input is ignored for the first half second after the grid is built.
                if ( state_timer > 0.5f )
                {
                    if ( PSPhoneSlided )
                    {
                        UnlocksUpdateSelection();
                    }
                    
                    // UNLOCKS_MAX is passed as the item count for the shared selection logic.
                    UpdateMenuSelection( UNLOCKS_MAX, 2 );
                    
                    if ( PressedBack() )
                    {
                        CloseUnlocks();
                    }
                    // Back is handled first and can still be followed by Enter in the same frame;
                    // menu_selection > -1 keeps Enter from acting when nothing is selected.
                    if ( PressedEnter() && menu_selection > -1 )
                    {
                        HighlightSelection( UNLOCKS_MAX, 2, menu_selection );
                        audio.PlayCueUI( 35 );
                        
                        // Slot 11 is DONE and closes the screen the same way Back does.
                        if ( menu_selection == 11 )
                        {
                            CloseUnlocks();
                        }
                        else if ( menu_selection == STORE_I )
                        {
                            // The store path tears down this screen's UI, logs the press and hands
                            // over to GS_STORE2 with its sub_state reset to 0.
                            ui_manager[2].DestroyAll();
                            FlurryAndroid.logEvent("upgrade_buy_pressed");
							if ( Debug.isDebugBuild )
                            {
								Debug.Log( "Flurry: upgrade_buy_pressed" );
                            }
                            next_game_state = GameState.GS_STORE2;
                            sub_state = 0;
                            state_timer = 0;
                        }
                        else
                        {
                            // Enter on an upgrade that is already bought does nothing.
                            if ( !unlocks.unlock_complete[menu_selection] )
                            {
                                // The upgrade index is saved because the popup reuses menu_ui and
                                // menu_rect slots 0 and 1, and menu_selection then refers to popup
                                // items instead of upgrades.
                                unlock_selection = menu_selection;
                                ui_manager[2].DestroyAll();
                                menu_pos = SCREEN_CENTER - Vector2.up * 240.0f;

                                // The title shows the upgrade name, with its cost formatted by
                                // ConvertToScore followed by " VICTORY POINTS".
                                ui_manager[2].CreateUIElement( menu_pos, 8000, UIElementType.SCREEN_TITLE, unlocks.unlock_name[menu_selection], string.Empty, ConvertToScore( unlocks.unlock_vp[menu_selection] ) + " VICTORY POINTS" );
                                menu_pos.y += MENU_SPACING_LARGE;
                                ui_manager[2].CreateUIElement( menu_pos, 7000, UIElementType.SMALL_POPUP, unlocks.unlock_desc[menu_selection] );
                                menu_pos.y += MENU_SPACING_LARGE;
                                
                                // In the popup, slot 0 is UPGRADE and slot 1 is CANCEL, which the
                                // switch in sub_state 2 uses.
                                menu_ui[0] = ui_manager[2].CreateUIElement( menu_pos, 8000, UIElementType.MEDIUM_MENU_ITEM, "UPGRADE" );
                                menu_rect[0] = RectButtonSmall( menu_pos );
                                menu_pos.y += MENU_SPACING_LARGE;
                                menu_ui[1] = ui_manager[2].CreateUIElement( menu_pos, 8000, UIElementType.MEDIUM_MENU_ITEM, "CANCEL" );
                                menu_rect[1] = RectButtonSmall( menu_pos );
                                setGOPos( "CANCEL_MP" );

                                sub_state = 2;
                                // Enter is ignored in the popup until 0.4 s of real time have
                                // passed, measured with realtimeSinceStartup so time scaling does
                                // not affect it.
                                time = Time.realtimeSinceStartup + 0.4f;
                            }
                        }
                    }
                }
                break;
            case 2:
                UpdatePauseSelect( "UNLOCK_MP", 0 );
                UpdatePauseSelect( "CANCEL_MP", 1 );
                // Two selectable items: slot 0 and slot 1.
                UpdateMenuSelection( 2, 2 );
                
                // Back is blocked while a purchase transaction is pending. Otherwise it returns to
                // sub_state 0, which rebuilds the grid, and puts the cursor back on the upgrade
                // that was being viewed.
                if ( PressedBack() && !iap_waiting )
                {
                    audio.PlayCueUI( 35 );
                    ui_manager[2].DestroyAll();
                    
                    sub_state = 0;
                    state_timer = 0;
                    setGOPos( unlocks.unlock_name[unlock_selection] + "_MP" );
                }
                if ( Time.realtimeSinceStartup > time && PressedEnter() )
                {
                    HighlightSelection( 2, 2, menu_selection );
                    
                    switch( menu_selection )
                    {
                        case 0:
                            if ( !iap_waiting )
                            {
                                // The upgrade is bought with points when its cost is at most the
                                // balance. For example, with 1200 points and a cost of 1000 the
                                // balance drops to 200; with 900 points the purchase transaction
                                // path is taken instead.
                                if ( unlocks.unlock_vp[unlock_selection] <= victory_points )
                                {
                                    audio.PlayCueUI( 23 );
                                    victory_points -= unlocks.unlock_vp[unlock_selection];
                                    // Marked complete before returning to sub_state 0, so the
                                    // rebuilt grid shows the upgrade disabled and its point turned
                                    // off.
                                    unlocks.unlock_complete[unlock_selection] = true;
                                    unlocks.NewUnlock( unlock_selection );
                                    
                                     sub_state = 0;
                                     state_timer = 0;
                                    ui_manager[2].DestroyAll();
                                    flurry_params.Clear();
                                    flurry_params.Add("upgrade", unlocks.unlock_name[unlock_selection]);
                                    FlurryAndroid.logEvent("upgrade_vp_purchase", flurry_params);
                                    if ( Debug.isDebugBuild )
                                    {
										Debug.Log( "Flurry: upgrade_vp_purchase" );
                                    }
                                    // The cursor moves to DONE because the entry just bought is
                                    // disabled when the grid is rebuilt.
                                    setGOPos( "DONE_MP" );
                                }
                                else
                                {
                                    // iap_waiting blocks Back, UPGRADE and CANCEL in this popup
                                    // until something else clears it.
                                    iap_waiting = true;
                                    Start_IAP_Transaction( IAP_MODE.UPGRADE );
                                }
                            }
                            break;
                        case 1:
                            if ( !iap_waiting )
                            {
                                audio.PlayCueUI( 35 );
                                
                                sub_state = 0;
                                state_timer = 0;
                                ui_manager[2].DestroyAll();
                                
                                // The decline event is logged only when the player could have
                                // afforded the upgrade with points.
                                if ( victory_points >= unlocks.unlock_vp[unlock_selection] )
                                {
                                    flurry_params.Clear();
                                    flurry_params.Add("upgrade", unlocks.unlock_name[unlock_selection]);
                                    FlurryAndroid.logEvent("upgrade_vp_decline", flurry_params);
                                    if ( Debug.isDebugBuild )
                                    {
										Debug.Log( "Flurry: upgrade_vp_decline" );
                                    }
                                }
                                setGOPos( unlocks.unlock_name[unlock_selection] + "_MP" );
                            }
                            break;
                    }
                    
                }
                break;
            case 3:
                // Leaving the screen: from the in-game pause menu it returns to gameplay and
                // restores the sub_state saved in old_sub_state; otherwise it goes to the main
                // menu.
                if ( ingame_options )
                {
                    ui_manager[2].DestroyAll();
                    next_game_state = GameState.GS_GAMEPLAY;
                    sub_state = old_sub_state;
                    pause_state = 0;
                }
                else
                {
                    ui_manager[2].DestroyAll();
                    next_game_state = GameState.GS_MAIN_MENU;
                    sub_state = 0;
                }                
                // This runs on every frame spent in sub_state 3.
                FlurryAndroid.logEvent("menu_upgrades_closed");
                if ( Debug.isDebugBuild )
                {
                    Debug.Log( "Flurry: menu_upgrades_closed" );
                }
                break;
             case 4:
                // Single-item screen: Enter on slot 0 after the real-time gate returns to
                // sub_state 0, which rebuilds the upgrade grid.
                if ( PSPhoneSlided )
                {
                    UpdatePauseSelect( "BACK_MP", 0 );
                }
                UpdateMenuSelection( 1, 2 );
                if ( Time.realtimeSinceStartup > time && PressedEnter() )
                {
                    HighlightSelection( 1, 2, menu_selection );
                    if ( menu_selection  == 0 )
                    {
                        audio.PlayCueUI( 35 );
                        sub_state = 0;
                        state_timer = 0;
                        ui_manager[2].DestroyAll();
                    }                
                }
                break;
        }
        MenuUpdate();
    }
    
    /// <summary>
    /// Starts closing the upgrade screen. It saves stats now, but the switch of game state happens
    /// in sub_state 3 on the next UnlocksUpdate. The cursor goes back to the unlocks entry of
    /// whichever menu opened this screen.
    /// </summary>
    private void CloseUnlocks()
    {
        sub_state = 3;
        state_timer = 0;
        SaveStats();
        if ( ingame_options )
        {
            setGOPos( "PAUSE_UNLOCKS_MP" );
        }
        else
        {
            setGOPos( "UNLOCKS_MP" );
        }
    }
    
    /// <summary>
    /// Returns from the controls screen to the options screen. It sets a 0.4 s real-time input
    /// gate, puts the cursor on the customise entry and logs the change summary if any setting was
    /// changed.
    /// </summary>
    private void CloseControls()
    {
        ui_manager[2].DestroyAll();
        next_game_state = GameState.GS_OPTIONS;
        sub_state = 0;
        audio.PlayCueUI( 35 );
        time = Time.realtimeSinceStartup + 0.4f;
        setGOPos( "OPTIONS_CUSTOMIZE_MP" );
        FlurryAndroid.logEvent("menu_controls_closed");
        if ( Debug.isDebugBuild )
        {
            Debug.Log( "menu_controls_closed" );
        }
        LogControlChange();
    }
    
    /// <summary>
    /// Per-frame driver for the control-customisation screen. Sub_state 0 builds a layout that
    /// depends on tilt_movement and touch_movement, and sub_state 1 cycles the selected option on
    /// Enter. After the switch, the value text of each row is refreshed every frame from
    /// control_options.
    /// </summary>
    public void ControlsUpdate()
    {
        state_timer += FRAMETIME_ACTUAL;
        var menu_pos = SCREEN_CENTER;
        
        int m;
        switch ( sub_state )
        {
            case 0:
                // Cleared when the screen is built, so controls_changed only records edits made
                // during this visit.
                controls_changed = false;
                menu_pos = SCREEN_CENTER;
                ui_manager[2].CreateUIElement( menu_pos - Vector2.up * 300.0f, 7500, UIElementType.SCREEN_TITLE, GetMoveTypeName() + " CONTROLS - CUSTOMIZE" );
                
                m = 0;
                
                menu_pos = SCREEN_CENTER - Vector2.up*220;
                
                menu_ui[m] = ui_manager[2].CreateUIElement( menu_pos, 7500, UIElementType.MENU_OPTION, "ALIGNMENT", "LEFT" );
                menu_rect[m] = RectButtonSmall( menu_pos + (Vector2.right*OO_RIGHT) );
                // In tilt mode the alignment row is shown as unavailable and the y position is not
                // advanced past it. The down link is registered from DONE instead of from
                // alignment.
                if ( !tilt_movement )
                {
                    addActionMP( "CONTROLS_ALIGNMENT_MP", "CONTROLS_SENSITIVITY_MP", MouseTabControlPoint.addDownAction );
                    menu_pos.y += MENU_SPACING_SMALL;
                }
                else
                {
					addActionMP( "CONTROLS_DONE_MP", "CONTROLS_SENSITIVITY_MP", MouseTabControlPoint.addDownAction );
                    ui_manager[2].ui_element[menu_ui[m]].unlocked = false;
                }
                m++;
                
                menu_ui[m] = ui_manager[2].CreateUIElement( menu_pos , 7500, UIElementType.MENU_OPTION, "SENSITIVITY", "NORMAL" );
                menu_rect[m] = RectButtonSmall( menu_pos + (Vector2.right*OO_RIGHT) );
                menu_pos.y += MENU_SPACING_SMALL;
                // The sensitivity row's label depends on the mode: ACCELERATION in standard mode,
                // SLIDER SIZE for touch, and the default SENSITIVITY for tilt.
                if ( !tilt_movement && !touch_movement )
                {
					addActionMP( "CONTROLS_SENSITIVITY_MP", "CONTROLS_WIDTH_MP", MouseTabControlPoint.addDownAction );
                    addActionMP( "CONTROLS_WIDTH_MP", "CONTROLS_WARP_MP", MouseTabControlPoint.addDownAction );
                    ui_manager[2].ui_element[menu_ui[m]].display_string = "ACCELERATION";
                }	
                else if ( touch_movement )
                {
                    addActionMP( "CONTROLS_SENSITIVITY_MP", "CONTROLS_WARP_MP", MouseTabControlPoint.addDownAction );
                    ui_manager[2].ui_element[menu_ui[m]].display_string = "SLIDER SIZE";
                }
                m++;
                
                // A value of 0 means there is no movement-width row. In standard mode it holds the
                // y of the row reserved for width, and warp is pushed one row further down.
                float width_row_y = 0;
                if ( !tilt_movement && !touch_movement )
                {
                    width_row_y = menu_pos.y;
                    menu_pos.y += MENU_SPACING_SMALL;
                }
                else
                {
                    // Without a width row the gap before WARP ACTION is TILE_SIZE instead of one
                    // small menu step.
                    menu_pos.y += TILE_SIZE;
                }
                menu_ui[m] = ui_manager[2].CreateUIElement( menu_pos , 7500, UIElementType.MENU_OPTION, "WARP ACTION", "BUTTON" );
                menu_rect[m] = RectButtonSmall( menu_pos + (Vector2.right*OO_RIGHT) );
                m++;
                
                menu_pos.y += MENU_SPACING_SMALL;
                menu_ui[m] = ui_manager[2].CreateUIElement( menu_pos , 7500, UIElementType.MENU_OPTION, "ACTION LAYOUT", "TYPE 1" );
                menu_rect[m] = RectButtonSmall( menu_pos + (Vector2.right*OO_RIGHT) );
                m++;
                
                // DONE sits 2.5 small steps below centre in standard mode and 2.25 in the other
                // modes.
                if ( !tilt_movement && !touch_movement )
                {
                    menu_pos.y = SCREEN_CENTER.y + (MENU_SPACING_SMALL*2.5f);
                }
                else
                {
                    menu_pos.y = SCREEN_CENTER.y + (MENU_SPACING_SMALL*2.25f);
                }
                menu_ui[m] = ui_manager[2].CreateUIElement( menu_pos, 7500, UIElementType.MEDIUM_MENU_ITEM, "DONE" );
                menu_rect[m] = RectButtonLarge( menu_pos );
                
                // The width row is created last, so it takes slot 5 after DONE's slot 4, but it is
                // drawn at the remembered y between sensitivity and warp. CONTROLS_MAX tells the
                // selection code whether slot 5 exists.
                if ( width_row_y > 0 )
                {
                    menu_pos.y = width_row_y;
                    m++;
                    menu_ui[m] = ui_manager[2].CreateUIElement( menu_pos , 7500, UIElementType.MENU_OPTION, "MOVEMENT WIDTH", "NORMAL" );
                    menu_rect[m] = RectButtonSmall( menu_pos + (Vector2.right*OO_RIGHT) );
                    CONTROLS_MAX = 6;
                }
                else
                {
                    CONTROLS_MAX = 5;
                }
                
                menu_selection = -1;
                // The cursor starts on DONE.
                setGOPos( "CONTROLS_DONE_MP" );
                
                // Called after all down links for this layout have been added with addActionMP.
                SetControlsActions();
                sub_state = 1;
                state_timer = 0;
                break;
            
            case 1:
                if ( state_timer > 0.5f )
                {
                    // Maps each named point to its menu slot: alignment 0, sensitivity 1, warp 2,
                    // layout 3, DONE 4 and width 5.
                    UpdatePauseSelect( "CONTROLS_ALIGNMENT_MP", 0 );
                    UpdatePauseSelect( "CONTROLS_SENSITIVITY_MP", 1 );
                    UpdatePauseSelect( "CONTROLS_WARP_MP", 2 );
                    UpdatePauseSelect( "CONTROLS_LAYOUT_MP", 3 );
                    UpdatePauseSelect( "CONTROLS_DONE_MP", 4 );
                    UpdatePauseSelect( "CONTROLS_WIDTH_MP", 5 );
                    
                    UpdateMenuSelection( CONTROLS_MAX, 2 );
                    
                    if ( PressedBack() )
                    {
                        CloseControls();
                    }
                    if ( PressedEnter() && menu_selection > -1 )
                    {
                        HighlightSelection( CONTROLS_MAX, 2, menu_selection );
                        // Each change starts a new 0.4 s real-time gate, so Enter cannot change an
                        // option again until it has passed.
                        if ( Time.realtimeSinceStartup > time )
                        {
                            switch( menu_selection )
                            {
                                case 0:
                                    // Three-way cycle: 0 → 1 → 2 → 0. Sensitivity, button layout
                                    // and width use the same pattern, while warp is a plain on/off
                                    // toggle.
                                    control_options.alignment = (control_options.alignment+1)%3;
                                    UpdateControlOptions();
                                    audio.PlayCueUI( 31 );
                                    time = Time.realtimeSinceStartup + 0.4f;
                                    controls_changed = true;
                                    break;
                                case 1:
                                    control_options.sensitivity = (control_options.sensitivity+1)%3;
                                    UpdateControlOptions();
                                    audio.PlayCueUI( 31 );
                                    time = Time.realtimeSinceStartup + 0.4f;
                                    controls_changed = true;
                                    break;
                                case 2:
                                    control_options.warp_touch = !control_options.warp_touch;
                                    UpdateControlOptions();
                                    audio.PlayCueUI( 31 );
                                    time = Time.realtimeSinceStartup + 0.4f;
                                    controls_changed = true;
                                    break;
                                case 3:
                                    control_options.button_layout = (control_options.button_layout+1)%3;
                                    UpdateControlOptions();
                                    audio.PlayCueUI( 31 );
                                    time = Time.realtimeSinceStartup + 0.4f;
                                    controls_changed = true;
                                    break;
                                case 4:
                                    CloseControls();
                                    break;  
                                case 5:
                                    control_options.dpad_width = (control_options.dpad_width+1)%3;
                                    UpdateControlOptions();
                                    audio.PlayCueUI( 31 );
                                    time = Time.realtimeSinceStartup + 0.4f;
                                    controls_changed = true;
                                    break;      
                            }
                        }
                    }
                }
                break;

        }
        
        // Value texts are rewritten every frame from control_options, so a change shows on the
        // next frame without rebuilding the menu.
        ui_manager[2].ui_element[menu_ui[0]].display_string2 = GetInputAlignmentName();
        ui_manager[2].ui_element[menu_ui[1]].display_string2 = GetInputSensitivityName();
        ui_manager[2].ui_element[menu_ui[2]].display_string2 = GetInputWarpName();
        // button_layout is stored as 0 to 2 but shown as TYPE 1 to TYPE 3.
        ui_manager[2].ui_element[menu_ui[3]].display_string2 = "TYPE " + (control_options.button_layout+1);
        // The width row exists only when CONTROLS_MAX is 6. It is disabled while alignment is 2
        // and enabled for any other alignment.
        if ( CONTROLS_MAX == 6 )
        {
            if ( control_options.alignment == 2 )
            {
                ui_manager[2].ui_element[menu_ui[5]].unlocked = false;
                // SetControlsActions runs only when the width point's enabled state actually
                // flips, not on every frame.
                if ( mousePoints["CONTROLS_WIDTH_MP"].isEnabled )
                {
                    mousePoints["CONTROLS_WIDTH_MP"].isEnabled = false;
                    SetControlsActions();
                }
            }
            else
            {
                ui_manager[2].ui_element[menu_ui[5]].unlocked = true;
                ui_manager[2].ui_element[menu_ui[5]].display_string2 = GetInputDpadWidthName();
                if ( !mousePoints["CONTROLS_WIDTH_MP"].isEnabled )
                {
                    mousePoints["CONTROLS_WIDTH_MP"].isEnabled = true;
                    SetControlsActions();
                }
            }
        }
        
        MenuUpdate();
    }
    
    /// <summary>
    /// Sends one event with the current camera tilt, auto-upgrade, sound, music and control-type
    /// settings, but only if options_changed is set. The shared parameter collection is cleared
    /// first so this event carries only its own keys.
    /// </summary>
    public void LogOptionsChange()
    {
        if ( options_changed )
        {
            flurry_params.Clear();
            // mouse_tilt maps 2 to HIGH and 1 to LOW; any other value is reported as OFF.
            flurry_params.Add("camera_tilt", ( mouse_tilt == 2 ) ? "HIGH" : ( mouse_tilt == 1) ? "LOW" : "OFF");
            flurry_params.Add("auto_upgrade", auto_upgrade ? "ON" : "OFF");
            flurry_params.Add("sound_fx", option_sfx ? "ON" : "OFF");
            flurry_params.Add("music", option_music ? "ON" : "OFF");
            flurry_params.Add("controls", GetMoveTypeName() );
            FlurryAndroid.logEvent("menu_options_changed", flurry_params);
            if ( Debug.isDebugBuild )
            {
                Debug.Log( "Flurry: menu_options_changed" );
            }
        }
    }
    
    public void LogGraphicsChange()
    {
        if ( graphics_changed )
        {
            flurry_params.Clear();
            // extra_gfx maps 2 to HIGH and 1 to MEDIUM; any other value is reported as LOW.
            flurry_params.Add("extra_gfx", ( extra_gfx == 2 ) ? "HIGH" : ( extra_gfx == 1) ? "MEDIUM" : "LOW");
            FlurryAndroid.logEvent("menu_graphics_changed", flurry_params);
            if ( Debug.isDebugBuild )
            {
                Debug.Log( "Flurry: menu_graphics_changed" );
            }
        }
    }
    
    /// <summary>
    /// Reports the five control settings with the same value names shown on the controls screen,
    /// and only when controls_changed is set.
    /// </summary>
    public void LogControlChange()
    {
        if ( controls_changed )
        {
            flurry_params.Clear();
            flurry_params.Add("alignment", GetInputAlignmentName() );
            flurry_params.Add("sensitivity", GetInputSensitivityName() );
            flurry_params.Add("warp_touch", GetInputWarpName() );
            flurry_params.Add("button_layout", "TYPE " + (control_options.button_layout+1) );
            flurry_params.Add("dpad_width", GetInputDpadWidthName() );
            FlurryAndroid.logEvent("menu_controls_changed", flurry_params);
            if ( Debug.isDebugBuild )
            {
                Debug.Log( "Flurry: menu_controls_changed" );
            }
        }
    }
    
    /// <summary>
    /// Saves stats and leaves the options screen. From the in-game pause menu it returns to
    /// gameplay, restores old_sub_state and puts the cursor on the pause menu's options entry;
    /// otherwise it returns to the main menu's options entry.
    /// </summary>
    private void CloseOptions()
    {
        SaveStats();
        if ( ingame_options )
        {
            ui_manager[2].DestroyAll();
            next_game_state = GameState.GS_GAMEPLAY;
            sub_state = old_sub_state;
            pause_state = 0;
            audio.PlayCueUI( 35 );
            setGOPos( "PAUSE_OPTIONS_MP" );
        }
        else
        {
            ui_manager[2].DestroyAll();
            next_game_state = GameState.GS_MAIN_MENU;
            sub_state = 0;
            audio.PlayCueUI( 35 );
            setGOPos( "OPTIONS_MP" );
        }
        FlurryAndroid.logEvent("menu_options_closed");
        if ( Debug.isDebugBuild )
        {
            Debug.Log( "Flurry: menu_options_closed" );
        }
        // The change summary is sent after the close event, and only if options_changed is set.
        LogOptionsChange();
    }
}
}
