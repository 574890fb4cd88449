/*
 * Builds the directional navigation graph for every menu screen. Each initMP call creates a named
 * GameObject carrying a MouseTabControlPoint with four empty actions and stores it in mousePoints,
 * and addActionMP calls then link those points by name. Initialize runs each screen's setup in a
 * fixed order, makes PLAY_MP the active point, and resets the game state, camera, frame-time
 * threshold and UI values. It then subscribes to the billing events before starting GoogleIAB. The
 * billing callbacks drive Continue_IAP_Transaction, which acts on whichever iap_mode Initialize or
 * Start_IAP_Transaction last stored.
 */
using UnityEngine;

namespace Crossfire{
public partial class CrossfireGame{

	private void InitializeChapterSelect()			// define mouse points here so you can determine what buttons to press
	{
		// Creates CHAPTER_1_MP to CHAPTER_6_MP and DARK_CHAPTER_1_MP to DARK_CHAPTER_6_MP. The
		// names use i+1, so they are 1-based and must match the literal names used in
		// SetChapterSelectActions.
		for (int i = 0; i < 6; i++)
		{
			initMP("CHAPTER_" + (i+1) + "_MP");
			initMP("DARK_CHAPTER_" + (i+1) + "_MP");
			// The light chapters' right action and the dark chapters' left action call a method on
			// game_manager by name instead of moving to a target point, so renaming ScrollRight or
			// ScrollLeft means changing these strings too.
			mousePoints["CHAPTER_" + (i+1) + "_MP"].rightAction.invokeWithoutTarget = true;	// RIGHT ACTION
			mousePoints["CHAPTER_" + (i+1) + "_MP"].rightAction.scriptWithMethodToInvoke = game_manager;
			mousePoints["CHAPTER_" + (i+1) + "_MP"].rightAction.methodToInvoke = "ScrollRight";

			mousePoints["DARK_CHAPTER_" + (i+1) + "_MP"].leftAction.invokeWithoutTarget = true;		// LEFT ACTION
			mousePoints["DARK_CHAPTER_" + (i+1) + "_MP"].leftAction.scriptWithMethodToInvoke = game_manager;
			mousePoints["DARK_CHAPTER_" + (i+1) + "_MP"].leftAction.methodToInvoke = "ScrollLeft";
		}

		initMP("CHAPTER_BACK_MP");

		// This must run after every point above exists, because the links are made by looking the
		// points up by name.
		SetChapterSelectActions();
	}

