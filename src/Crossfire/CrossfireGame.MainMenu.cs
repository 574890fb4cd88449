/*
 * Runs the main menu as a small state machine on sub_state. State 0 builds the title, menu items,
 * hit rects and controller navigation links on UI layer 1, then moves to state 1. State 1 waits
 * half a second, then maps the mouse to a selection and acts on Enter or Back. States 2 and 3
 * build and run the quit confirmation. While in state 1, CodeUpdate also watches for a directional
 * press sequence that calls RainbowButton. The menu_ui, menu_rect and menu_selection values share
 * one index space, so an item's slot number is also its case in the Enter switch. The reset
 * helpers at the end clear gameplay, score and UI state for other screens.
 */
using UnityEngine;

namespace Crossfire
{
    public partial class CrossfireGame
    {
        /// <summary>
        /// Steps through the sequence Up, Up, Down, Down, Left, Right, Left, Right, one state per
        /// press. Each step accepts only its own direction with none of the other five inputs
        /// pressed on the same frame. Any other press sends the sequence back to 0, and that press
        /// is not re-checked as a new first step. For example, Up Up Up fails at the third Up, and
        /// the Downs that follow do not restart anything. Frames with no press leave the state
        /// unchanged.
        /// </summary>
        public void CodeUpdate()
        {
            // The timer runs only while a sequence is in progress, because state 0 zeroes it on
            // every frame.
            code_time += FRAMETIME_ACTUAL;
            switch (code_sequence)
            {
                default:
                    if (PressedUp() && !PressedDown() && !PressedLeft() && !PressedRight() && !PressedEnter() && !PressedBack())
                    {
                        code_sequence = 1;
                    }
                    // This runs whether or not Up was pressed, so the 5 second limit starts
                    // counting from the first accepted press.
                    code_time = 0f;
                    break;
                case 1:
                    if (PressedUp() && !PressedDown() && !PressedLeft() && !PressedRight() && !PressedEnter() && !PressedBack())
                    {
                        code_sequence = 2;
                        // Each accepted step restarts the timer, so the limit applies to the gap
                        // between two presses, not to the whole sequence.
                        code_time = 0f;
                    }
                    else if (PressedDown() || PressedLeft() || PressedRight() || PressedEnter() || PressedBack())
                    {
                        code_sequence = 0;
                    }
                    break;
                case 2:
                    if (PressedDown() && !PressedUp() && !PressedLeft() && !PressedRight() && !PressedEnter() && !PressedBack())
                    {
                        code_sequence = 3;
                        code_time = 0f;
                    }
                    else if (PressedUp() || PressedLeft() || PressedRight() || PressedEnter() || PressedBack())
                    {
                        code_sequence = 0;
                    }
                    break;
                case 3:
                    if (PressedDown() && !PressedUp() && !PressedLeft() && !PressedRight() && !PressedEnter() && !PressedBack())
                    {
                        code_sequence = 4;
                        code_time = 0f;
                    }
                    else if (PressedUp() || PressedLeft() || PressedRight() || PressedEnter() || PressedBack())
                    {
                        code_sequence = 0;
                    }
                    break;
                case 4:
                    if (PressedLeft() && !PressedUp() && !PressedDown() && !PressedRight() && !PressedEnter() && !PressedBack())
                    {
                        code_sequence = 5;
                        code_time = 0f;
                    }
                    else if (PressedUp() || PressedDown() || PressedRight() || PressedEnter() || PressedBack())
                    {
                        code_sequence = 0;
                    }
                    break;
                case 5:
                    if (PressedRight() && !PressedUp() && !PressedDown() && !PressedLeft() && !PressedEnter() && !PressedBack())
                    {
                        code_sequence = 6;
                        code_time = 0f;
                    }
                    else if (PressedUp() || PressedDown() || PressedLeft() || PressedEnter() || PressedBack())
                    {
                        code_sequence = 0;
                    }
                    break;
                case 6:
                    if (PressedLeft() && !PressedUp() && !PressedDown() && !PressedRight() && !PressedEnter() && !PressedBack())
                    {
                        code_sequence = 7;
                        code_time = 0f;
                    }
                    else if (PressedUp() || PressedDown() || PressedRight() || PressedEnter() || PressedBack())
                    {
                        code_sequence = 0;
                    }
                    break;
                case 7:
                    if (PressedRight() && !PressedUp() && !PressedDown() && !PressedLeft() && !PressedEnter() && !PressedBack())
                    {
                        code_sequence = 8;
                        code_time = 0f;
                    }
                    else if (PressedUp() || PressedDown() || PressedLeft() || PressedEnter() || PressedBack())
                    {
                        code_sequence = 0;
                    }
                    break;
                // This fires on the call after the final Right, and the sequence resets so it can
                // be entered again.
                case 8:
                    RainbowButton();
                    code_sequence = 0;
                    break;
            }
            // Gaps longer than 5 seconds abandon the sequence. With 60 steps per second, that is
            // roughly 300 idle frames after the last accepted press.
            if (code_time > 5f)
            {
                code_sequence = 0;
            }
        }

