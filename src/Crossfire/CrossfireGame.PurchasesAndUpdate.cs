using System.Collections.Generic;
using UnityEngine;

namespace Crossfire
{
    /// <summary>
    /// The game container class.
    /// All of our classes should be abstractions, and all of our code should end up
    /// in in a class within the CrossfireGame class.
    /// </summary>
    public partial class CrossfireGame
    {
        // Internal function used to kill an in-app purchase process
        void Cancel_IAP_Transaction ()
        {
            switch (iap_mode)
            {
            case IAP_MODE.BUY:
                audio.PlayCueUI (Sfx.BUTTON4);
                EtceteraAndroidManager.alertButtonClickedEvent += IAPClicked;
                EtceteraAndroidManager.alertCancelledEvent += IAPCanceled;
                EtceteraAndroid.showAlert ("Error occured.", "Unfortunately, an error occured while trying to buy the item. Please check your connection and try again later.", "Okay");
                break;
            case IAP_MODE.INIT:
            case IAP_MODE.RECOVERY:
                break;
            case IAP_MODE.STORE_OPEN:
                sub_state = 5;
                break;
            case IAP_MODE.MUSIC_PLAYER:
                EtceteraAndroidManager.alertButtonClickedEvent += IAPClicked;
                EtceteraAndroidManager.alertCancelledEvent += IAPCanceled;
                audio.PlayCueUI (Sfx.BUTTON4);
                EtceteraAndroid.showAlert ("You haven't purchased this yet!", "You don't have enough victory points to purchase this!", "Okay");
                break;
            case IAP_MODE.UPGRADE:
            case IAP_MODE.CHAPTER:
            case IAP_MODE.TEMP_BOOST:
            case IAP_MODE.PERMANENT_BOOST:
                audio.PlayCueUI (Sfx.BUTTON4);
                EtceteraAndroidManager.alertButtonClickedEvent += IAPClicked;
                EtceteraAndroidManager.alertCancelledEvent += IAPCanceled;
                EtceteraAndroid.showAlert ("Not Enough Victory Points", "You don't have enough victory points to purchase this!", "Okay");
                break;
            }
        }
        
        #pragma warning disable 0618