	private void SetChapterSelectActions()
	{
		// Chains chapters 1 to 6 to the right with no wrap. No call here names CHAPTER_6_MP as the
		// source of a right link, so its right action keeps the ScrollRight setup from the loop.
		addActionMP("CHAPTER_1_MP", "CHAPTER_2_MP", MouseTabControlPoint.addRightAction);
		addActionMP("CHAPTER_2_MP", "CHAPTER_3_MP", MouseTabControlPoint.addRightAction);
		addActionMP("CHAPTER_3_MP", "CHAPTER_4_MP", MouseTabControlPoint.addRightAction);
		addActionMP("CHAPTER_4_MP", "CHAPTER_5_MP", MouseTabControlPoint.addRightAction);
		addActionMP("CHAPTER_5_MP", "CHAPTER_6_MP", MouseTabControlPoint.addRightAction);

		addActionMP("DARK_CHAPTER_1_MP", "DARK_CHAPTER_2_MP", MouseTabControlPoint.addRightAction);
		addActionMP("DARK_CHAPTER_2_MP", "DARK_CHAPTER_3_MP", MouseTabControlPoint.addRightAction);
		addActionMP("DARK_CHAPTER_3_MP", "DARK_CHAPTER_4_MP", MouseTabControlPoint.addRightAction);
		addActionMP("DARK_CHAPTER_4_MP", "DARK_CHAPTER_5_MP", MouseTabControlPoint.addRightAction);
		addActionMP("DARK_CHAPTER_5_MP", "DARK_CHAPTER_6_MP", MouseTabControlPoint.addRightAction);

					
		// Chapter 1 always goes down to chapter 4, with the back point passed as a further target,
		// while chapters 4 to 6 go straight down to the back point.
		addActionMP("CHAPTER_1_MP", "CHAPTER_4_MP", "CHAPTER_BACK_MP", MouseTabControlPoint.addDownAction);
		addActionMP("CHAPTER_4_MP", "CHAPTER_BACK_MP", MouseTabControlPoint.addDownAction);
		addActionMP("CHAPTER_5_MP", "CHAPTER_BACK_MP", MouseTabControlPoint.addDownAction);
		addActionMP("CHAPTER_6_MP", "CHAPTER_BACK_MP", MouseTabControlPoint.addDownAction);

		addActionMP("DARK_CHAPTER_1_MP", "DARK_CHAPTER_4_MP", "CHAPTER_BACK_MP", MouseTabControlPoint.addDownAction);
		addActionMP("DARK_CHAPTER_4_MP", "CHAPTER_BACK_MP", MouseTabControlPoint.addDownAction);
		addActionMP("DARK_CHAPTER_5_MP", "CHAPTER_BACK_MP", MouseTabControlPoint.addDownAction);
		addActionMP("DARK_CHAPTER_6_MP", "CHAPTER_BACK_MP", MouseTabControlPoint.addDownAction);

		// Which chapters 2 and 3 point down to depends on stats[5]. If both its high_wave and
		// high_wave_hyper are zero they go to 4 and 5, otherwise to 5 and 6. The stats array must
		// be loaded with at least six entries before this runs.
		if (stats[5].high_wave == 0 && stats[5].high_wave_hyper == 0) {
			addActionMP("CHAPTER_2_MP", "CHAPTER_4_MP", "CHAPTER_BACK_MP", MouseTabControlPoint.addDownAction);
			addActionMP("CHAPTER_3_MP", "CHAPTER_5_MP", "CHAPTER_BACK_MP", MouseTabControlPoint.addDownAction);

			addActionMP("DARK_CHAPTER_2_MP", "DARK_CHAPTER_4_MP", "CHAPTER_BACK_MP", MouseTabControlPoint.addDownAction);
			addActionMP("DARK_CHAPTER_3_MP", "DARK_CHAPTER_5_MP", "CHAPTER_BACK_MP", MouseTabControlPoint.addDownAction);
		}
		else {
			addActionMP("CHAPTER_2_MP", "CHAPTER_5_MP", "CHAPTER_BACK_MP", MouseTabControlPoint.addDownAction);
			addActionMP("CHAPTER_3_MP", "CHAPTER_6_MP", "CHAPTER_BACK_MP", MouseTabControlPoint.addDownAction);

			addActionMP("DARK_CHAPTER_2_MP", "DARK_CHAPTER_5_MP", "CHAPTER_BACK_MP", MouseTabControlPoint.addDownAction);
			addActionMP("DARK_CHAPTER_3_MP", "DARK_CHAPTER_6_MP", "CHAPTER_BACK_MP", MouseTabControlPoint.addDownAction);
		}

		// Runs after all the links above, leaving the back point with no up target whatever the
		// earlier calls set.
		mousePoints["CHAPTER_BACK_MP"].upAction.target = null;
	}

	private void InitializeWaveSelect()
	{
		// WAVE_STARTS decides how many DIFF_WAVE points are made, so mode_start must be set before
		// this screen is initialized.
		WAVE_STARTS = GetModeStarts(mode_start);

		for (int i = 0; i < WAVE_STARTS; i++)
			initMP("DIFF_WAVE_" + (i+1) + "_MP");

		initMP("DIFF_ROOKIE_MP");
		initMP("DIFF_HOTSHOT_MP");
		initMP("DIFF_ACE_MP");
		initMP("DIFF_START_MP");
		initMP("DIFF_BACK_MP");

		SetWaveSelectActions();
	}