        /// <summary>
        /// Called once per frame while the main menu is active. Each branch that leaves the menu
        /// sets next_game_state, destroys layer 1 and puts sub_state back to 0, so the next visit
        /// rebuilds the whole menu.
        /// </summary>
        public void MainMenuUpdate()
        {
            // The menu input jumps to options from any sub-state. It returns early, so MenuUpdate
            // is skipped for this frame.
            if (PressedMenu())
            {
                this.ingame_options = false;
                this.next_game_state = GameState.GS_OPTIONS;
                this.sub_state = 0;
                this.state_timer = 0f;
                this.ui_manager[1].DestroyAll();
                this.setGOPos("OPTIONS_DONE_MP");
                return;
            }
            Vector2 pos = Vector2.zero;
            this.state_timer += FRAMETIME_ACTUAL;
            switch (this.sub_state)
            {
                case 0:
                    // Sets the controller navigation graph between the mouse points. It has two
                    // layouts, because STORE, MORE_GAMES and GOOGLE_PLAY form a side column only
                    // when monetization is allowed.
                    if (ContentLockConstants.MonetizationAllowed())
                    {
                        mousePoints["PLAY_MP"].leftAction.target = mousePoints["GOOGLE_PLAY_MP"].upAction.target = mousePoints["MORE_GAMES_MP"].downAction.target = mousePoints["STORE_MP"];

                        // In this chained assignment, every target on the left receives whatever
                        // MORE_GAMES_MP's left target already holds, because that is the value the
                        // chain ends on.
                        mousePoints["PLAY_MP"].rightAction.target =
                            mousePoints["UNLOCKS_MP"].rightAction.target =
                            mousePoints["ACHIEVE_MP"].rightAction.target =
                            mousePoints["OPTIONS_MP"].rightAction.target =
                            mousePoints["MUSIC_MP"].rightAction.target =
                            mousePoints["EXIT_MP"].rightAction.target =
                            mousePoints["STORE_MP"].leftAction.target =
                            mousePoints["MORE_GAMES_MP"].leftAction.target;

                        mousePoints["MUSIC_MP"].leftAction.target =
                            mousePoints["GOOGLE_PLAY_MP"].downAction.target =
                            mousePoints["STORE_MP"].upAction.target = mousePoints["MORE_GAMES_MP"];

                        mousePoints["UNLOCKS_MP"].leftAction.target =
                            mousePoints["ACHIEVE_MP"].leftAction.target =
                            mousePoints["OPTIONS_MP"].leftAction.target =
                            mousePoints["STORE_MP"].downAction.target =
                            mousePoints["MORE_GAMES_MP"].upAction.target = mousePoints["GOOGLE_PLAY_MP"];
                    }
                    else
                    {
                        // Without the side column, left or right from any of the six vertical
                        // items goes to STORE. STORE then wraps back into the list: left, right
                        // and down lead to PLAY, and up leads to EXIT.
                        mousePoints["PLAY_MP"].leftAction.target =
                            mousePoints["UNLOCKS_MP"].leftAction.target =
                            mousePoints["ACHIEVE_MP"].leftAction.target =
                            mousePoints["OPTIONS_MP"].leftAction.target =
                            mousePoints["MUSIC_MP"].leftAction.target =
                            mousePoints["EXIT_MP"].leftAction.target =
                            mousePoints["PLAY_MP"].rightAction.target =
                            mousePoints["UNLOCKS_MP"].rightAction.target =
                            mousePoints["ACHIEVE_MP"].rightAction.target =
                            mousePoints["OPTIONS_MP"].rightAction.target =
                            mousePoints["MUSIC_MP"].rightAction.target =
                            mousePoints["EXIT_MP"].rightAction.target = mousePoints["STORE_MP"];
                        mousePoints["STORE_MP"].leftAction.target = mousePoints["STORE_MP"].rightAction.target = mousePoints["PLAY_MP"];
                        mousePoints["STORE_MP"].upAction.target = mousePoints["EXIT_MP"];
                        mousePoints["STORE_MP"].downAction.target = mousePoints["PLAY_MP"];
                    }

                    this.code_sequence = 0;
                    if (Debug.isDebugBuild)
                    {
                        Debug.Log("Starting Game");
                    }
                    if (this.illegal_values > 0)
                    {
                        if (Debug.isDebugBuild)
                        {
                            Debug.Log("Data Lost");
                        }
                    }
                    else if (Debug.isDebugBuild)
                    {
                        Debug.Log("Data Valid");
                    }
                    // The guard stops a second title from being made if the title survived on
                    // layer 1. CancelQuit destroys everything, so the title is rebuilt there.
                    if (!this.ui_manager[1].TypeExists(UIElementType.TITLE_CROSSFIRE))
                    {
                        int title = this.ui_manager[1].CreateUIElement(SCREEN_CENTER - (Vector2.up * 200f), 8000, UIElementType.TITLE_CROSSFIRE);
                        this.ui_manager[1].ui_element[title].special = true;
                    }
                    // The vertical list starts 100 above the centre. It runs
                    // play, then four small items spaced by MENU_SPACING_SMALL. Play sits 90 units
                    // above upgrades because it uses the larger button.
                    pos = SCREEN_CENTER;
                    pos.y -= 100f;
                    this.menu_ui[0] = this.ui_manager[1].CreateUIElement(pos, 7500, UIElementType.MEDIUM_MENU_ITEM, "PLAY");
                    // A hit rect is stored at the same index as its element, because the selection
                    // tests read menu_rect[i] together with menu_ui[i].
                    this.menu_rect[0] = this.RectButtonLarge(pos);
                    pos.y += 90f;
                    this.menu_ui[1] = this.ui_manager[1].CreateUIElement(pos, 7500, UIElementType.MENU_ITEM, "UPGRADES");
                    this.menu_rect[1] = this.RectButtonSmall(pos);
                    pos.y += MENU_SPACING_SMALL;
                    this.menu_ui[2] = this.ui_manager[1].CreateUIElement(pos, 7500, UIElementType.MENU_ITEM, "ACHIEVEMENTS");
                    this.menu_rect[2] = this.RectButtonSmall(pos);
                    pos.y += MENU_SPACING_SMALL;
                    this.menu_ui[3] = this.ui_manager[1].CreateUIElement(pos, 7500, UIElementType.MENU_ITEM, "OPTIONS");
                    this.menu_rect[3] = this.RectButtonSmall(pos);
                    pos.y += MENU_SPACING_SMALL;
                    this.menu_ui[4] = this.ui_manager[1].CreateUIElement(pos, 7500, UIElementType.MENU_ITEM, "MUSIC PLAYER");
                    this.menu_rect[4] = this.RectButtonSmall(pos);
                    // Until unlock 2 is complete, this item is locked. UpdateMenuSelection then
                    // ignores hovers on it, unless game_state casts to 0.
                    this.ui_manager[1].ui_element[this.menu_ui[4]].unlocked = this.unlocks.unlock_complete[2];
                    // Y grows downward here, as the list above shows. This item sits 450 right of
                    // centre and 300 below it.
                    pos = SCREEN_CENTER + (Vector2.up * 300f) + (Vector2.right * 450f);
                    this.menu_ui[5] = this.ui_manager[1].CreateUIElement(pos, 7500, UIElementType.RAINBOW);
                    this.ui_manager[1].ui_element[this.menu_ui[5]].special2 = 1;
                    this.menu_rect[5] = this.RectButtonWave(pos);
                    // BUY is placed 450 left of centre and 281 above it. MORE goes 281 below on
                    // the same column, and GOOGLE PLAY goes at centre height between them.
                    pos = SCREEN_CENTER + (Vector2.up * -281f) - (Vector2.right * 450f);
                    this.menu_ui[6] = this.ui_manager[1].CreateUIElement(pos, 7500, UIElementType.MENU_ITEM, "BUY");
                    this.ui_manager[1].ui_element[this.menu_ui[6]].special2 = 77;
                    this.ui_manager[1].ui_element[this.menu_ui[6]].anim_state2 = 35f;
                    this.ui_manager[1].ui_element[this.menu_ui[6]].anim_state3 = 35f;
                    this.menu_rect[6] = this.RectButtonWave(pos);
                    // Slots 9 and U_BASE get an element and rect only in this branch.
                    if (ContentLockConstants.MonetizationAllowed())
                    {
                        pos = SCREEN_CENTER + (Vector2.up * 281f) - (Vector2.right * 450f);
                        this.menu_ui[9] = this.ui_manager[1].CreateUIElement(pos, 7500, UIElementType.MENU_ITEM, "MORE");
                        this.ui_manager[1].ui_element[this.menu_ui[9]].special2 = 77;
                        this.ui_manager[1].ui_element[this.menu_ui[9]].anim_state2 = 35f;
                        this.ui_manager[1].ui_element[this.menu_ui[9]].anim_state3 = 35f;
                        this.menu_rect[9] = this.RectButtonWave(pos);
                        pos = SCREEN_CENTER - (Vector2.up * 0f) - (Vector2.right * 450f);
                        this.menu_ui[U_BASE] = this.ui_manager[1].CreateUIElement(pos, 7500, UIElementType.MENU_ITEM, "GOOGLE PLAY");
                        this.ui_manager[1].ui_element[this.menu_ui[U_BASE]].special2 = 77;
                        this.ui_manager[1].ui_element[this.menu_ui[U_BASE]].anim_state2 = 35f;
                        this.ui_manager[1].ui_element[this.menu_ui[U_BASE]].anim_state3 = 35f;
                        this.menu_rect[U_BASE] = this.RectButtonWave(pos);
                    }
                    // EXIT sits 230 + MENU_SPACING_SMALL below centre, apart from the vertical
                    // list.
                    pos = SCREEN_CENTER + (Vector2.up * 230f);
                    pos.y += MENU_SPACING_SMALL;
                    this.menu_ui[7] = this.ui_manager[1].CreateUIElement(pos, 7500, UIElementType.MENU_ITEM, "EXIT");
                    this.menu_rect[7] = this.RectButtonSmall(pos);
                    // Slot 8 has no item here, but the hover tests read it: clear what another screen left.
                    this.menu_rect[8] = new Rect();
                    // -1 means nothing is selected. Enter is ignored until a hover or navigation
                    // sets a slot.
                    this.menu_selection = -1;
                    this.player_manager.num_players = 1;
                    // The build runs once; the next frames fall into the input handling below.
                    // Resetting state_timer starts the 0.5 second input delay.
                    this.sub_state = 1;
                    this.PlayMusicTrack(6);
                    this.state_timer = 0f;
                    break;

                case 1:
                    break;

                case 2:
                    this.setGOPos("NO_MP");
                    pos = SCREEN_CENTER;
                    this.sub_state = 3;
                    // The 0.4 second realtime guard keeps the Enter press that opened this dialog
                    // from also confirming it. The dialog's Enter check waits until realtime
                    // passes this value.
                    this.time = Time.realtimeSinceStartup + 0.4f;
                    this.state_timer = 0f;
                    this.ui_manager[1].DestroyAll();
                    // The header sits one MENU_SPACING_LARGE above centre, YES sits at centre and
                    // NO sits one spacing below.
                    pos.y -= MENU_SPACING_LARGE;
                    this.ui_manager[1].CreateUIElement(pos, 7500, UIElementType.SMALL_POPUP, "CONFIRM QUIT");
                    pos.y += MENU_SPACING_LARGE;
                    this.menu_ui[0] = this.ui_manager[1].CreateUIElement(pos, 7500, UIElementType.MEDIUM_MENU_ITEM, "YES");
                    this.menu_rect[0] = this.RectButtonLarge(pos);
                    pos.y += MENU_SPACING_LARGE;
                    this.menu_ui[1] = this.ui_manager[1].CreateUIElement(pos, 7500, UIElementType.MEDIUM_MENU_ITEM, "NO");
                    this.menu_rect[1] = this.RectButtonLarge(pos);
                    // The old selection index is cleared, so the highlight does not carry over
                    // into the two-item dialog.
                    this.menu_selection = -1;
                    break;
            }
            // The press sequence is tracked from the first frame of state 1, even before the 0.5
            // second delay below ends.
            if (this.sub_state == 1)
            {
                this.CodeUpdate();
            }
            // The half-second wait after each build keeps the press that opened the menu from also
            // choosing an item.
            if ((this.sub_state == 1) && (this.state_timer > 0.5f))
            {
                this.UpdateMenuSelection(MAIN_MENU_OPTIONS, 1);
                if (!this.touch.tapped && !this.touch.double_tap)
                {
                    this.MainMenuUpdateSelection();
                }
                // Because this is an if/else-if chain, holding B or V on a frame hides Back on
                // that frame.
                if (Input.GetKey(KeyCode.B))
                {
                    PSPhoneSlided = true;
                    SetControlType(MoveInputType.BUTTONS);
                }
                else if (Input.GetKey(KeyCode.V))
                {
                    PSPhoneSlided = false;
                }
                else if (this.PressedBack())
                {
                    this.sub_state = 2;
                    this.state_timer = 0f;
                }
                // While a purchase prompt is open, the pulse is held at 1.5 on every frame.
                if (this.iap_waiting)
                {
                    this.overlay_victory_pulse = 1.5f;
                }
                // Enter acts only when a slot is selected, the realtime guard set for the quit
                // dialog has passed, and no purchase is pending.
                if (this.PressedEnter() && ((this.menu_selection > -1) && (this.time < Time.realtimeSinceStartup)) && !this.iap_waiting)
                {
                    this.HighlightSelection(MAIN_MENU_OPTIONS, 1, this.menu_selection);
                    this.audio.PlayCueUI(UIAudio.UI_BACK);
                    // The cases follow slot indices. For example, slot 0 is PLAY, 4 is MUSIC
                    // PLAYER, 5 is the rainbow button, 6 is BUY, 7 is EXIT and 9 is MORE.
                    switch (this.menu_selection)
                    {
                        case 0:
                            FlurryAndroid.logEvent("menu_play_pressed");
                            if (Debug.isDebugBuild)
                            {
                                Debug.Log("Flurry: menu_play_pressed");
                            }
                            this.next_game_state = GameState.GS_MODE_SELECT;
                            this.ui_manager[1].DestroyAll();
                            this.sub_state = 0;
                            this.state_timer = 0f;
                            break;

                        case 1:
                            FlurryAndroid.logEvent("menu_upgrades_pressed");
                            if (Debug.isDebugBuild)
                            {
                                Debug.Log("Flurry: menu_upgrades_pressed");
                            }
                            this.setGOPos("DONE_MP");
                            this.ingame_options = false;
                            this.next_game_state = GameState.GS_UNLOCKS;
                            this.sub_state = 0;
                            this.state_timer = 0f;
                            this.ui_manager[1].DestroyAll();
                            break;

                        case 2:
                            FlurryAndroid.logEvent("menu_achievements_pressed");
                            if (Debug.isDebugBuild)
                            {
                                Debug.Log("Flurry: menu_achievements_pressed");
                            }
                            this.next_game_state = GameState.GS_ACHIEVEMENTS;
                            this.sub_state = 0;
                            this.state_timer = 0f;
                            this.ui_manager[1].DestroyAll();
                            break;

                        case 3:
                            FlurryAndroid.logEvent("menu_options_pressed");
                            if (Debug.isDebugBuild)
                            {
                                Debug.Log("Flurry: menu_options_pressed");
                            }                            
                            this.setGOPos("OPTIONS_DONE_MP");
                            this.ingame_options = false;
                            this.next_game_state = GameState.GS_OPTIONS;
                            this.sub_state = 0;
                            this.state_timer = 0f;
                            this.ui_manager[1].DestroyAll();
                            break;
                        case 4:
                            // There are three paths. If unlock 2 is owned, the menu goes straight
                            // to the music player. If enough victory points are held, an in-game
                            // confirmation alert is shown. Otherwise a store transaction starts.
                            // For example, with unlock_vp[2] at 5000, a player with 6000 points
                            // gets the alert, and one with 4000 goes to the transaction.
                            if (unlocks.unlock_complete[2])
                            {
                                FlurryAndroid.logEvent("menu_music_pressed");
                                if (Debug.isDebugBuild)
                                {
                                    Debug.Log("Flurry: menu_music_pressed");
                                }
                                this.next_game_state = GameState.GS_MUSIC_PLAYER;
                                this.sub_state = 0;
                                this.state_timer = 0f;
                                this.ui_manager[1].DestroyAll();
                            }
                            else if (victory_points >= unlocks.unlock_vp[2])
                            {
                                // Both handlers are subscribed before the alert is shown. Each
                                // handler removes both on exit, so a later alert does not call
                                // them again.
                                EtceteraAndroidManager.alertButtonClickedEvent += MusicPlayerBuyClicked;
                                EtceteraAndroidManager.alertCancelledEvent += MusicPlayerBuyCanceled;
                                
                                // Setting iap_waiting blocks further Enter handling until one of
                                // the handlers clears it.
                                iap_waiting = true;
                                iap_mode = IAP_MODE.MUSIC_PLAYER;
                                EtceteraAndroid.showAlert("You haven't purchased this yet!", "You haven't purchased " + unlocks.unlock_name[2] + " yet! Do you want to purchase for " + ConvertToScore(unlocks.unlock_vp[2]) + " victory points?", "Buy", "Cancel");
                            }
                            else
                            {
                                Start_IAP_Transaction(IAP_MODE.MUSIC_PLAYER);
                            }
                            break;
                        case 5:
                            // This is the same toggle the press sequence triggers, and it still
                            // needs the achievement count.
                            RainbowButton();
                            break;

                        case 6:
                            FlurryAndroid.logEvent("menu_buy_pressed");
                            if (Debug.isDebugBuild)
                            {
                                Debug.Log("Flurry: menu_buy_pressed");
                            }
                            this.ingame_options = false;
                            this.next_game_state = GameState.GS_STORE;
                            this.sub_state = 0;
                            this.state_timer = 0f;
                            this.ui_manager[1].DestroyAll();
                            break;

                        case 7:
                            FlurryAndroid.logEvent("menu_quit_pressed");
                            if (Debug.isDebugBuild)
                            {
                                Debug.Log("Flurry: menu_quit_pressed");
                            }
                            // State 2 builds the confirmation dialog on the next frame.
                            this.sub_state = 2;
                            this.state_timer = 0f;
                            break;

                        case 8:
                            break;
                        case 9:
                            // If no interstitial can be shown, the menu switches to a failure
                            // screen. Either way the selection is cleared, so a later Enter needs
                            // a fresh hover or navigation.
                            if (!ChartBoostConnect.instance.ShowMoreGames())
                            {
                                this.ui_manager[1].DestroyAll();
                                this.sub_state = 0;                                
                                next_game_state = GameState.GS_CHARTBOOST_FAIL;
                                state_timer = 0f;
                            }
                            this.menu_selection = -1;
                            break;
                        case 10:
                            FlurryAndroid.logEvent("menu_google_play_pressed");
                            if (Debug.isDebugBuild)
                            {
                                Debug.Log("Flurry: menu_google_play_pressed");
                            }
                            // The screen chosen depends on network reachability: GS_AMAZON when no
                            // network is reachable, and GS_ACHIEVEMENTS_ANDROID otherwise.
                            next_game_state = Application.internetReachability == NetworkReachability.NotReachable ? GameState.GS_AMAZON : GameState.GS_ACHIEVEMENTS_ANDROID;
                            this.ui_manager[1].DestroyAll();
                            this.sub_state = 0;
                            this.state_timer = 0f;
                            break;
                    }
                }
            }
            // The dialog also waits 0.5 seconds after its build before it reads input.
            if ((this.sub_state == 3) && (this.state_timer > 0.5f))
            {
                this.UpdateSelect("YES_MP", 0);
                this.UpdateSelect("NO_MP", 1);
                // Only slots 0 (YES) and 1 (NO) are hit-tested here.
                this.UpdateMenuSelection(2, 1);
                if (this.PressedBack())
                {
                    CancelQuit();
                }
                if ((Time.realtimeSinceStartup > this.time) && (this.PressedEnter() && (this.menu_selection > -1)))
                {
                    this.audio.PlayCueUI(UIAudio.UI_BACK);
                    this.HighlightSelection(2, 1, this.menu_selection);
                    this.setGOPos("EXIT_MP");
                    // NO (slot 1) is remapped to case 3 before the switch, so it shares the cancel
                    // path. Any other value does nothing.
                    if (this.menu_selection == 1)
                    {
                        this.menu_selection = 3;
                    }
                    switch (this.menu_selection)
                    {
                        case 0:
                            FlurryAndroid.logEvent("menu_quit_confirmed");
                            if (Debug.isDebugBuild)
                            {
                                Debug.Log("Flurry: menu_quit_confirmed");
                            }
                            // Shutdown is called before Application.Quit, which the Unity editor
                            // ignores.
                            FlurryConnect.ShutDown();
                            Application.Quit();
                            break;
                        case 3:
                            CancelQuit();
                            break;
                    }
                }
            }
            // Camera, UI and background animation run every frame in all sub-states, except on the
            // frame that returned early above.
            this.MenuUpdate();
        }