        #if UNITY_ANDROID
        public void querySucceeded( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
        {
            if( Debug.isDebugBuild ) Debug.Log( "GoogleIAB: inventory queried!" );
            if( Debug.isDebugBuild ) Debug.Log( "GoogleIAB: available purchases:" );
            for( int i = 0; i < purchases.Count; ++i )
            {
                if( Debug.isDebugBuild ) Debug.Log( "GoogleIAB: purchase " + i + ": " + purchases[i] );
            }
            if( Debug.isDebugBuild ) Debug.Log( "GoogleIAB: SKUs available:" );
            for( int i = 0; i < skus.Count; ++i )
            {
                if( Debug.isDebugBuild ) Debug.Log( "GoogleIAB: SKU " + i + ": " + skus[i] );
                for( int j = 0; j < 4; ++j )
                {
                    if( store.store_sku[j] == skus[i].productId )
                    {
                        if( Debug.isDebugBuild ) Debug.Log( "GoogleIAB: updating price for " + skus[i].productId + " to " + skus[i].price );
                        store.store_price[j] = skus[i].price;
                    }
                }
            }
            if( iap_mode == IAP_MODE.INIT )
            {
                if( purchases.Count > 0 )
                {
                    iap_mode = IAP_MODE.RECOVERY;
                    store.hasQueriedPrices = true;
                    GoogleIAB.consumeProduct( purchases[0].productId );
                }
                else
                {
                    isBillingBound = false;
                    iap_waiting = false;
                    GoogleIAB.unbindService();
                }
            }
            else
            {
                Continue_IAP_Transaction ();
            }
        }

        public void queryFailed( string error )
        {
            if( Debug.isDebugBuild ) Debug.LogError( "GoogleIAB: query inventory failed! Error: " + error );
            isBillingAvailable = false;
            isBillingBound = false;
            iap_waiting = false;
            GoogleIAB.unbindService();
            Cancel_IAP_Transaction ();
        }

        void IAPCanceled ()
        {
            EtceteraAndroidManager.alertCancelledEvent -= IAPCanceled;
            EtceteraAndroidManager.alertButtonClickedEvent -= IAPClicked;
            switch (iap_mode) {
            case IAP_MODE.UPGRADE:
                if( game_state == GameState.GS_UNLOCKS )
                {
                    audio.PlayCueUI (35);
                    sub_state = 0;
                    state_timer = 0;
                    ui_manager[2].DestroyAll ();
                    setGOPos (unlocks.unlock_name[unlock_selection] + "_MP");
                    flurry_params.Clear (); 
                    flurry_params.Add ("upgrade",unlocks.unlock_name [unlock_selection]);
                    FlurryAndroid.logEvent ("upgrade_iap_decline",flurry_params);
                    if( Debug.isDebugBuild ) Debug.Log ("Flurry: upgrade_iap_decline");
                }
                break;
            case IAP_MODE.CHAPTER:
                if( game_state == GameState.GS_MODE_SELECT )
                {
                    audio.PlayCueUI (35);
                    sub_state = 0;
                    state_timer = 0;
                    ui_manager[1].DestroyAll ();
                    flurry_params.Clear ();
                    for( int i = 0; i < store.store_sku.Length; ++i )
                    {
                        if( store.store_sku[i] == iap_item )
                        {
                            flurry_params.Add ("iap_item",store.store_name[i]);
                            break;
                        }
                    }
                    flurry_params.Add ("chapter",(unlock_selection + 1).ToString ());
                    FlurryAndroid.logEvent ("chapter_iap_decline",flurry_params);
                    if( Debug.isDebugBuild ) Debug.Log ("Flurry: chapter_iap_decline");
                }
                break;
            case IAP_MODE.MUSIC_PLAYER:
                FlurryAndroid.logEvent( "menu_music_iap_decline" );
                if( Debug.isDebugBuild ) Debug.Log ("Flurry: menu_music_iap_decline");
                break;
            case IAP_MODE.PERMANENT_BOOST:
                CloseTryToUnlock();
                flurry_params.Clear ();
                FlurryAndroid.logEvent ("getmore_boosted_iap_decline",flurry_params);
                if( Debug.isDebugBuild ) Debug.Log ("Flurry: getmore_boosted_iap_decline");
                break;
            case IAP_MODE.TEMP_BOOST:
                CloseTryToUnlock();
                flurry_params.Clear ();
                flurry_params.Add ("previous",(temp_upgrade_value * U_BASE).ToString ());
                flurry_params.Add ("amount",((unlock_selection + 1) * U_BASE).ToString ());
                FlurryAndroid.logEvent ("getmore_tempboost_iap_decline",flurry_params);
                if( Debug.isDebugBuild ) Debug.Log ("Flurry: getmore_tempboost_iap_decline");
                break;
            case IAP_MODE.BUY:
                break;
            }
            iap_waiting = false;
            isBillingBound = false;
            GoogleIAB.unbindService();
        }

        void IAPClicked( string button )
        {
            if( button == "Buy" )
            {
                EtceteraAndroidManager.alertCancelledEvent -= IAPCanceled;
                EtceteraAndroidManager.alertButtonClickedEvent -= IAPClicked;
                if( Debug.isDebugBuild ) Debug.Log ("GoogleIAB: attempting to purchase " + iap_item);
                GoogleIAB.purchaseProduct( iap_item );
            }
            else
            {
                IAPCanceled();
            }
        }

        void IAPPurchaseSucceeded (GooglePurchase purchase)
        {
            if( Debug.isDebugBuild ) Debug.Log ("GoogleIAB: purchase successful! " + purchase);
            GoogleIAB.consumeProduct(purchase.productId);
        }

        void IAPPurchaseFailed( string error )
        {
            Debug.Log ("GoogleIAB: purchase failed! "+error);
            if( error.Contains( "-1005" ) )
            {
                EtceteraAndroid.showToast( "Purchase canceled", true );
                switch (iap_mode) {
                case IAP_MODE.UPGRADE:
                    audio.PlayCueUI (35);
                    sub_state = 0;
                    state_timer = 0;
                    ui_manager[2].DestroyAll ();
                    setGOPos (unlocks.unlock_name[unlock_selection] + "_MP");
                    break;
                case IAP_MODE.CHAPTER:
                    audio.PlayCueUI (35);
                    sub_state = 0;
                    state_timer = 0;
                    ui_manager[1].DestroyAll ();
                    break;
                case IAP_MODE.MUSIC_PLAYER:
                    FlurryAndroid.logEvent( "menu_music_iap_decline" );
                    if( Debug.isDebugBuild ) Debug.Log ("Flurry: menu_music_iap_decline");
                    break;
                case IAP_MODE.PERMANENT_BOOST:
                    CloseTryToUnlock();
                    break;
                case IAP_MODE.TEMP_BOOST:
                    CloseTryToUnlock();
                    break;
                }
            }
            else
            {
                EtceteraAndroid.showToast( "Purchase failed, please try restarting the app.", false );
            }
            iap_waiting = false;
            isBillingBound = false;
            GoogleIAB.unbindService();
        }

        void IAPConsumeSucceeded( GooglePurchase purchase )
        {
            if( Debug.isDebugBuild ) Debug.Log ("GoogleIAB: product consumed! " + purchase);
            flurry_params.Clear (); 
            for( int i = 0; i < store.store_sku.Length; ++i )
            {
                if( store.store_sku[i] == purchase.productId )
                {
                    victory_points += store.store_value[i];
                    PreviewLabs.PlayerPrefs.SetLong("VICTORY_POINTS_PURCHASED", PreviewLabs.PlayerPrefs.GetLong("VICTORY_POINTS_PURCHASED", 0) + store.store_value[i]);
                    flurry_params.Add ("iap_item",store.store_name[i]);
                    break;
                }
            }
            iap_waiting = false;
            switch (iap_mode) {
            case IAP_MODE.UPGRADE:
                audio.PlayCueUI (Sfx.CREDITS);
                victory_points -= unlocks.unlock_vp[unlock_selection];
                unlocks.unlock_complete[unlock_selection] = true;
                unlocks.NewUnlock( unlock_selection );
                sub_state = 0;
                state_timer = 0;
                overlay_victory_pulse = 1.5f;
                ui_manager[2].DestroyAll ();
                setGOPos ("DONE_MP");
                flurry_params.Add ("upgrade",unlocks.unlock_name [unlock_selection]);
                FlurryAndroid.logEvent ("upgrade_iap_purchase",flurry_params);
                if( Debug.isDebugBuild ) Debug.Log ("Flurry: upgrade_iap_purchase");
                break;
            case IAP_MODE.CHAPTER:
                audio.PlayCueUI (Sfx.CREDITS);
                victory_points -= GetModeUnlockCost (unlock_selection);
                stats [unlock_selection].high_wave = start_waves [unlock_selection];
                upgrade_screen_unlocked = true;
                sub_state = 0;
                state_timer = 0;
                ui_manager[1].DestroyAll ();
                flurry_params.Add ("chapter",(unlock_selection + 1).ToString ());
                FlurryAndroid.logEvent ("chapter_iap_purchase",flurry_params);
                if( Debug.isDebugBuild ) Debug.Log ("Flurry: chapter_iap_purchase");
                break;
            case IAP_MODE.BUY:
                audio.PlayCueUI (Sfx.CREDITS);
                break;
            case IAP_MODE.MUSIC_PLAYER:
                audio.PlayCueUI (Sfx.CREDITS);
                victory_points -= unlocks.unlock_vp[2];
                overlay_victory_pulse = 1.5f;
                unlocks.unlock_complete[2] = true;
                unlocks.NewUnlock( 2 );
                next_game_state = GameState.GS_MUSIC_PLAYER;
                sub_state = 0;
                state_timer = 0;
                ui_manager[1].DestroyAll ();
                FlurryAndroid.logEvent( "menu_music_iap_purchased", flurry_params );
                if( Debug.isDebugBuild ) Debug.Log ("Flurry: menu_music_iap_purchased");
                break;
            case IAP_MODE.PERMANENT_BOOST:
                audio.PlayCueUI (Sfx.CREDITS);
                victory_points -= unlocks.unlock_vp[7];
                unlocks.unlock_complete[7] = true;
                unlocks.NewUnlock( 7 );
                pause_state = 4;
                ui_manager[2].DestroyAll();
                setGOPos( "UPGRADE_MORE_BACK_MP" );
                SaveStats();
                FlurryAndroid.logEvent ("getmore_boosted_iap_purchase",flurry_params);
                if( Debug.isDebugBuild ) Debug.Log ("Flurry: getmore_boosted_iap_purchase, iap_item = " + flurry_params["iap_item"]);
                break;
            case IAP_MODE.TEMP_BOOST:
                audio.PlayCueUI (Sfx.CREDITS);
                var previous_value = temp_upgrade_value;
                player_manager.player[0].upgrade_points += (unlock_selection + 1 - temp_upgrade_value) * U_BASE;
                victory_points -= GetTempUpgradeCost (unlock_selection + 1);
            
                temp_upgrade_value = unlock_selection + 1;
                pause_state = 4;
                ui_manager[2].DestroyAll();
                setGOPos( "UPGRADE_MORE_BACK_MP" );
                SaveStats();
                flurry_params.Add ("previous",(previous_value * U_BASE).ToString ());
                flurry_params.Add ("amount",((unlock_selection + 1) * U_BASE).ToString ());
                FlurryAndroid.logEvent ("getmore_tempboost_iap_purchase",flurry_params);
                if( Debug.isDebugBuild ) Debug.Log ("Flurry: getmore_tempboost_iap_purchase, amount = " + flurry_params["amount"] + ", iap_item = " + flurry_params["iap_item"]);
                break;
            }
            isBillingBound = false;
            GoogleIAB.unbindService();
        }

        void IAPConsumeFailed( string sku )
        {
            if( iap_mode == IAP_MODE.RECOVERY )
            {
                Debug.Log ("GoogleIAB: recovering purchase " + sku + " failed!");
                EtceteraAndroid.showToast( "Purchase recovery failed! Ensure proper connection and contact support.", false );
            }
            else
            {
                Debug.Log ("GoogleIAB: consume product failed! sku: " + sku);
                EtceteraAndroid.showToast( "Purchase failed, please try restarting the app.", false );
            }

            iap_waiting = false;
            isBillingBound = false;
            GoogleIAB.unbindService();
        }


        #endif


        #pragma warning restore 0618

        public void pointsEarned (int currency)
        {
            if( Debug.isDebugBuild ) Debug.Log ("Crossfire: tapjoy sent tap points = "+currency);
            victory_points += currency;
            lastEarnedPoints = currency;
            overlay_tapjoy_pulse = 5.0f;
            overlay_victory_pulse = 0f;
            overlay_fade_victory = 0f;
        }

        /// <summary>
        /// This function is a switchboard. Based on the game state, control is handed
        /// to another function for processing, those functions are all defined in other
        /// source files, our responsibility is to determine and call the correct function.
        /// UpdateTouch() is also called before the switch
        /// statement. Everything in this tick is dependent on this step!
        /// </summary>
        public void Update ()
        {
            // Update the game state
            // This is here because I want PauseGame() and any other external call
            // to update the game state BEFORE the state is updated in this frame.
            game_state = next_game_state;

            // Update time_passed with what Unity tells us
            FRAMETIME_ACTUAL = Mathf.Min( FRAMETIME_MINIMUM, Time.deltaTime );
            
            // Turn the slowdown engine on and off here
            if( FRAMETIME_ACTUAL > FRAMETIME_TOO_SLOW )
            {
                slow_frametime = true;
            }
            else
            {
                slow_frametime = false;
            }

            // This is the crazy ratio used everywhere.
            // With FRAMETIME_ACTUAL being unstable, this ratio should make things a bit more consistant.
            // (To combat any gameplay differences from low to high framerates, we always bind our
            // objects' movements vs the time_passed)
            FRAMETIME_RATIO = Mathf.Min(FRAMETIME_ACTUAL / FRAMETIME_IDEAL, FRAMETIME_RATIO_MAXIMUM);

            // Update input controllers
            UpdateTouch ();

            // Update screen orientation
            if ( Input.deviceOrientation == DeviceOrientation.LandscapeLeft )
            {
                Screen.orientation = ScreenOrientation.LandscapeLeft;
            }
            else if ( Input.deviceOrientation == DeviceOrientation.LandscapeRight )
            {
                Screen.orientation = ScreenOrientation.LandscapeRight;
            }

            // Constantly decrement until it is 0.0f
            achieve_timer = Mathf.Max( 0.0f, achieve_timer - FRAMETIME_ACTUAL );

            // Everything in this function depends on the game state!
            // Everything beyond this point is state dependent.
            switch ( game_state )
            {
            case GameState.GS_MAIN_MENU:
                MainMenuUpdate ();
                break;
            case GameState.GS_MODE_SELECT:
                ModeSelectUpdate ();
                break;
            case GameState.GS_WAVE_SELECT:
                WaveSelectUpdate ();
                break;
            case GameState.GS_STORY:
                StoryUpdate ();
                break;
            case GameState.GS_OPTIONS:
                OptionsUpdate ();
                break;
            case GameState.GS_OPTIONS2:
                Options2Update ();
                break;
            case GameState.GS_CONTROLS:
                ControlsUpdate ();
                break;
            case GameState.GS_GAMEPLAY:
                GameplayUpdate ();
                break;
            case GameState.GS_ENDING:
                EndingUpdate ();
                break;
            case GameState.GS_MUSIC_PLAYER:
                MusicPlayerUpdate ();
                break;
            case GameState.GS_ACHIEVEMENTS:
                AchievementsUpdate ();
                break;
            case GameState.GS_UNLOCKS:
                UnlocksUpdate ();
                break;
            case GameState.GS_VICTORY_POINTS:
            case GameState.GS_VICTORY_POINTS2:
                VPUpdate ();
                break;
            case GameState.GS_STORE:
            case GameState.GS_STORE2:
                StoreUpdate ();
                break;
            case GameState.GS_GOOGLE_PLAY:
                GooglePlayUpdate ();
                break;
            case GameState.GS_TAPJOY_FAIL:
                NetworkFailUpdate( "SORRY, TAPJOY COULDN'T BE CONTACTED." );
                break;
            case GameState.GS_CHARTBOOST_FAIL:
                NetworkFailUpdate( "SORRY, CHARTBOOST COULDN'T BE CONTACTED." );
                break;
            case GameState.GS_GPGS_FAIL:
                NetworkFailUpdate( "SORRY, GOOGLE GAME SERVICES COULDN'T BE CONTACTED." );
                break;
            }
        }

        public void PauseGame()
        {
            if( game_state == GameState.GS_GAMEPLAY )
            {
                if( sub_state != 9 && sub_state != 6 && sub_state != 7 )
                {
                    setGOPos( "PAUSE_RESUME_MP" );
                    paused = true;
                }
            }
        }

        public void CheckGooglePlayConnection()
        {
            if( game_state == GameState.GS_GOOGLE_PLAY )
            {
               if( Application.internetReachability == NetworkReachability.NotReachable )
               {
                   next_game_state = GameState.GS_GPGS_FAIL;
                   ui_manager[1].DestroyAll();
                   sub_state = 0;
                   state_timer = 0;
               }
               else if( !PlayGameServices.isSignedIn() )
               {
                   RefreshGooglePlay ();
               }
            }
        }

        public void VPUpdate ()
        {
            overlay_victory_pulse = 1.5f;
            
            // UIV vector2 drawing position
            UnityEngine.Vector2 i_pos = SCREEN_CENTER;
            
            state_timer += FRAMETIME_ACTUAL;
            switch (sub_state)
            {
            case 0:
                ui_vp = ui_manager[2].CreateUIElement( SCREEN_CENTER - Vector2.up * OO_RIGHT, 7000, UIElementType.SCREEN_TITLE, "BUY VICTORY POINTS" );
                i_pos.y -= 210f;
                ui_manager[2].CreateUIElement( i_pos, 7000, UIElementType.SMALL_POPUP, "VICTORY POINTS CAN ALSO BE USED" );
                i_pos.y += TILE_SIZE;
                ui_manager[2].CreateUIElement( i_pos, 7000, UIElementType.SMALL_POPUP, "FOR TEMPORARY BOOST POINTS" );
                i_pos.y += BORDERS_THICK;
                ui_manager[2].CreateUIElement( i_pos, 7000, UIElementType.SMALL_POPUP, "SPEND REAL MONEY ON VICTORY POINTS?" );
                i_pos.y += BORDERS_THICK;
                menu_ui[0] = ui_manager[2].CreateUIElement( i_pos, 7000, UIElementType.MEDIUM_MENU_ITEM, "BUY" );
                ui_manager[2].ui_element[menu_ui[0]].special = true;
                menu_rect[0] = RectButtonWave( i_pos );
                
                i_pos.y += MENU_SPACING_LARGE;
                menu_ui[1] = ui_manager[2].CreateUIElement( i_pos, 7000, UIElementType.MEDIUM_MENU_ITEM, "BACK" );
                menu_rect[1] = RectButtonLarge( i_pos );
                
                setGOPos( "CANCEL_MP" );
                
                state_timer = 0f;
                sub_state = 1;
                break;
            case 1:
                if( state_timer > 0.5f )
                {
                    // Pause Screen highlight
                    UpdatePauseSelect( "CANCEL_MP", 1 );
                    UpdatePauseSelect( "UNLOCK_MP", 0 );
                    
                    // Menu selection update
                    UpdateMenuSelection( 2, 2 );
                    // Button 0 and 1
                    if( PressedEnter() && menu_selection > -1 )
                    {
                        // Flash Button
                        HighlightSelection( 2, 2, menu_selection );
                        
                        // Sound
                        audio.PlayCueUI (35);
                        
                        switch( menu_selection )
                        {
                        case 0:
                            ingame_options = false;
                            next_game_state = GameState.GS_STORE2;
                            sub_state = 0;
                            state_timer = 0f;
                            ui_manager[2].DestroyAll();
                            break;
                        case 1:
                            // Transition
                            sub_state = 2;
                            break;
                        }
                    }
                }
                break;
            case 2:
                // Transition
                ui_manager[2].DestroyAll();
                if( game_state == GameState.GS_VICTORY_POINTS )
                {
                    sub_state = 0;
                    next_game_state = GameState.GS_UNLOCKS;
                }
                else
                {
                    sub_state = old_sub_state;
                    next_game_state = GameState.GS_GAMEPLAY;
                }
                break;
            }

            remaining_vp_unlocks = GetRemainingVPUnlocks ();
            difference_unlocks_vp = remaining_vp_unlocks - victory_points;
            if (remaining_vp_unlocks < 1) {
                ui_manager [2].ui_element [ui_vp].display_string3 = "ALL PERMANENT UPGRADES COMPLETE"; 
            } else {
                ui_manager [2].ui_element [ui_vp].display_string3 = "TO UPGRADE ALL - " + ConvertToScore (remaining_vp_unlocks); 
            }
            MenuUpdate();
        }

        public long GetRemainingVPUnlocks ()
        {
            long sum = 0;
            for (int i = 0; i < U_BASE; ++i) {
                if (!unlocks.unlock_coming_soon [i] && !unlocks.unlock_complete [i]) {
                    sum += unlocks.unlock_vp [i];
                }
            }
            for (int i = 1; i < 5; ++i) {
                if( stats[i].high_wave <= 0 )
                {
                    sum += GetModeUnlockCost (i);
                }
            }
            return sum;
        }


        void CloseMusicPlayer()
        {
            audio.music_enabled = music_was_enabled;
            ui_manager[1].DestroyAll ();
            sub_state = 0;
            next_game_state = GameState.GS_MAIN_MENU;
            setGOPos( "MUSIC_MP" );
            FlurryAndroid.logEvent( "menu_music_closed" );
            if( Debug.isDebugBuild ) Debug.Log ("Flurry: menu_music_closed");
        }

        
        public void MusicPlayerUpdate ()
        {
            // UIV vector2 drawing position
            UnityEngine.Vector2 i_pos = SCREEN_CENTER;
            
            state_timer += FRAMETIME_ACTUAL;
            switch (sub_state)
            {
                // Spin-up
            case 0:
                music_was_enabled = audio.music_enabled;
                audio.music_enabled = true;
                
                // Create UI
                ui_manager[1].CreateUIElement( SCREEN_CENTER - Vector2.up * 300f, 7000, UIElementType.SCREEN_TITLE, "SUPER MUSIC PLAYER" );
                i_pos.y -= 230f;
                
                // Options
                i_pos.x -= 400f;
                menu_ui[0] = ui_manager[1].CreateUIElement( i_pos, 7000, UIElementType.MENU_FADE, "PREV" );
                menu_rect[0] = RectButtonSmall( i_pos );
                
                i_pos.x += 400f;
                menu_ui[1] = ui_manager[1].CreateUIElement( i_pos, 7000, UIElementType.MENU_FADE, "PLAY" );
                menu_rect[1] = RectButtonSmall( i_pos );
                
                i_pos.x += 400f;
                menu_ui[2] = ui_manager[1].CreateUIElement( i_pos, 7000, UIElementType.MENU_FADE, "NEXT" );
                menu_rect[2] = RectButtonSmall( i_pos );
                
                // Track title
                i_pos.x = SCREEN_CENTER.x;
                i_pos.y += 95f;
                ui_mp_track = ui_manager[1].CreateUIElement( i_pos, 7000, UIElementType.MEDIUM_POPUP, audio.GetTrackName (mp_track), "TRACK" );
                
                // Forward buttons
                i_pos.x = SCREEN_CENTER.x - 250f;
                i_pos.y += 65f;
                menu_ui[3] = ui_manager[1].CreateUIElement( i_pos, 7000, UIElementType.MENU_FORWARD );
                ui_manager[1].ui_element[menu_ui[3]].special = true;
                ui_manager[1].ui_element[menu_ui[3]].unlocked = false;
                menu_rect[3] = RectButtonSmall( i_pos );
                
                i_pos.x = SCREEN_CENTER.x + 250f;
                menu_ui[4] = ui_manager[1].CreateUIElement( i_pos, 7000, UIElementType.MENU_FORWARD );
                ui_manager[1].ui_element[menu_ui[4]].unlocked = false;
                menu_rect[4] = RectButtonSmall( i_pos );
                
                i_pos.x = SCREEN_CENTER.x;
                i_pos.y += 105f;
                menu_ui[5] = ui_manager[1].CreateUIElement( i_pos, 7000, UIElementType.SLIDER_CONTROL, "FILTER" );
                menu_rect[5] = RectButtonLarge( i_pos );
                
                i_pos.y += 100f;
                menu_ui[6] = ui_manager[1].CreateUIElement( i_pos, 7000, UIElementType.SLIDER_CONTROL, "PITCH" );
                menu_rect[6] = RectButtonLarge( i_pos );
                
                i_pos.y += 100f;
                menu_ui[7] = ui_manager[1].CreateUIElement( i_pos, 7000, UIElementType.MENU_ITEM, "RESET" );
                menu_rect[7] = RectButtonSmall( i_pos );

                i_pos.y += MENU_SPACING_SMALL;
                menu_ui[8] = ui_manager[1].CreateUIElement( i_pos, 7000, UIElementType.MENU_ITEM, "DONE" );
                menu_rect[8] = RectButtonSmall( i_pos );
                
                // Player data
                mp_paused = true;
                mp_filter = 2f;
                mp_pitch = 1f;
                
                // Transition
                state_timer = 0f;
                sub_state = 1;

                // Update music
                PlayMusicTrack(mp_track);  
                audio.PauseMusic();

                // Button binding
                setGOPos( "MUSIC_DONE_MP" );
                break;
                
                // Logic loop
            case 1:
                if( state_timer > 0.5f )
                {
                    // Menu selection
                    UpdateMenuSelection( 9, 1 );
                    if( PSPhoneSlided && !touch.tapped && !touch.double_tap && !touch.active )
                    {
                        UpdateSelect( "MUSIC_PREV_MP", 0 );
                        UpdateSelect( "MUSIC_PLAY_MP", 1 );
                        UpdateSelect( "MUSIC_NEXT_MP", 2 );
                        UpdateSelect( "MUSIC_REW_MP", 3 );
                        UpdateSelect( "MUSIC_FFW_MP", 4 );
                        UpdateSelect( "MUSIC_FILTER_MP", 5 );
                        UpdateSelect( "MUSIC_PITCH_MP", 6 );
                        UpdateSelect( "MUSIC_RESET_MP", 7 );
                        UpdateSelect( "MUSIC_DONE_MP", 8 );
                    }

                    // Escape
                    if( PressedBack () )
                    {
                        CloseMusicPlayer ();
                    }
                    
                    // Normal
                    if( Time.realtimeSinceStartup > time && PressedEnter() && menu_selection > -1 )
                    {
                        // Flash
                        HighlightSelection( 9, 1, menu_selection );
                        
                        // PREV
                        if( menu_selection == 0 )
                        {
                            // Player data
                            mp_paused = false;
                            
                            // Update music
                            mp_track--;
                            mp_track = (mp_track + 9) % 9;
                            audio.PlayMusic (mp_track, false);
                            ui_manager[1].ui_element[menu_ui[1]].display_string = "PAUSE";
                            ui_manager[1].ui_element[menu_ui[3]].unlocked = true;
                            ui_manager[1].ui_element[menu_ui[4]].unlocked = true;
                            time = Time.realtimeSinceStartup + 0.4f;
                        }
                        // PLAY
                        else if( menu_selection == 1 )
                        {
                            time = Time.realtimeSinceStartup + 0.4f;
                            if( mp_paused )
                            {
                                audio.UnPauseMusic ();
                                ui_manager[1].ui_element[menu_ui[1]].display_string = "PAUSE";
                                ui_manager[1].ui_element[menu_ui[3]].unlocked = true;
                                ui_manager[1].ui_element[menu_ui[4]].unlocked = true;
                            }
                            else
                            {
                                audio.PauseMusic ();
                                ui_manager[1].ui_element[menu_ui[1]].display_string = "PLAY";
                                ui_manager[1].ui_element[menu_ui[3]].unlocked = false;
                                ui_manager[1].ui_element[menu_ui[4]].unlocked = false;
                            }
                            mp_paused = !mp_paused;
                        }
                        // NEXT
                        else if( menu_selection == 2 )
                        {
                            time = Time.realtimeSinceStartup + 0.4f;
                            mp_paused = false;
                            mp_track = (mp_track + 1) % 9;
                            audio.PlayMusic (mp_track, false);
                            ui_manager[1].ui_element[menu_ui[1]].display_string = "PAUSE";
                            ui_manager[1].ui_element[menu_ui[3]].unlocked = true;
                            ui_manager[1].ui_element[menu_ui[4]].unlocked = true;
                        }
                        // RESET
                        else if( menu_selection == 7 )
                        {
                            mp_filter = 2f;
                            mp_pitch = 1f;
                        }
                        // DONE
                        else if( menu_selection == 8 )
                        {
                            sub_state = 2;
                            state_timer = 0f;
                            audio.PlayCueUI (35);
                        }
                    }
                    
                    // Adjust sliders
                    if( touch.active || (PSPhoneSlided && (GetLeft () || GetRight () || GetEnter ())) )
                    {
                        if( menu_selection == 3 )
                        {
                            ui_manager[1].ui_element[menu_ui[3]].flash = true;
                            audio.RewindMusic( 0.3f * FRAMETIME_RATIO );
                        }
                        else if( menu_selection == 4 )
                        {
                            ui_manager[1].ui_element[menu_ui[4]].flash = true;
                            audio.FastForwardMusic( 0.3f * FRAMETIME_RATIO );
                        }
                        else if( menu_selection == 5 )
                        {
                            float temp_val = 0f;
                            if( GetRight () )
                            {
                                mp_filter += 0.03f;
                                temp_val = mp_filter;
                                mp_filter = Mathf.Clamp( temp_val, 0, 2 );
                            }
                            else if( GetLeft () )
                            {
                                mp_filter -= 0.03f;
                                temp_val = mp_filter;
                                mp_filter = Mathf.Clamp( temp_val, 0, 2 );
                            }
                            else
                            {
                                temp_val = SCREEN_CENTER.x - mouse_position.x; 
                                temp_val /= -220.0f;
                                mp_filter = Mathf.Clamp( temp_val + 1, 0, 2 );
                            }
                        }
                        else if( menu_selection == 6 )
                        {
                            float temp_val = 0f;
                            if( GetRight () )
                            {
                                mp_pitch += 0.03f;
                                temp_val = mp_pitch;
                                mp_pitch = Mathf.Clamp( temp_val, 0, 2 );
                            }
                            else if( GetLeft () )
                            {
                                mp_pitch -= 0.03f;
                                temp_val = mp_pitch;
                                mp_pitch = Mathf.Clamp( temp_val, 0, 2 );
                            }
                            else
                            {
                                temp_val = SCREEN_CENTER.x - mouse_position.x; 
                                temp_val /= -220.0f;
                                mp_pitch = Mathf.Clamp( temp_val + 1, 0, 2 );
                            }
                        }
                    }
                }
                break;
                
                // Spin-down
            case 2:
                CloseMusicPlayer ();
                break;
            }
            
            ui_manager[1].ui_element[ui_mp_track].display_string = audio.GetTrackName (mp_track);
            ui_manager[1].ui_element[menu_ui[5]].anim_state4 = mp_filter;
            ui_manager[1].ui_element[menu_ui[6]].anim_state4 = mp_pitch;
            
            // Universal menu updater
            MenuUpdate();
            audio.CustomFilter (mp_filter);
            audio.CustomPitch (mp_pitch);
        }
    }
}