	private void SetWaveSelectActions()
	{
		// Links each wave to the next on the right and wraps the last back to wave 1. For example,
		// with WAVE_STARTS = 3 the links are 1→2, 2→3 and 3→1.
		for (int i = 1; i < WAVE_STARTS; i++)
			addActionMP("DIFF_WAVE_" + i + "_MP", "DIFF_WAVE_" + (i+1) + "_MP", MouseTabControlPoint.addRightAction);
		addActionMP("DIFF_WAVE_" + WAVE_STARTS + "_MP", "DIFF_WAVE_1_MP", MouseTabControlPoint.addRightAction);

		// Waves 1 to 3 point down to the difficulty buttons below them. The third name is passed
		// to addActionMP as a second candidate, and the up links from HOTSHOT and ACE mirror this.
		addActionMP("DIFF_WAVE_3_MP", "DIFF_ACE_MP", "DIFF_HOTSHOT_MP", MouseTabControlPoint.addDownAction);
		addActionMP("DIFF_WAVE_2_MP", "DIFF_HOTSHOT_MP", "DIFF_ROOKIE_MP", MouseTabControlPoint.addDownAction);
		addActionMP("DIFF_WAVE_1_MP", "DIFF_ROOKIE_MP", "DIFF_HOTSHOT_MP", MouseTabControlPoint.addDownAction);

		addActionMP("DIFF_HOTSHOT_MP", "DIFF_WAVE_2_MP", "DIFF_WAVE_1_MP", MouseTabControlPoint.addUpAction);
		addActionMP("DIFF_ACE_MP", "DIFF_WAVE_3_MP", "DIFF_WAVE_2_MP", MouseTabControlPoint.addUpAction);

		// When the wave 2 point is disabled, ACE gets an extra up link to wave 1, issued after its
		// regular up link above.
		if (!mousePoints["DIFF_WAVE_2_MP"].isEnabled)
			addActionMP("DIFF_ACE_MP", "DIFF_WAVE_1_MP", MouseTabControlPoint.addUpAction);

		addActionMP("DIFF_ROOKIE_MP", "DIFF_START_MP", MouseTabControlPoint.addDownAction);
		addActionMP("DIFF_ACE_MP", "DIFF_START_MP", MouseTabControlPoint.addDownAction);
		addActionMP("DIFF_HOTSHOT_MP", "DIFF_START_MP", MouseTabControlPoint.addDownAction);

		addActionMP("DIFF_START_MP", "DIFF_BACK_MP", MouseTabControlPoint.addDownAction);

		// The three difficulty buttons form a right-moving cycle: rookie → hotshot → ace → rookie.
		addActionMP("DIFF_ROOKIE_MP", "DIFF_HOTSHOT_MP", MouseTabControlPoint.addRightAction);
		addActionMP("DIFF_HOTSHOT_MP", "DIFF_ACE_MP", MouseTabControlPoint.addRightAction);
		addActionMP("DIFF_ACE_MP", "DIFF_ROOKIE_MP", MouseTabControlPoint.addRightAction);

		// BACK's down action receives three successive calls, to wave 3, then 2, then 1. What the
		// repeated calls leave on the action is decided by addActionMP.
		addActionMP("DIFF_BACK_MP", "DIFF_WAVE_3_MP", MouseTabControlPoint.addDownAction);
		addActionMP("DIFF_BACK_MP", "DIFF_WAVE_2_MP", MouseTabControlPoint.addDownAction);
		addActionMP("DIFF_BACK_MP", "DIFF_WAVE_1_MP", MouseTabControlPoint.addDownAction);
	}

	private void InitializeChapterUnlock()
	{
		initMP("CHAPTER_UNLOCK_MP");
		initMP("CHAPTER_CANCEL_MP");

		// Only the unlock button links down, to cancel.
		addActionMP("CHAPTER_UNLOCK_MP", "CHAPTER_CANCEL_MP", MouseTabControlPoint.addDownAction);
	}

	private void InitializeUpgrades()
	{
		initMP("UPGRADE_AUTOFILL_MP");
		initMP("UPGRADE_DONE_MP");
		initMP("UPGRADE_GETMORE_MP");

		initMP("CONFIRM_AUTOFILL_MP");
		initMP("CONFIRM_BACK_MP");

		// AUTOFILL and DONE swap with each other on right. GETMORE gets no link in this method.
		addActionMP("UPGRADE_AUTOFILL_MP", "UPGRADE_DONE_MP", MouseTabControlPoint.addRightAction);
		addActionMP("UPGRADE_DONE_MP", "UPGRADE_AUTOFILL_MP", MouseTabControlPoint.addRightAction);

		addActionMP("CONFIRM_AUTOFILL_MP", "CONFIRM_BACK_MP", MouseTabControlPoint.addDownAction);
	}