        /// <summary>
        /// Needs at least 7 achievements. Below that, the press does nothing and no sound plays.
        /// The three flags each flip, so two presses put them back where they were.
        /// </summary>
        private void RainbowButton()
        {
            if (achievements.GetAchievementCount() >= 7)
            {
                FlurryAndroid.logEvent("menu_rainbow_pressed");
                if (Debug.isDebugBuild)
                {
                    Debug.Log("Flurry: menu_rainbow_pressed");
                }
                rainbow_super = !rainbow_super;
                rainbow_explode = !rainbow_explode;
                rainbow_shots = !rainbow_shots;
                audio.PlayCueUI(22);
            }
        }

        /// <summary>
        /// Returning to state 0 rebuilds the full main menu on the next frame, including the title
        /// and a cleared selection.
        /// </summary>
        private void CancelQuit()
        {
            FlurryAndroid.logEvent("menu_quit_canceled");
            if (Debug.isDebugBuild)
            {
                Debug.Log("Flurry: menu_quit_canceled");
            }
            sub_state = 0;

            ui_manager[1].DestroyAll();
            setGOPos("EXIT_MP");
        }

        /// <summary>
        /// Removing both subscriptions keeps a later alert from calling these handlers. Clearing
        /// iap_waiting lets Enter work on the menu again.
        /// </summary>
        private void MusicPlayerBuyCanceled()
        {
            EtceteraAndroidManager.alertButtonClickedEvent -= MusicPlayerBuyClicked;
            EtceteraAndroidManager.alertCancelledEvent -= MusicPlayerBuyCanceled;

            FlurryAndroid.logEvent("menu_music_vp_decline");
            if (Debug.isDebugBuild)
            {
                Debug.Log("Flurry: menu_music_vp_decline");
            }
            iap_waiting = false;
        }

