/*
 * Per-frame menu screens for achievements, the in-app store, Google Play Games and network
 * failures, plus selection and neighbor helpers for the unlocks screen. Each *Update method adds
 * FRAMETIME_ACTUAL to state_timer and switches on sub_state. Case 0 builds the UI elements once
 * and moves to an input state, which ignores presses until state_timer passes NEXT_STATE_TIMER.
 * The Close* methods and the failure exits destroy that screen's UI, set next_game_state rather
 * than game_state, reset sub_state and state_timer, and move focus with setGOPos to the button
 * that leads back. menu_ui, menu_rect, menu_selection, ui_vp, sub_state, state_timer and the
 * real-time deadline time are fields shared by all these screens.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace Crossfire
{
	public partial class CrossfireGame
	{
		/// <summary>
		/// Clears the AUTH_UI elements and returns to the main menu with focus on ACHIEVE_MP, then
		/// logs the close event to Flurry.
		/// </summary>
		void CloseAchievements () 
		{
			ui_manager [AUTH_UI].DestroyAll ();

			next_game_state = GameState.GS_MAIN_MENU;
			sub_state = 0;
			state_timer = 0;
			setGOPos ("ACHIEVE_MP");

			// Flurry Analytics
			FlurryAndroid.logEvent ("menu_achievements_closed");
			if (Debug.isDebugBuild) Debug.Log ("Flurry: menu_achievements_closed");
		}

		/// <summary>
		/// Case 0 builds a scoreboard, a BACK item and an ACHIEVEMENTS icon. Case 1 handles input.
		/// Only BACK, or the back press, leaves the screen; Enter on the icon just highlights it
		/// and plays a sound.
		/// </summary>
		public void AchievementsUpdate()
		{
			Vector2 pos = SCREEN_CENTER;

			state_timer += FRAMETIME_ACTUAL;

			switch(sub_state)
			{
			case 0:
	 			ui_manager[AUTH_UI].CreateUIElement(SCREEN_CENTER - Vector2.up*45.0f, UI_ORDER_GAME_MENU, UIElementType.SCOREBOARD);

	 			pos = SCREEN_CENTER + Vector2.up*300f;
	  			pos.x = SCREEN_CENTER.x;
	  			menu_ui[MENU_AUTH_BACK] = ui_manager[AUTH_UI].CreateUIElement(pos, UI_ORDER_MENU_ITEM, UIElementType.MENU_ITEM, "BACK");
	  			menu_rect[MENU_AUTH_BACK] = RectButtonSmall(pos);

	  			pos = SCREEN_CENTER + Vector2.up*300f - Vector2.right*BIG_MENU_OFFSET;
	  			menu_ui[MENU_AUTH_ACHIEVE] = ui_manager[AUTH_UI].CreateUIElement(pos, UI_ORDER_MENU_ITEM, UIElementType.MENU_CRYSTAL, "ACHIEVEMENTS");
	  			menu_rect[MENU_AUTH_ACHIEVE] = RectButtonIcon(pos);

	  			sub_state = 1;
				setGOPos("BACK_MP");

				PlayMusicTrack(MUSIC_MAIN);
 				break;
 			case 1:
 				// state_timer is not reset here, so the input delay counts from wherever the
 				// caller last set it.
 				if(state_timer > NEXT_STATE_TIMER)
 				{
	 				UpdateSelect("BACK_MP", MENU_AUTH_BACK);

	 				UpdateMenuSelection(MENU_AUTH_NUM_SELECT, AUTH_UI);

	 				if(PressedBack())
	 				{
	 					CloseAchievements();
	 				}

	 				// A menu_selection of -1 means nothing is selected, so Enter does nothing
	 				// until UpdateMenuSelection picks a slot.
	 				if(PressedEnter() && menu_selection > -1)
		 			{
		 				HighlightSelection(MENU_AUTH_NUM_SELECT,AUTH_UI,menu_selection);

		 				audio.PlayCueUI(UIAudio.UI_BACK);

			 			if(menu_selection == MENU_AUTH_BACK)
			 			{
			 				CloseAchievements();
			 			}
		 			}
 				}
	 			break;
 			}

			// MenuUpdate runs on every frame whatever the sub_state, including the build frame.
			MenuUpdate();
		}

		/// <summary>
		/// The flow is 0 (wait popup, open the store) to 4 (idle) to 5 (build items, or 2 when
		/// billing is unavailable) to 1 (input). Case 2 builds the unavailable screen, and case 3
		/// handles its input.
		/// </summary>
		public void StoreUpdate ()
		{
			overlay_victory_pulse = VICTORY_PULSE_MAX;

			Vector2 pos = SCREEN_CENTER + Vector2.up * 500;

			state_timer += FRAMETIME_ACTUAL;

			switch (sub_state) {
			case 0:
				pos = SCREEN_CENTER;
				ui_manager [UW_UI].DestroyAll ();
				pos.y -= MENU_SPACING_LARGE;
				ui_manager [UW_UI].CreateUIElement (pos, UI_ORDER_MENU_ITEM, UIElementType.MEDIUM_POPUP, "PLEASE WAIT...");

				menu_selection = -1;
				state_timer = 0;
				// A real-time deadline 0.4 s ahead. Case 3 and GooglePlayUpdate test it against
				// Time.realtimeSinceStartup, so it does not depend on state_timer.
				time = Time.realtimeSinceStartup + 0.4f;
				sub_state = 4;
				Start_IAP_Transaction(IAP_MODE.STORE_OPEN);
				break;
			case 5:
				// Setting 2 draws nothing this frame; the unavailable screen is built on the next
				// call.
				if (!isBillingAvailable) {
					sub_state = 2;
				} else {
					ui_manager [UW_UI].DestroyAll ();
					pos = SCREEN_CENTER - Vector2.up * OO_RIGHT;
					ui_vp = ui_manager [UW_UI].CreateUIElement (pos, UI_ORDER_GAME_MENU, UIElementType.SCREEN_TITLE, "BUY VICTORY POINTS");

					pos.y += MENU_SPACING_SMALL;
					ui_manager[UW_UI].CreateUIElement (pos, UI_ORDER_GAME_MENU, UIElementType.SMALL_POPUP, "VICTORY POINTS CAN ALSO BE USED");

					pos.y += TILE_SIZE;
					ui_manager[UW_UI].CreateUIElement (pos, UI_ORDER_GAME_MENU, UIElementType.SMALL_POPUP, "FOR TEMPORARY BOOST POINTS");
					pos.y += 60f;

					// Store item i takes menu slot i + 1. For example, with three items the slots
					// are 1, 2 and 3, and case 1 turns a selection back into an item with
					// menu_selection - 1.
					for (int i = 0; i < STORE_NUM_ITEMS; i++) {
						menu_ui [i + 1] = ui_manager [UW_UI].CreateUIElement (pos, UI_ORDER_GAME_MENU, UIElementType.UNLOCK, store.store_name [i], store.store_price [i]);
						menu_rect [i + 1] = RectButtonSmall (pos);
						pos.y += 110f;
					}

					menu_ui [MENU_UW_BACK] = ui_manager [UW_UI].CreateUIElement (pos, UI_ORDER_MENU_ITEM, UIElementType.MENU_ITEM, "BACK");
					menu_rect [MENU_UW_BACK] = RectButtonSmall (pos);

					sub_state = 1;
					PlayMusicTrack (MUSIC_MAIN);
					setGOPos ("STORE_BACK_MP");
					state_timer = 0;
				}
				break;
			case 1:
				// While a purchase is pending, the whole case is skipped: no input and no refresh
				// of the VP text.
				if(iap_waiting) {
					break;
				}

				if (state_timer > NEXT_STATE_TIMER) {
					for (int i = 0; i < STORE_NUM_ITEMS; i++) {
						// Control point names are built as "STOREITEM0_MP", "STOREITEM1_MP" and so
						// on, each tied to slot i + 1.
						UpdateSelect ("STOREITEM" + i + "_MP", UW_UI, i + 1);
					}

					UpdateSelect ("STORE_BACK_MP", UW_UI, MENU_UW_BACK);
					UpdateMenuSelection (MENU_UW_NUM_SELECT, UW_UI);
					
					if (PressedBack ()) {
						CloseStore ();
					}

					if (PressedEnter () && menu_selection > -1) {
						HighlightSelection (MENU_UW_NUM_SELECT, UW_UI, menu_selection);
						
						// Any slot above MENU_UW_BACK and no greater than STORE_NUM_ITEMS counts
						// as a store item. Higher slots leave the case at once.
						if (menu_selection > MENU_UW_BACK) {
							if (menu_selection > STORE_NUM_ITEMS) {
								break;
							}

							audio.PlayCueUI (SND_UI_PURCHASE);
							// Slot 1 becomes iapSelection 0, the first store_name/store_price
							// entry.
							iapSelection = menu_selection - 1;
							iap_waiting = true;
							Start_IAP_Transaction (IAP_MODE.BUY);
							// This break leaves the switch, so the VP text below is not updated on
							// the purchase frame.
							break;
						} else if (menu_selection == MENU_UW_BACK) {
							CloseStore ();
						}
					}
				}

				// The remaining count is written into the third string of the title element that
				// case 5 stored in ui_vp. Zero or less switches to the completion message.
				remaining_vp_unlocks = GetRemainingVPUnlocks();

				if (remaining_vp_unlocks <= 0) {
					ui_manager [UW_UI].ui_element [ui_vp].display_string3 = "ALL PERMANENT UPGRADES COMPLETE";
				} else {
					ui_manager [UW_UI].ui_element [ui_vp].display_string3 = "TO UPGRADE ALL - " + ConvertToScore (remaining_vp_unlocks);
				}
				break;
			case 2:
				pos = SCREEN_CENTER;
				ui_manager [UW_UI].DestroyAll ();
				pos.y -= MENU_SPACING_LARGE;
				ui_manager [UW_UI].CreateUIElement (pos, UI_ORDER_MENU_ITEM, UIElementType.MEDIUM_POPUP, "STORE UNAVAILABLE");

				pos.y += MENU_SPACING_SMALL;
				ui_manager [UW_UI].CreateUIElement (pos, UI_ORDER_MENU_ITEM, UIElementType.SMALL_POPUP, "PLEASE CHECK YOUR CONNECTION AND TRY AGAIN");

				pos.y += MENU_SPACING_LARGE;
				menu_ui [MENU_UW_BACK] = ui_manager [UW_UI].CreateUIElement (pos, UI_ORDER_MENU_ITEM, UIElementType.MEDIUM_MENU_ITEM, "BACK");
				menu_rect [MENU_UW_BACK] = RectButtonLarge (pos);
				// Resetting the selection means nothing is highlighted until UpdateMenuSelection
				// sets it.
				menu_selection = -1;

				setGOPos ("BACK_MP");
				sub_state = 3;
				state_timer = 0;
				time = Time.realtimeSinceStartup + 0.4f;
				break;
			case 3:
				UpdateSelect ("BACK_MP", MENU_UW_BACK);
				UpdateMenuSelection (1, UW_UI);

				// Input waits for the 0.4 s real-time deadline set in case 2, not for state_timer.
				if(Time.realtimeSinceStartup > time) {
					if (PressedBack ()) {
						CloseStore ();
					}
						
					// While PSPhoneSlided is set, the current selection is highlighted every frame
					// without a press.
					if (PSPhoneSlided) {
						HighlightSelection (1, UW_UI, menu_selection);
					}

					if (PressedEnter () && menu_selection > -1) {
						HighlightSelection (1, UW_UI, menu_selection);
						CloseStore ();
					}
				}
				break;
			// Case 4 only idles while the STORE_OPEN transaction runs. StoreUpdate never sets
			// sub_state to 5 itself, so that change is made outside it.
			case 4:
				break;
			}
			MenuUpdate ();
		}

		/// <summary>
		/// Chooses where to return. GS_STORE2 goes to the unlocks screen. An in-game options visit
		/// resumes gameplay with old_sub_state and the PAUSE_UW pause page, and keeps state_timer
		/// as it is. Anything else goes to the main menu. All three paths then unbind billing and
		/// log the close.
		/// </summary>
		private void CloseStore ()
		{
			audio.PlayCueUI (SND_UI_PURCHASE);
			ui_manager [UW_UI].DestroyAll ();

			if (game_state == GameState.GS_STORE2) {
				next_game_state = GameState.GS_UNLOCKS;
				sub_state = 0;
				state_timer = 0;
				setGOPos ("BUY_MP");
			} else if (ingame_options) {
				next_game_state = GameState.GS_GAMEPLAY;
				sub_state = old_sub_state;
				pause_state = PAUSE_UW;
				setGOPos ("UPGRADE_MORE_BUY_MP");
			} else {
				next_game_state = GameState.GS_MAIN_MENU;
				sub_state = 0;
				state_timer = 0;
				setGOPos ("STORE_MP");
			}

			// The flag is cleared together with the unbind so it matches the service state.
			isBillingBound = false;
			GoogleIAB.unbindService ();

			FlurryAndroid.logEvent ("menu_buy_closed");
			if (Debug.isDebugBuild) Debug.Log ("Flurry: menu_buy_closed");
		}

		/// <summary>
		/// Case 0 builds one of two layouts from the sign-in status: sub_state 2 when signed in, 1
		/// when signed out. Cases 1 and 2 share input handling and query isSignedIn again on each
		/// frame.
		/// </summary>
		public void GooglePlayUpdate ()
		{
			Vector2 pos = SCREEN_CENTER;

			state_timer += FRAMETIME_ACTUAL;

			switch (sub_state) {
			case 0:
				pos = SCREEN_CENTER - Vector2.up * 300f;
				ui_vp = ui_manager [AUTH_UI].CreateUIElement (pos, UI_ORDER_MENU_ITEM, UIElementType.SCREEN_TITLE, "GOOGLE PLAY");

				if (PlayGameServices.isSignedIn ()) {
					if (Debug.isDebugBuild) Debug.Log ("Local player info: " + PlayGameServices.getLocalPlayerInfo ());

					int index = MENU_GPG_ACHIEVE;

					// With spacing S from the first row L, the rows fall at achievements L,
					// leaderboards L+S, save L+3S, load L+4S, cloud status L+2S, sign out L+5S and
					// back L+6S.
					pos += Vector2.up * MENU_SPACING_LARGE;
					menu_ui [index] = ui_manager [AUTH_UI].CreateUIElement (pos, UI_ORDER_MENU_ITEM, UIElementType.MENU_ITEM, "ACHIEVEMENTS");
					menu_rect [index] = RectButtonSmall (pos);

					index++;
					pos += Vector2.up * MENU_SPACING_SMALL;
					menu_ui [index] = ui_manager [AUTH_UI].CreateUIElement (pos, UI_ORDER_MENU_ITEM, UIElementType.MENU_ITEM, "LEADERBOARDS");
					menu_rect [index] = RectButtonSmall (pos);

					index++;
					pos += Vector2.up * MENU_SPACING_SMALL * 2;
					menu_ui[index] = ui_manager[AUTH_UI].CreateUIElement(pos, UI_ORDER_MENU_ITEM, UIElementType.MENU_ITEM, "SAVE DATA");
					menu_rect[index] = RectButtonSmall(pos);

					index++;
					pos += Vector2.up * MENU_SPACING_SMALL;
					menu_ui[index] = ui_manager[AUTH_UI].CreateUIElement(pos, UI_ORDER_MENU_ITEM, UIElementType.MENU_ITEM, "LOAD DATA");
					menu_rect[index] = RectButtonSmall(pos);

					index++;
					// Moving back two rows puts the cloud status option in the gap left before
					// SAVE DATA.
					pos -= Vector2.up * MENU_SPACING_SMALL * 2;
					menu_ui[index] = ui_manager[AUTH_UI].CreateUIElement(
						pos, UI_ORDER_MENU_ITEM, UIElementType.MENU_OPTION,
						"CLOUD STATUS", "SAVING");
					// The tap rectangle is moved right by OO_RIGHT from the option's position.
					menu_rect[index] = RectButtonSmall(pos + Vector2.right * OO_RIGHT);

					index++;
					pos += Vector2.up * MENU_SPACING_SMALL * 3;
					menu_ui [MENU_GPG_SIGN_OUT] = ui_manager [AUTH_UI].CreateUIElement (
						pos, UI_ORDER_MENU_ITEM, UIElementType.MENU_ITEM, "SIGN OUT");
					menu_rect [MENU_GPG_SIGN_OUT] = RectButtonSmall (pos);
					pos += Vector2.up * MENU_SPACING_SMALL;
					menu_ui [MENU_GPG_BACK] = ui_manager [AUTH_UI].CreateUIElement (
						pos, UI_ORDER_MENU_ITEM, UIElementType.MENU_ITEM, "BACK");
					menu_rect [MENU_GPG_BACK] = RectButtonSmall (pos);

					addActionMP("GP_SIGN_OUT_MP", "GP_BACK_MP", MouseTabControlPoint.addDownAction);
					sub_state = 2;
				} else {
					// The signed-out layout has only SIGN IN and BACK, starting 220 units from the
					// center.
					pos = SCREEN_CENTER + Vector2.up*(220);
					menu_ui [MENU_GPG_SIGN_OUT] = ui_manager [AUTH_UI].CreateUIElement (pos, UI_ORDER_MENU_ITEM, UIElementType.MENU_ITEM, "SIGN IN");
					menu_rect [MENU_GPG_SIGN_OUT] = RectButtonSmall (pos);
					pos += Vector2.up * MENU_SPACING_SMALL;
					menu_ui [MENU_GPG_BACK] = ui_manager [AUTH_UI].CreateUIElement (pos, UI_ORDER_MENU_ITEM, UIElementType.MENU_ITEM, "BACK");
					menu_rect [MENU_GPG_BACK] = RectButtonSmall (pos);

					addActionMP("GP_SIGN_IN_MP", "GP_BACK_MP", MouseTabControlPoint.addDownAction);
					sub_state = 1;
				}

				PlayMusicTrack (MUSIC_MAIN);
				setGOPos ("GP_BACK_MP");
				state_timer = 0;
				break;
			case 1:
			case 2:
				if (state_timer > NEXT_STATE_TIMER) {
					// The slot count follows the live sign-in status, so it can differ from the
					// built layout until RefreshGooglePlay rebuilds the screen.
					if (PlayGameServices.isSignedIn()) {
						UpdateMenuSelection (MENU_GPSS_NUM_SELECT, AUTH_UI);
					} else {
						UpdateMenuSelection (MENU_GPS_NUM_SELECT, AUTH_UI);
					}

					// Focus-driven selection is skipped on frames with a tap or double tap, so the
					// selection from UpdateMenuSelection stands on those frames.
					if (!touch.tapped && !touch.double_tap) {
						if (PlayGameServices.isSignedIn ()) {
							UpdateSelect ("GP_BACK_MP", MENU_GPG_BACK);
							UpdateSelect ("GP_SIGN_OUT_MP", MENU_GPG_SIGN_OUT);
							UpdateSelect ("GP_ACHIEVEMENTS_MP", MENU_GPG_ACHIEVE);
							UpdateSelect ("GP_LEADERBOARDS_MP", MENU_GPG_SP_LEADERBOARDS);
							UpdateSelect("GP_SAVE_MP", MENU_GPG_SAVE);
							UpdateSelect("GP_LOAD_MP", MENU_GPG_LOAD);
							UpdateSelect("GP_SYNC_MP", MENU_GPG_SYNC);
						} else {
							UpdateSelect ("GP_BACK_MP", MENU_GPG_BACK);
							// SIGN IN reuses the MENU_GPG_SIGN_OUT slot. The MENU_GPG_SIGN_OUT
							// case below branches on sign-in status to tell the two apart.
							UpdateSelect ("GP_SIGN_IN_MP", MENU_GPG_SIGN_OUT);
						}
					}

					if (PressedBack ()) {
						CloseGooglePlay ();
					}

					// The deadline in time is not set in GooglePlayUpdate; it holds the value last
					// stored by another screen.
					if (time < Time.realtimeSinceStartup && PressedEnter () && menu_selection > -1) {
						HighlightSelection (PlayGameServices.isSignedIn()? MENU_GPSS_NUM_SELECT : MENU_GPS_NUM_SELECT, AUTH_UI, menu_selection);

						Debug.Log("menu selection = " + menu_selection);

						switch(menu_selection) {
							case MENU_GPG_BACK:
								CloseGooglePlay ();
								break;
							case MENU_GPG_SIGN_OUT:
								if (PlayGameServices.isSignedIn ()) {
									Debug.Log ("Sign out button pressed");

									// Both handlers are added for this alert and removed by
									// whichever one runs, so they don't fire for later, unrelated
									// alerts.
									EtceteraAndroidManager.alertCancelledEvent += signOutCancel;
									EtceteraAndroidManager.alertButtonClickedEvent += signOutClicked;
									EtceteraAndroid.showAlert("Sign Out", "Are you sure you would like to sign out of Google Play Games Services?", "Sign Out", "Cancel" );
								} else {
									Debug.Log ("Sign in button pressed");

									PlayGameServicesConnect.SignIn();
								}

								audio.PlayCueUI(UIAudio.UI_BACK);
								break;
							case MENU_GPG_ACHIEVE:
								if (PlayGameServices.isSignedIn()) {
									audio.PlayCueUI(UIAudio.UI_BACK);
									PlayGameServices.showAchievements();
								}
								break;
							case MENU_GPG_SP_LEADERBOARDS:
								if (PlayGameServices.isSignedIn()) {
									audio.PlayCueUI(UIAudio.UI_BACK);
									PlayGameServices.showLeaderboards();
								}
								break;
							case MENU_GPG_SAVE:
								if (PlayGameServices.isSignedIn()) {
									audio.PlayCueUI(UIAudio.UI_BACK);
									PlayGameServicesConnect.SaveToCloud(true);
								}
								break;
							case MENU_GPG_LOAD:
								if (PlayGameServices.isSignedIn()) {
									audio.PlayCueUI(UIAudio.UI_BACK);
									PlayGameServicesConnect.LoadDataFromCloud();
								}
								break;
							// Unlike the other items, the cloud toggle runs without a sign-in
							// check. Its label is refreshed below on every frame while sub_state
							// is 2.
							case MENU_GPG_SYNC:
								audio.PlayCueUI(SND_UI_SELECT_OPTION);
								if(PlayGameServicesConnect.shouldWriteToCloud) {
									PlayGameServicesConnect.StopSavingToCloud();
								} else {
									PlayGameServicesConnect.StartSavingToCloud();
								}
								break;
						}
					}
				}
				break;
			}
			// Reads menu_ui[MENU_GPG_SYNC], the cloud status option built fifth from
			// MENU_GPG_ACHIEVE; this holds only while the signed-in slot constants follow
			// MENU_GPG_ACHIEVE in build order.
			if(sub_state == 2) {
				ui_manager [AUTH_UI].ui_element[menu_ui[MENU_GPG_SYNC]].display_string2
					= PlayGameServicesConnect.shouldWriteToCloud ? "SAVING" : "NOT SAVING";
			}

			MenuUpdate ();
		}

		/// <summary>
		/// Removes both alert handlers added for the sign-out prompt.
		/// </summary>
		private void signOutCancel() {
			EtceteraAndroidManager.alertCancelledEvent -= signOutCancel;
			EtceteraAndroidManager.alertButtonClickedEvent -= signOutClicked;
		}

		/// <summary>
		/// Matches the clicked label against the "Sign Out" text passed to showAlert. Any other
		/// label is handled as a cancel.
		/// </summary>
		private void signOutClicked(string button) {
			if (button == "Sign Out") {
				EtceteraAndroidManager.alertCancelledEvent -= signOutCancel;
				EtceteraAndroidManager.alertButtonClickedEvent -= signOutClicked;
				PlayGameServices.signOut();
				CloseGooglePlay();
			} else {
				signOutCancel();
			}
		}

		/// <summary>
		/// Pushes locally completed achievements to Google Play after sign-in. Each one is matched
		/// to its metadata by achieve_gms_id and unlocked remotely unless its metadata state is 0,
		/// which is treated as already unlocked. Incremental achievements are then synced, and the
		/// menu is rebuilt if it is showing.
		/// </summary>
		private void GooglePlayAuthenticationSucceeded(string param) {
			List<GPGAchievementMetadata> allachieve = PlayGameServices.getAllAchievementMetadata();
			string gpgid;

			foreach(AchieveType type in Enum.GetValues(typeof(AchieveType))) {
				// Every AchieveType value except NUM_ACHIEVEMENTS is used as an index into
				// achieve_gms_id and achieve_complete.
				if(type == AchieveType.NUM_ACHIEVEMENTS) {
					continue;
				}

				gpgid = achievements.achieve_gms_id[(int)type];
				GPGAchievementMetadata localData = GetAchievementMetadata(gpgid, allachieve);
				if(localData == null) {
					if(Debug.isDebugBuild) Debug.Log("Achievement sync: no metadata for: " + type);
					continue;
				}

				if(achievements.achieve_complete[(int)type]) {
						if(localData.state == 0) {
							if(Debug.isDebugBuild) Debug.Log("Achievement sync: no change needed for " + type + "; already unlocked");
							continue;
						}

						//not completed in gpg, but completed here. sync to gpg
						if(Debug.isDebugBuild) Debug.Log("Achievement sync: unlocking: " + type);

						PlayGameServices.unlockAchievement(gpgid, false);
				} else {
					if(Debug.isDebugBuild) Debug.Log("Achievement sync: " + type + " not unlocked yet");
				}
			}

			PlayGameServicesConnect.syncIncrementals(); //picks up remaining achievements
			
			RefreshGooglePlay();
		}

		/// <summary>
		/// A linear search that returns the first entry whose achievementId equals id, or null when
		/// none does. The caller skips null.
		/// </summary>
		private GPGAchievementMetadata GetAchievementMetadata(string id, List<GPGAchievementMetadata> data) {
			foreach(GPGAchievementMetadata entry in data) {
				if(entry.achievementId == id) {
					return entry;
				}
			}
			return null;
		}

		//check if you're signed in, if substate/signin don't match and you're on the menu, update
		public void RefreshGooglePlay() {
			// Acts only while the Google Play screen is current. A mismatch, such as being signed
			// in while in sub_state 1, resets to sub_state 0 so the next update builds the layout
			// that fits.
			if(game_state == GameState.GS_GOOGLE_PLAY) {
				if( (PlayGameServices.isSignedIn() && sub_state != 2)
					|| (!PlayGameServices.isSignedIn() && sub_state != 1) ){
					if(Debug.isDebugBuild) Debug.Log("GPG: refreshing menu. signed in: " + PlayGameServices.isSignedIn()
						+ " substate: " + sub_state);
					ui_manager[AUTH_UI].DestroyAll();
					next_game_state = GameState.GS_GOOGLE_PLAY;
					sub_state = 0;
					state_timer = 0;
				}
			}
		}

		/// <summary>
		/// Leaves the Google Play screen for the main menu with focus on GOOGLE_PLAY_MP, then logs
		/// the close.
		/// </summary>
		private void CloseGooglePlay ()
		{
			audio.PlayCueUI (UIAudio.UI_BACK);
			ui_manager [AUTH_UI].DestroyAll ();

			next_game_state = GameState.GS_MAIN_MENU;
			sub_state = 0;
			state_timer = 0;
			setGOPos ("GOOGLE_PLAY_MP");

			// Flurry Analytics
			FlurryAndroid.logEvent ("menu_google_play_closed");
			if (Debug.isDebugBuild) Debug.Log ("Flurry: menu_google_play_closed");
		}
		
		/// <summary>
		/// Shows a failure screen with msg as its second line. For example, the rows sit at 160,
		/// 110 and 60 above center and BACK at 180 below. Back or Enter on BACK returns to the main
		/// menu.
		/// </summary>
		public void NetworkFailUpdate (string msg)
		{
			Vector2 pos = SCREEN_CENTER;

			state_timer += FRAMETIME_ACTUAL;

			switch (sub_state) {
			case 0:
				ui_vp = ui_manager [UW_UI].CreateUIElement (SCREEN_CENTER - (Vector2.up * OO_RIGHT), UI_ORDER_GAME_MENU, UIElementType.SCREEN_TITLE, "CONNECTION FAILED!");

				pos.y -= 160f;
				ui_manager [UW_UI].CreateUIElement (pos, UI_ORDER_GAME_MENU, UIElementType.SMALL_POPUP, msg);

				pos.y += 50f;
				ui_manager [UW_UI].CreateUIElement (pos, UI_ORDER_GAME_MENU, UIElementType.SMALL_POPUP, "CHECK YOUR NETWORK CONNECTION");

				pos.y += 50f;
				ui_manager [UW_UI].CreateUIElement (pos, UI_ORDER_GAME_MENU, UIElementType.SMALL_POPUP, "AND TRY AGAIN LATER.");

				pos.y += 240f;
				menu_ui [MENU_UW_BACK] = ui_manager [UW_UI].CreateUIElement (pos, UI_ORDER_GAME_MENU, UIElementType.MEDIUM_MENU_ITEM, "BACK");
				menu_rect [MENU_UW_BACK] = RectButtonLarge (pos);

				state_timer = 0;
				sub_state = 1;
				setGOPos ("STORE_BACK_MP");
				break;
			case 1:
				if (state_timer > NEXT_STATE_TIMER) {
					UpdatePauseSelect ("STORE_BACK_MP", MENU_UW_BACK);
					UpdateMenuSelection (1, UW_UI);

					if (PressedBack ()) {
						ui_manager [UW_UI].DestroyAll ();
						sub_state = 0;
						next_game_state = GameState.GS_MAIN_MENU;

						state_timer = 0;
						// game_state still holds the failure state here, because only
						// next_game_state was changed, so the helper picks the button that matches
						// the failure.
						SetButtonFromGameState();
					}

					if (PressedEnter () && menu_selection > -1) {
						HighlightSelection (4, UW_UI, menu_selection);
						audio.PlayCueUI (UIAudio.UI_BACK);

						if (menu_selection == MENU_UW_BACK) {
							ui_manager [UW_UI].DestroyAll ();

							next_game_state = GameState.GS_MAIN_MENU;
							sub_state = 0;
							state_timer = 0;
							SetButtonFromGameState();
						}
					}
				}
				break;
			}

			MenuUpdate ();
		}

		/// <summary>
		/// Chartboost and Google Play failures return focus to their own menu buttons. Any other
		/// state, including GS_TAPJOY_FAIL, falls back to PLAY_MP.
		/// </summary>
		private void SetButtonFromGameState() {
			switch(game_state) {
				case GameState.GS_CHARTBOOST_FAIL:
					setGOPos("MORE_GAMES_MP");
					break;
				case GameState.GS_GPGS_FAIL:
					setGOPos("GOOGLE_PLAY_MP");
					break;
				default:
					setGOPos("PLAY_MP");
					break;
			}
		}

		/// <summary>
		/// Clearing the flag makes any later tjfailcallback do nothing.
		/// </summary>
		public void tjsuccesscallback () { waitingForTJ = false; }
		
		public void tjfailcallback () {
			// Acts only while a request is outstanding and the game is on the main menu; the waiting
			// flag is cleared so a repeated failure callback does nothing.
			if(waitingForTJ && game_state == GameState.GS_MAIN_MENU) {
				ui_manager [1].DestroyAll ();
				sub_state = 0;
				next_game_state = GameState.GS_TAPJOY_FAIL;
				state_timer = 0;
				waitingForTJ = false;
			}
		}
		
		/// <summary>
		/// Always works on UW_UI. The slot is highlighted and selected only when the active control
		/// point's name equals objName; otherwise its flashing is turned off.
		/// </summary>
		public void UpdatePauseSelect (string objName, int uiNum)
		{
			// if phone is sliding, we don't want anything flashing.
			if (PSPhoneSlided) {
				if (MTC.activePoint != null && MTC.activePoint.name == objName) {
					HighlightSelection (MAIN_MENU_OPTIONS, UW_UI, uiNum);
					menu_selection = uiNum;
				} else {
					ui_manager [UW_UI].ui_element [menu_ui [uiNum]].flash = false;
				}
			} else {
				ui_manager [UW_UI].ui_element [menu_ui [uiNum]].flash = false;
			}
		}

		/// <summary>
		/// Slots 0 to UW_HALF-1 are the left unlock column and UW_HALF to 9 the right one. Each is
		/// tied to unlock_name[i] + "_MP".
		/// </summary>
		public void UnlocksUpdateSelection ()
		{
			int i = 0;
			// Left
			for (i = 0; i < UW_HALF; i++) {
				UpdatePauseSelect (unlocks.unlock_name [i] + "_MP", i);
	 		}
	
	 		// Right
	 		for (i = UW_HALF; i < 10; i++) {
	 			UpdatePauseSelect (unlocks.unlock_name [i] + "_MP", i);
	 		}
	
	 		// Store
	 		UpdatePauseSelect ("BUY_MP", i);
	 		i++;
	
	 		// Done
	 		UpdatePauseSelect ("DONE_MP", i);
		}

		/// <summary>
		/// Points curr's action for dir at the first enabled candidate in neighborsList[curr][dir].
		/// LEFT and RIGHT both set the left and right targets together.
		/// </summary>
		private void CalculateUnlockedNeighbors(int index, MouseTabControlPoint.MOUSE_TAB_ACTIONS dir) {
			MouseTabControlPoint curr;
			// Indices below 10 are unlock items, STORE_I is the buy button, and any other
			// index is treated as the done button.
			if(index < 10) {
				curr = mousePoints[(unlocks.unlock_name[index] + "_MP")];
			} else if (index == STORE_I) {
				curr = mousePoints["BUY_MP"];
			} else {
				curr = mousePoints["DONE_MP"];
			}

			bool found = false;
			if(neighborsList[curr].ContainsKey(dir)) {
				foreach(MouseTabControlPoint mtcp in neighborsList[curr][dir]) {
					// The breaks inside the switch only leave the switch, so this check at the top
					// of the next pass is what ends the loop after the first match.
					if(found) break;
					if(!mtcp.isEnabled) continue;
					switch(dir) {
						case MouseTabControlPoint.MOUSE_TAB_ACTIONS.LEFT:
						case MouseTabControlPoint.MOUSE_TAB_ACTIONS.RIGHT:
							curr.rightAction.target = mtcp;
							curr.leftAction.target = mtcp;
							found = true;
							break;
						case MouseTabControlPoint.MOUSE_TAB_ACTIONS.UP:
							curr.upAction.target = mtcp;
							found = true;
							break;
						case MouseTabControlPoint.MOUSE_TAB_ACTIONS.DOWN:
							curr.downAction.target = mtcp;
							found = true;
							break;
					}
				}
			}

			// The fallback applies only to unlock items; BUY_MP and DONE_MP keep their old
			// targets. Left-column items go sideways to DONE_MP and vertically to BUY_MP, and
			// right-column items go the opposite way.
			if(!found) {
				if(index < 10) {
					switch(dir) {
						case MouseTabControlPoint.MOUSE_TAB_ACTIONS.LEFT:
						case MouseTabControlPoint.MOUSE_TAB_ACTIONS.RIGHT:
							curr.leftAction.target = index < UW_HALF ? mousePoints["DONE_MP"] : mousePoints["BUY_MP"];
							curr.rightAction.target = index < UW_HALF ? mousePoints["DONE_MP"] : mousePoints["BUY_MP"];
							break;
						case MouseTabControlPoint.MOUSE_TAB_ACTIONS.UP:
							curr.upAction.target = index < UW_HALF ? mousePoints["BUY_MP"] : mousePoints["DONE_MP"];
							break;
						case MouseTabControlPoint.MOUSE_TAB_ACTIONS.DOWN:
							curr.downAction.target = index < UW_HALF ? mousePoints["BUY_MP"] : mousePoints["DONE_MP"];
							break;
					}
				}
			}
		}
	}
}