	private void InitializeUpgradesMore()
	{
		initMP("UPGRADE_MORE_1_MP");
		initMP("UPGRADE_MORE_2_MP");
		initMP("UPGRADE_MORE_3_MP");
		initMP("UPGRADE_MORE_UPGRADED_MP");
		initMP("UPGRADE_MORE_BACK_MP");
		initMP("UPGRADE_MORE_BUY_MP");

		// The four list entries chain downward and the last one leads to BACK.
		addActionMP("UPGRADE_MORE_1_MP", "UPGRADE_MORE_2_MP", MouseTabControlPoint.addDownAction);
		addActionMP("UPGRADE_MORE_2_MP", "UPGRADE_MORE_3_MP", MouseTabControlPoint.addDownAction);
		addActionMP("UPGRADE_MORE_3_MP", "UPGRADE_MORE_UPGRADED_MP", MouseTabControlPoint.addDownAction);
		addActionMP("UPGRADE_MORE_UPGRADED_MP", "UPGRADE_MORE_BACK_MP", MouseTabControlPoint.addDownAction);

		addActionMP("UPGRADE_MORE_BUY_MP", "UPGRADE_MORE_BACK_MP", MouseTabControlPoint.addRightAction);
		addActionMP("UPGRADE_MORE_BACK_MP", "UPGRADE_MORE_BUY_MP", MouseTabControlPoint.addRightAction);

		// The left and right actions of the list entries are pointed straight at BUY and BACK by
		// setting the action's target directly, without going through addActionMP.
		mousePoints["UPGRADE_MORE_1_MP"].leftAction.target = mousePoints["UPGRADE_MORE_BUY_MP"];
		mousePoints["UPGRADE_MORE_2_MP"].leftAction.target = mousePoints["UPGRADE_MORE_BUY_MP"];
		mousePoints["UPGRADE_MORE_3_MP"].leftAction.target = mousePoints["UPGRADE_MORE_BUY_MP"];
		mousePoints["UPGRADE_MORE_UPGRADED_MP"].leftAction.target = mousePoints["UPGRADE_MORE_BUY_MP"];

		mousePoints["UPGRADE_MORE_1_MP"].rightAction.target = mousePoints["UPGRADE_MORE_BACK_MP"];
		mousePoints["UPGRADE_MORE_2_MP"].rightAction.target = mousePoints["UPGRADE_MORE_BACK_MP"];
		mousePoints["UPGRADE_MORE_3_MP"].rightAction.target = mousePoints["UPGRADE_MORE_BACK_MP"];
		mousePoints["UPGRADE_MORE_UPGRADED_MP"].rightAction.target = mousePoints["UPGRADE_MORE_BACK_MP"];
	}

	private void InitializeUpgradesMoreCancel()
	{
		initMP("UPGRADE_MORE_UNLOCK_MP");
		initMP("UPGRADE_MORE_CANCEL_MP");

		// Each button's down action points to the other, so pressing down toggles between the two.
		addActionMP("UPGRADE_MORE_UNLOCK_MP", "UPGRADE_MORE_CANCEL_MP", MouseTabControlPoint.addDownAction);
		addActionMP("UPGRADE_MORE_CANCEL_MP", "UPGRADE_MORE_UNLOCK_MP", MouseTabControlPoint.addDownAction);
	}

	private void InitializePause()
	{
		initMP("PAUSE_RESUME_MP");
		initMP("PAUSE_OPTIONS_MP");
		initMP("PAUSE_UNLOCKS_MP");
		initMP("PAUSE_QUIT_MP");

		initMP("PAUSE_YES_MP");
		initMP("PAUSE_NO_MP");

		// Down cycles quit → resume → options → unlocks → quit, and the YES/NO confirmation pair
		// toggles.
		addActionMP("PAUSE_QUIT_MP", "PAUSE_RESUME_MP", MouseTabControlPoint.addDownAction);
		addActionMP("PAUSE_RESUME_MP", "PAUSE_OPTIONS_MP", MouseTabControlPoint.addDownAction);
		addActionMP("PAUSE_OPTIONS_MP", "PAUSE_UNLOCKS_MP", MouseTabControlPoint.addDownAction);
		addActionMP("PAUSE_UNLOCKS_MP", "PAUSE_QUIT_MP", MouseTabControlPoint.addDownAction);

		addActionMP("PAUSE_YES_MP", "PAUSE_NO_MP", MouseTabControlPoint.addDownAction);
		addActionMP("PAUSE_NO_MP", "PAUSE_YES_MP", MouseTabControlPoint.addDownAction);
	}

	private void InitializeGameOver()
	{
		initMP("OVER_CONT_MP");
		initMP("OVER_RECON_MP");
		initMP("OVER_QUIT_MP");

		// Down cycles continue → recon → quit → continue.
		addActionMP("OVER_CONT_MP", "OVER_RECON_MP", MouseTabControlPoint.addDownAction);
		addActionMP("OVER_RECON_MP", "OVER_QUIT_MP", MouseTabControlPoint.addDownAction);
		addActionMP("OVER_QUIT_MP", "OVER_CONT_MP", MouseTabControlPoint.addDownAction);
	}