        /// <summary>
        /// Only a button labelled exactly "Buy" counts as a purchase. Any other label takes the
        /// cancel path, which also unsubscribes.
        /// </summary>
        private void MusicPlayerBuyClicked(string button)
        {
            if (button == "Buy")
            {
                EtceteraAndroidManager.alertButtonClickedEvent -= MusicPlayerBuyClicked;
                EtceteraAndroidManager.alertCancelledEvent -= MusicPlayerBuyCanceled;

                audio.PlayCueUI(23);
                // The cost is converted to long before it is taken from the balance. For example,
                // 6000 points minus a cost of 5000 leaves 1000.
                victory_points -= (long)unlocks.unlock_vp[2];
                overlay_victory_pulse = 1.5f;
                // The item is marked owned before the state change, so the next menu build shows
                // it unlocked.
                unlocks.unlock_complete[2] = true;
                unlocks.NewUnlock(2);

                this.next_game_state = GameState.GS_MUSIC_PLAYER;
                this.sub_state = 0;
                this.state_timer = 0f;
                this.ui_manager[1].DestroyAll();
                FlurryAndroid.logEvent("menu_music_vp_purchased");
                if (Debug.isDebugBuild)
                {
                    Debug.Log("Flurry: menu_music_vp_purchased");
                }
                iap_waiting = false;
            }
            else
            {
                MusicPlayerBuyCanceled();
            }
        }