	private void InitializeMakeSure()
	{
		initMP("OVER_YES_MP");
		initMP("OVER_NO_MP");

		// The YES/NO pair toggles on down, the same way as the pause confirmation.
		addActionMP("OVER_YES_MP", "OVER_NO_MP", MouseTabControlPoint.addDownAction);
		addActionMP("OVER_NO_MP", "OVER_YES_MP", MouseTabControlPoint.addDownAction);
	}

	private void InitializeAutofill()
	{
		initMP("AUTO_AUTO_MP");
		initMP("AUTO_BACK_MP");

		addActionMP("AUTO_AUTO_MP", "AUTO_BACK_MP", MouseTabControlPoint.addDownAction);
	}

	private void InitializeGooglePlay()
	{
		initMP("GP_ACHIEVEMENTS_MP");
		initMP("GP_LEADERBOARDS_MP");
		initMP("GP_SYNC_MP");
		initMP("GP_SAVE_MP");
		initMP("GP_LOAD_MP");
		initMP("GP_SIGN_OUT_MP");
		initMP("GP_BACK_MP");
		initMP("GP_SIGN_IN_MP");

		// Down walks the list from achievements to back and wraps to achievements. SIGN_IN and
		// SIGN_OUT both lead to BACK.
		addActionMP("GP_ACHIEVEMENTS_MP", "GP_LEADERBOARDS_MP", MouseTabControlPoint.addDownAction);
		addActionMP("GP_LEADERBOARDS_MP", "GP_SYNC_MP", MouseTabControlPoint.addDownAction);
		addActionMP("GP_SYNC_MP", "GP_SAVE_MP", MouseTabControlPoint.addDownAction);
		addActionMP("GP_SAVE_MP", "GP_LOAD_MP", MouseTabControlPoint.addDownAction);
		addActionMP("GP_LOAD_MP", "GP_SIGN_OUT_MP", MouseTabControlPoint.addDownAction);
		addActionMP("GP_SIGN_OUT_MP", "GP_BACK_MP", MouseTabControlPoint.addDownAction);
		addActionMP("GP_SIGN_IN_MP", "GP_BACK_MP", MouseTabControlPoint.addDownAction);
		addActionMP("GP_BACK_MP", "GP_ACHIEVEMENTS_MP", MouseTabControlPoint.addDownAction);

		// Each call adds another subscription, so the handler runs once for every time this method
		// has run.
		GPGManager.authenticationSucceededEvent += GooglePlayAuthenticationSucceeded;
	}

	public void ScrollRight()
	{
		// Sets the target offset of the mode-select page one page width to the left. ScrollLeft
		// sets the target back to 0.
		mode_select_destination = -MS_PAGE_WIDTH;
	}

	public void ScrollLeft()
	{
		mode_select_destination = 0;
	}

	public void setGOPos(string objName)
	{
		// Looks the point up by the same name that was given to initMP.
		setActiveMP(mousePoints[objName]);
	}

	public void setActiveMP(MouseTabControlPoint point)
	{
		 // Fetches the MouseTabController component on every call instead of using the MTC field
		 // that Initialize fills.
		 game_manager.GetComponent<MouseTabController>().activePoint = point;
	}

	public void setGOPos(string objName, Vector2 pos)
	{
		setGOPos(objName);
	}

	public void initMP(string objName)
	{
		// The GameObject takes objName as its name, and the point is stored under that key.
		mousePoints[objName] = new GameObject(objName).AddComponent<MouseTabControlPoint>();
		// All four actions start as fresh MouseTabAction objects, so later code can set their
		// target or method fields directly.
		mousePoints[objName].downAction = new MouseTabAction();
		mousePoints[objName].upAction = new MouseTabAction();
		mousePoints[objName].leftAction = new MouseTabAction();
		mousePoints[objName].rightAction = new MouseTabAction();
	}

	public void Initialize(){
		// Every screen's points are created before any point is made active, and the chapter and
		// wave setup read stats and mode_start, so those must already be loaded.
		InitializeMainMenu();
		InitializeUnlocks();
		InitializeUnlockPrompt();
		InitializeOptions();
		InitializeOptions2();
		InitializeControls();
		InitializeMusicPlayer();
		InitializeStore();
		InitializeChapterSelect();
		InitializeWaveSelect();
		InitializeChapterUnlock();
		InitializeUpgrades();
		InitializeUpgradesMore();
		InitializeUpgradesMoreCancel();
		InitializePause();
		InitializeGameOver();
		InitializeMakeSure();
		InitializeAutofill();
		InitializeStory();
		InitializeGooglePlay();

		// PLAY_MP must already be in mousePoints from one of the Initialize calls above.
		setGOPos("PLAY_MP");

		MTC = game_manager.GetComponent<MouseTabController>();
		// Setting both the current and next state to MAIN_MENU leaves no state change pending.
		next_game_state = game_state = GameState.MAIN_MENU;
		wave_num = 1;

		state_timer = 0f;
		sub_state = 0;

		// The camera's world spans the arena, from its top left corner to its bottom right.
		Vector2 world_topleft = Vector2.up * ARENA_TOP + Vector2.right * ARENA_LEFT;
		Vector2 world_bottomright = Vector2.up * ARENA_BOTTOM + Vector2.right * ARENA_RIGHT;
		camera.InitializeCamera(SCREEN_CENTER, SCREEN_CENTER, world_topleft, world_bottomright, SCREEN_CENTER, 1f);

		StarfieldInit();

		// The overlay button fade values depend on whether game_manager reports ipad.
		OVERLAY_BTN_FADE1 = (game_manager.ipad ? 0.45f : 0.55f);
		OVERLAY_BTN_FADE2 = (game_manager.ipad ? 0.3f : 0.35f);

		
		hyper_mode = false;
		difficulty = -1;

		UpdateUIColors();
		enemy_manager.UpdateParticlesAmount();

		// Sets the frame time counted as too slow: ipowerful 0 gives 1/30 s, 1 gives 1/35 s, and
		// any other value gives 1/45 s.
		switch (game_manager.ipowerful)
		{
		case 0:
			FRAMETIME_TOO_SLOW = 0.033333335f;
			break;
		case 1:
			FRAMETIME_TOO_SLOW = 0.028571429f;
			break;
		default:
			FRAMETIME_TOO_SLOW = 0.022222223f;
			break;
		}

		paused = false;

		// Subscribes the billing handlers before GoogleIAB.init so its support callback has a
		// handler. Calling Initialize again would add duplicate subscriptions.
		GoogleIABManager.billingSupportedEvent += billingSupported;
		GoogleIABManager.billingNotSupportedEvent += billingNotSupported;
		GoogleIABManager.queryInventorySucceededEvent += querySucceeded;
		GoogleIABManager.queryInventoryFailedEvent += queryFailed;
		GoogleIABManager.purchaseFailedEvent += IAPPurchaseFailed;
		GoogleIABManager.purchaseSucceededEvent += IAPPurchaseSucceeded;
		GoogleIABManager.consumePurchaseFailedEvent += IAPConsumeFailed;
		GoogleIABManager.consumePurchaseSucceededEvent += IAPConsumeSucceeded;

		// With INIT as the mode, the first billingSupported ends in queryInventory either way:
		// directly when prices are unqueried, or through Continue_IAP_Transaction otherwise.
		iap_mode = IAP_MODE.INIT;
		GoogleIAB.init(IAB_KEY);

		GameObject flurry_connect = new GameObject();
		flurry_connect.name = "FlurryConnect";

		flurry_connect.AddComponent<FlurryConnect>();
	}

	private void Start_IAP_Transaction(IAP_MODE mode)
	{
		// Every mode except INIT marks a transaction as waiting.
		iap_waiting = true;
		if (mode == IAP_MODE.INIT) {
			iap_waiting = false;
		}

		// If billing is already bound, the service is unbound and started again; otherwise it is
		// marked bound first. Both paths call GoogleIAB.init, whose support callback leads back
		// into Continue_IAP_Transaction.
		if (isBillingBound){
			GoogleIAB.unbindService();
			GoogleIAB.init(IAB_KEY);
		} else {
			isBillingBound = true;
			GoogleIAB.init(IAB_KEY);
		}

		// Continue_IAP_Transaction switches on this stored mode when billing reports support.
		iap_mode = mode;
	}

	public void billingSupported() {
		isBillingAvailable = true;

		if (Debug.isDebugBuild) {
			Debug.LogWarning("GoogleIAB: billing supported!");
		}

		// The first support callback fetches the store inventory. Once prices have been queried,
		// the pending transaction proceeds instead.
		if (!store.hasQueriedPrices) {
			GoogleIAB.queryInventory(store.store_sku);
		} else {
			Continue_IAP_Transaction();
		}
	}