        /// <summary>
        /// The first SCROLLS slots are hit-tested with the mouse shifted left by scroll, so their
        /// rects stay in unscrolled coordinates. Slots from SCROLLS to COUNT use the raw mouse. For
        /// example, with scroll 200 and the mouse at x 500, scrolled rects are tested at x 300. If
        /// rects overlap, the highest index wins. A miss keeps the previous selection.
        /// </summary>
        public void UpdateMenuSelectionScroll(int SCROLLS, int COUNT, int UI_LAYER, float scroll)
        {
            int selection = -1;
            Vector2 point = this.mouse_position - (Vector2.right * scroll);
            for (int i = 0; i < COUNT; i++)
            {
                if (i < SCROLLS)
                {
                    if (this.menu_rect[i].Contains(point) && this.ui_manager[UI_LAYER].ui_element[this.menu_ui[i]].unlocked)
                    {
                        selection = i;
                    }
                }
                else if (this.menu_rect[i].Contains(mouse_position) && this.ui_manager[UI_LAYER].ui_element[this.menu_ui[i]].unlocked)
                {
                    selection = i;
                }
            }
            if ((this.menu_selection != selection) && (selection != -1))
            {
                this.menu_selection = selection;
            }
        }

        /// <summary>
        /// Locked slots are skipped unless game_state casts to 0. If rects overlap, the highest
        /// matching index wins. The selection only changes to a hit, so moving the mouse off every
        /// item keeps the last choice.
        /// </summary>
        public void UpdateMenuSelection(int COUNT, int UI_LAYER)
        {
            int selection = -1;
            for (int i = 0; i < COUNT; i++)
            {
                if (this.menu_rect[i].Contains(this.mouse_position) && ((this.ui_manager[UI_LAYER].ui_element[this.menu_ui[i]].unlocked) || (((int)this.game_state) == 0)))
                {
                    selection = i;
                }
            }
            if ((this.menu_selection != selection) && (selection != -1))
            {
                this.menu_selection = selection;
            }
        }

        /// <summary>
        /// Clears flash on every slot below COUNT that holds an element (not -1), then flashes the
        /// chosen slot. A selection of -1 leaves all slots unflashed.
        /// </summary>
        public void HighlightSelection(int COUNT, int UI_LAYER, int selection)
        {
            for (int i = 0; i < COUNT; i++)
            {
                if (this.menu_ui[i] != -1)
                {
                    this.ui_manager[UI_LAYER].ui_element[this.menu_ui[i]].flash = false;
                }
            }
            if (selection > -1)
            {
                this.ui_manager[UI_LAYER].ui_element[this.menu_ui[selection]].flash = true;
            }
        }

        /// <summary>
        /// Unlike UpdateMenuSelection, this changes pause_selection only on a tap. It can also set
        /// it to -1, so a tap outside every rect clears the choice.
        /// </summary>
        public void UpdatePauseSelection(int COUNT, int UI_LAYER)
        {
            int selection = -1;
            for (int i = 0; i < COUNT; i++)
            {
                if (this.menu_rect[i].Contains(this.mouse_position) && this.ui_manager[UI_LAYER].ui_element[this.menu_ui[i]].unlocked)
                {
                    selection = i;
                }
            }
            if ((this.pause_selection != selection) && this.touch.tapped)
            {
                this.pause_selection = selection;
            }
        }