	private void Continue_IAP_Transaction()
	{
		switch (iap_mode)
		{
		case IAP_MODE.INIT:
			GoogleIAB.queryInventory(store.store_sku);
			break;
		case IAP_MODE.STORE_OPEN:
			// Opening the store clears the binding and waiting flags, unbinds the service and
			// moves the screen to sub_state 5.
			isBillingBound = false;
			
			iap_waiting = false;
			GoogleIAB.unbindService();
			sub_state = 5;
			break;
		case IAP_MODE.BUY:
			// Buys the SKU at iapSelection directly, without a confirmation alert.
			GoogleIAB.purchaseProduct(store.store_sku[iapSelection]);
			break;
		case IAP_MODE.UPGRADE:
			// Subscribes the alert handlers before showing the alert, so the Buy or Cancel answer
			// reaches IAPClicked or IAPCanceled.
			EtceteraAndroidManager.alertButtonClickedEvent += IAPClicked;
			EtceteraAndroidManager.alertCancelledEvent += IAPCanceled;
			audio.PlayCueUI(35);
			// The shortfall is the item's victory-point cost minus the points the player has.
			long difference = unlocks.unlock_vp[unlock_selection] - victory_points;
			int smallest = 0;
			long smallestdiff = store.store_value[0] - difference;
			// Picks the pack whose value covers the shortfall with the least surplus; while the
			// current pick falls short, any later pack replaces it. Example: values 1000, 5000,
			// 20000 with shortfall 3000 give surpluses -2000, 2000 and 17000, so index 1 is
			// chosen. If no pack covers the shortfall, the last index wins.
			for (int i = 0; i < store.store_value.Length; i++) {
				long diff2 = store.store_value[i] - difference;
				if ((diff2 >= 0 && diff2 < smallestdiff) || smallestdiff < 0) {
					smallest = i;
					smallestdiff = diff2;
				}
			}
			// iap_item keeps the chosen SKU for the alert handlers.
			iap_item = store.store_sku[smallest];
			// This compares the pack with the full cost, ignoring current points. Example: cost
			// 8000 and pack 5000 give -3000, so the alert asks for the price plus 3000 points; a
			// pack of 10000 gives 2000, offered as points left over. ConvertToScore formats the
			// number.
			long smallerdiff = store.store_value[smallest] - unlocks.unlock_vp[unlock_selection];
			EtceteraAndroid.showAlert("Not Enough Victory Points", "You don't have enough victory points to purchase this! " +
				"Do you want to spend " + store.store_price[smallest] +
				(smallerdiff < 0 ? " and " + ConvertToScore(-smallerdiff) + " victory points" : string.Empty) +
				" to purchase " + unlocks.unlock_name[unlock_selection] + 
				(smallerdiff > 0 ? " and " + ConvertToScore(smallerdiff) + " victory points" : string.Empty) + "?",
				"Buy", "Cancel");
			break;
		case IAP_MODE.CHAPTER:
			EtceteraAndroidManager.alertButtonClickedEvent += IAPClicked;
			EtceteraAndroidManager.alertCancelledEvent += IAPCanceled;
			audio.PlayCueUI(35);
			// Same pack selection as the upgrade case, using GetModeUnlockCost for the selected
			// chapter. The alert shows the chapter as unlock_selection + 1.
			difference = GetModeUnlockCost(unlock_selection) - victory_points;
			smallest = 0;
			smallestdiff = store.store_value[0] - difference;
			for (int i = 0; i < store.store_value.Length; i++) {
				long diff2 = store.store_value[i] - difference;
				if ((diff2 >= 0 && diff2 < smallestdiff) || smallestdiff < 0) {
					smallest = i;
					smallestdiff = diff2;
				}
			}
			iap_item = store.store_sku[smallest];
			smallerdiff = store.store_value[smallest] - GetModeUnlockCost(unlock_selection);
			EtceteraAndroid.showAlert("Not Enough Victory Points", "You don't have enough victory points to purchase this! " +
				"Do you want to spend " + store.store_price[smallest] +
				(smallerdiff < 0 ? " and " + ConvertToScore(-smallerdiff) + " victory points" : string.Empty) +
				" to purchase early access to CHAPTER " + (unlock_selection + 1) + 
				(smallerdiff > 0 ? " and " + ConvertToScore(smallerdiff) + " victory points" : string.Empty) + "?",
				"Buy", "Cancel");
			break;
		case IAP_MODE.MUSIC_PLAYER:
			EtceteraAndroidManager.alertButtonClickedEvent += IAPClicked;
			EtceteraAndroidManager.alertCancelledEvent += IAPCanceled;
			audio.PlayCueUI(35);
			// Uses the fixed unlock index 2 for the cost and name.
			difference = unlocks.unlock_vp[2] - victory_points;
			smallest = 0;
			smallestdiff = store.store_value[0] - difference;
			for (int i = 0; i < store.store_value.Length; i++) {
				long diff2 = store.store_value[i] - difference;
				if ((diff2 >= 0 && diff2 < smallestdiff) || smallestdiff < 0) {
					smallest = i;
					smallestdiff = diff2;
				}
			}
			iap_item = store.store_sku[smallest];
			smallerdiff = store.store_value[smallest] - unlocks.unlock_vp[2];
			Debug.Log("GoogleIAB: item: " + iap_item + " difference: " + smallerdiff);
			EtceteraAndroid.showAlert("You haven't purchased this yet!", "You don't have enough victory points to purchase this! " +
				"Do you want to spend " + store.store_price[smallest] +
				(smallerdiff < 0 ? " and " + ConvertToScore(-smallerdiff) + " victory points" : string.Empty) +
				" to purchase " + unlocks.unlock_name[2] + 
				(smallerdiff > 0 ? " and " + ConvertToScore(smallerdiff) + " victory points" : string.Empty) + "?",
				"Buy", "Cancel");
			break;
		case IAP_MODE.PERMANENT_BOOST:
			EtceteraAndroidManager.alertButtonClickedEvent += IAPClicked;
			EtceteraAndroidManager.alertCancelledEvent += IAPCanceled;
			audio.PlayCueUI(35);
			// Uses the fixed unlock index 7 for the cost and name.
			difference = unlocks.unlock_vp[7] - victory_points;
			smallest = 0;
			smallestdiff = store.store_value[0] - difference;
			for (int i = 0; i < store.store_value.Length; i++) {
				long diff2 = store.store_value[i] - difference;
				if ((diff2 >= 0 && diff2 < smallestdiff) || smallestdiff < 0) {
					smallest = i;
					smallestdiff = diff2;
				}
			}
			iap_item = store.store_sku[smallest];
			smallerdiff = store.store_value[smallest] - unlocks.unlock_vp[7];
			EtceteraAndroid.showAlert("Not Enough Victory Points", "You don't have enough victory points to purchase this! " +
				"Do you want to spend " + store.store_price[smallest] +
				(smallerdiff < 0 ? " and " + ConvertToScore(-smallerdiff) + " victory points" : string.Empty) +
				" to purchase " + unlocks.unlock_name[7] + 
				(smallerdiff > 0 ? " and " + ConvertToScore(smallerdiff) + " victory points" : string.Empty) + "?",
				"Buy", "Cancel");
			break;
		case IAP_MODE.TEMP_BOOST:
			EtceteraAndroidManager.alertButtonClickedEvent += IAPClicked;
			EtceteraAndroidManager.alertCancelledEvent += IAPCanceled;
			audio.PlayCueUI(35);
			// The cost comes from GetTempUpgradeCost(unlock_selection + 1). The alert names 10, 20
			// or 30 points for selection 0, 1 or any other value.
			difference = GetTempUpgradeCost(unlock_selection + 1) - victory_points;
			smallest = 0;
			smallestdiff = store.store_value[0] - difference;
			for (int i = 0; i < store.store_value.Length; i++) {
				long diff2 = store.store_value[i] - difference;
				if ((diff2 >= 0 && diff2 < smallestdiff) || smallestdiff < 0) {
					smallest = i;
					smallestdiff = diff2;
				}
			}
			iap_item = store.store_sku[smallest];
			smallerdiff = store.store_value[smallest] - GetTempUpgradeCost(unlock_selection + 1);
			EtceteraAndroid.showAlert("Not Enough Victory Points", "You don't have enough victory points to purchase this! " +
				"Do you want to spend " + store.store_price[smallest] +
				(smallerdiff < 0 ? " and " + ConvertToScore(-smallerdiff) + " victory points" : string.Empty) +
				" to purchase " + (unlock_selection == 0 ? "10" : unlock_selection == 1 ? "20" : "30") + " temporary Boost points" +
				(smallerdiff > 0 ? " and " + ConvertToScore(smallerdiff) + " victory points" : string.Empty) + "?",
				"Buy", "Cancel");
			break;
		}
	}

	public void billingNotSupported(string error) {
		// Clears all binding state and unbinds before cancelling, so a later Start_IAP_Transaction
		// takes the not-yet-bound path.
		isBillingAvailable = false;
		isBillingBound = false;
		iap_waiting = false;
		GoogleIAB.unbindService();

		if (Debug.isDebugBuild) {
			Debug.LogError("GoogleIAB: billing not supported! Error: " + error);
		}
		Cancel_IAP_Transaction();
	}
}
}