        /// <summary>
        /// The second filter argument is true only in the ending state with hyper mode on. The
        /// filter is left alone while in-game options are open.
        /// </summary>
        public void MenuUpdate()
        {
            this.camera.Update();
            this.ui_manager[0].Update(true);
            this.ui_manager[1].Update(true);
            this.ui_manager[2].Update(true);
            BackgroundUpdate();
            if (!this.ingame_options)
            {
                this.audio.AdjustMusicFilter(0f, this.game_state == GameState.GS_ENDING && this.hyper_mode);
            }
        }

        /// <summary>
        /// Ends a run without destroying players or enemies. Player 0 is warped, projectiles and
        /// items are cleared, and the score is reset only on request.
        /// </summary>
        public void GameplayEnd(bool reset_score)
        {
            this.player_manager.player[0].FakeWarp();
            this.projectile_manager.DestroyAll();
            this.item_manager.DestroyAll();
            if (reset_score)
            {
                this.ResetScore();
            }
        }

        /// <summary>
        /// Full teardown of every gameplay manager, including spawn state, always followed by a
        /// score reset.
        /// </summary>
        public void ResetGameplay()
        {
            this.player_manager.DestroyAll();
            if (Debug.isDebugBuild)
            {
                Debug.Log("Destroy Player");
            }
            this.enemy_manager.DestroyAll();
            this.projectile_manager.DestroyAll();
            this.item_manager.DestroyAll();
            this.spawn_manager.Reset();
            this.particle_manager.DestroyAll();
            this.ResetScore();
        }

        /// <summary>
        /// Zeroes the run scores along with the per-run counters that the achievement checks
        /// accumulate.
        /// </summary>
        public void ResetScore()
        {
            this.score_total = 0L;
            this.score_chapter = 0L;
            this.saved_score = 0L;
            this.ach_nohit_waves = 0;
            this.ach_no_antishield_count = 0;
            this.temp_upgrade_value = 0;
        }

        /// <summary>
        /// Destroys all three UI layers, from 2 down to 0, then sets the cached element indices to
        /// -1 so none keeps pointing at a destroyed element.
        /// </summary>
        public void ResetUI()
        {
            this.ui_manager[2].DestroyAll();
            this.ui_manager[1].DestroyAll();
            this.ui_manager[0].DestroyAll();
            this.ui_score = -1;
            this.ui_wave = -1;
            this.ui_wave_popup = -1;
            this.ui_time_bonus = -1;
            this.ui_hit_bonus = -1;
            this.ui_bonus_gems = -1;
        }
    }
}
