/*
 * Sets up the game's shared tables and state, saves and loads progress through key-value prefs,
 * and supplies mode, score and geometry helpers to the rest of the partial class.
 * InitializeGlobals fills the chapter and difficulty tables and creates stats, achievements,
 * unlocks and store. It then calls LoadStats, so saved values replace those defaults, and only
 * after that applies audio and control options and submits leaderboards. SaveStats and LoadStats
 * share key names, and DataWipe and CheatUnlockAll overwrite the same keys before ending in
 * SaveStats. Waves form one running count, which GetModeNum, GetWaveNumConverted and GetWorldName
 * split at the same bounds: 31, 61, 91, 101 and 131.
 */
using UnityEngine;
using System.Collections.Generic;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

namespace Crossfire
{
	public partial class CrossfireGame 
    {
        //INIT
        public void InitializeGlobals()
        {
            random = new Random();
            bloom_settings = 0;

            //CHAPTER TABLES: by mode, chapter 1 to the epilogue (GetModeNum's wave blocks), enemy health rising
            start_waves = new int[] { 1, 101, 31, 131, 61, 91 };
            // GetEnemyHPWorldMod indexes these by GetModeNum's result, so the U_ mode constants
            // must match these positions. For example, the sixth slot in dark mode gives enemies
            // 2.75 times health.
            w_enemy_hp = new float[] { 1.0f, 1.25f, 1.5f, 1.75f, 2.0f, 2.25f };
            w_enemy_hp_hyper = new float[] { 1.5f, 1.75f, 2.0f, 2.25f, 2.5f, 2.75f };

            //DIFFICULTY TABLES: ROOKIE, HOTSHOT, ACE, as the difficulty labels read (1X 2X 3X; DARK 3X 5X)
            d_name = new string[] { "ROOKIE", "HOTSHOT", "ACE" };
            // Every difficulty table has three entries indexed by difficulty, so difficulty must
            // stay in 0..2 or the lookups throw. In AddScore, ACE multiplies points by 3 in normal
            // mode and by 5 in dark mode.
            d_score_multiplier = new int[] { 1, 2, 3 };
            d_hyper_multiplier = new int[] { 1, 3, 5 };
            d_accelerator = new float[] { 0.8f, 1.0f, 1.2f };
            d_accel_max = new float[] { 0.8f, 1.0f, 1.2f };
            d_enemy_shots = new float[] { 0.75f, 1.0f, 1.25f };
            d_damage = new float[] { 1.0f, 1.0f, 2.0f };
            d_player_health = new int[] { 12, 10, 8 };
            d_player_flash = new int[] { 90, 75, 60 };
            d_player_super = new float[] { 6.0f, 5.0f, 4.0f };
            d_orb_value = new float[] { 0.05f, 0.04f, 0.03f };

            //STORY TEXTS: the texts are not in the files, so blank lines stand in their places
            string[] Blank(int n) { string[] lines = new string[n]; System.Array.Fill(lines, string.Empty); return lines; }
            // Each story array has one entry per mode, and GetStory1 to GetStory4 check the mode
            // against U_MODE_NUM before indexing.
            story_strings1 = Blank(U_MODE_NUM); story_strings2 = Blank(U_MODE_NUM); story_strings3 = Blank(U_MODE_NUM); story_strings4 = Blank(U_MODE_NUM);
            story_hyper1 = Blank(U_MODE_NUM); story_hyper2 = Blank(U_MODE_NUM); story_hyper3 = Blank(U_MODE_NUM); story_hyper4 = Blank(U_MODE_NUM);
            // GetEndStory checks the index only against end_strings.Length, so end_hyper needs at
            // least as many lines.
            end_strings = Blank(4);
            end_hyper = Blank(4);
            // UpdateGoogleLeaderboards reads all fourteen ids: 0 and 7 are the normal and dark
            // best runs, 1 and 8 the composite totals, 2 to 6 the normal chapter scores and 9 to
            // 13 the dark ones.
            leaderboard_ids = new string[14];
            for (int i = 0; i < leaderboard_ids.Length; ++i)
                leaderboard_ids[i] = "YOUR_LEADERBOARD_ID_" + i;

            //ALTERNATING BOOLS
            alternating = new bool[20];
            // Each of the twenty slots starts at a random value, and AlternatingBool flips one
            // slot per call, so its index must stay below 20.
            for (int i = 0; i < 20; ++i)
                alternating[i] = RandomBool();

            //PLAYER STATS
            stats = new Stats[U_MODE_NUM];
            // Holds one Stats per mode, indexed by mode number everywhere in this class.
            for (int i = 0; i < U_MODE_NUM; ++i)
				stats[i] = new Stats();
            // These objects are created before LoadStats because LoadStats writes straight into
            // their arrays.
            achievements = new Achievements(this);

            unlocks = new Unlocks(this);
            store = new Store(this);
            // The values set before LoadStats act as fallbacks, because LoadStats passes each
            // field's current value as the default, so any key never saved keeps them.
            victory_points = 0;
            // A fresh install starts with sound effects and music on, as the options labels read.
            option_sfx = option_music = true;
            // The first chapter starts open at its start wave, 1, unless a saved wave replaces it.
            stats[U_LUNAR_SKIES].high_wave = start_waves[U_LUNAR_SKIES];
            
            if (Debug.isDebugBuild)
                Debug.Log("Loading stats");

            // LoadStats must run after every default above and before the audio lines below, so
            // saved options reach the audio layer.
            LoadStats();
            // The effects volume is all or nothing: 1 when sound is on, 0 when it is off.
            game_manager.audio_layer_script.volume_fx = option_sfx ? 1.0f : 0.0f;
            game_manager.audio_layer_script.music_enabled = option_music;
            
            // The upgrade screen check needs the loaded waves, so it comes after LoadStats.
            CheckUpgradeScreen();
            UpdateControlOptions();

            // Composite totals are built from the loaded high scores before any leaderboard
            // submission reads them.
            CompositeScoresUpdate();
			// Scores are only submitted while signed in to play services.
			if(PlayGameServices.isSignedIn())
			{
				UpdateGoogleLeaderboards();
			}
            // Vibration is set after loading and is not among the saved keys, so it is on at every
            // start.
            option_vibration = true;

            // These session flags are reset on each initialization and are not saved.
            cheat_inv = false;
            trial_mode = false;
            new_game_plus = false;
            score_attack = false;
            pause_hide = false;
            half_speed = true;

            time_bomb = 0.0f;

            pulse_out = 0.0f;
            pulse = 0.0f; 

            menu_camera_offset = SCREEN_CENTER.y;

            //UPGRADE SCREEN: two columns of five rows, a slot's label box and its four levels
            US_LEFT_COLUMN = 320;
            US_RIGHT_COLUMN = 960;
            US_BUTTON_SIZE = 40;
            US_ROW_TOP = 160;
            US_ROW_SPACING = 100;
            US_COLUMN_SPACING = 60;
            // Keeps five rects per upgrade slot: the label box and four levels.
            upgrade_rect = new Rect[MAX_UPGRADES * 5];

            //BUTTON SIZES
            button_large.x = 350;
            button_large.y = 40.0f;
            button_small.x = 250.0f;
            button_small.y = 32;
            button_wave.x = 130;
            button_wave.y = 60;
            button_mode.x = 220;
            button_mode.y = 90;
            // The upgrade button is square. With a size of 40 and 4 of padding, RectButtonUpgrade
            // gives an 88 by 88 rect.
            button_upgrade.x = US_BUTTON_SIZE;
            button_upgrade.y = US_BUTTON_SIZE;

            //MENU LAYOUT: chapters in two rows of three, one page each for the story and the dark chapters
            menu_ui = new int[UNLOCKS_MAX + 2];
            menu_rect = new Rect[UNLOCKS_MAX + 2];
            mousePoints = new Dictionary<string, MouseTabControlPoint>();
            // Each index pairs a column of -1, 0 or 1 with a row of -1 or 1, giving two rows of
            // three: index 0 is top left and index 5 is bottom right.
            mode_offsets_x = new float[] { -1, 0, 1, -1, 0, 1 };
            mode_offsets_y = new float[] { -1, -1, -1, 1, 1, 1 };
            // A menu page is exactly one viewport wide.
            MS_PAGE_WIDTH = VIEWPORT_WIDTH;
            MS_OFFSET_X = 400;
            MS_OFFSET_Y = 105;
            MS_SMALL_Y_OFFSET = 20;
            WS_STEP_WIDTH = 300;
            BUYVP_OFFSET1 = 150;
            BUYVP_OFFSET2 = 350;
        }

        void CheckUpgradeScreen()
        {
            // The upgrade screen opens once the first chapter's normal high wave is above 5, or
            // the mode has any normal progress, or the first chapter has any dark progress. A
            // fresh game has high wave 1, so it stays locked.
            upgrade_screen_unlocked = stats[U_LUNAR_SKIES].high_wave > 5 || stats[U_BLOODY_INFERNO].high_wave > 0 || stats[U_LUNAR_SKIES].high_wave_hyper>0;
        }

        //STATS DATA
        #region STATS_DATA
        public void LoadStats()
        {
            // Each value is read with its current value as the default, so a missing key leaves
            // the field unchanged. Keys add the mode index, as in MODE_WAVE_0.
            for (int i = 0; i < U_MODE_NUM; ++i)
            {
                stats[i].high_wave = PlayerPrefs.GetInt("MODE_WAVE_" + i, stats[i].high_wave);
                stats[i].high_wave_hyper = PlayerPrefs.GetInt("HYPER_WAVE_" + i, stats[i].high_wave_hyper);
                stats[i].high_score = PlayerPrefs.GetLong("MODE_SCORE_" + i, stats[i].high_score);
                stats[i].high_score_hyper = PlayerPrefs.GetLong("HYPER_SCORE_" + i, stats[i].high_score_hyper);
            }
            
           	// Victory points and lifetime best scores are stored as longs.
           	victory_points = PlayerPrefs.GetLong("VICTORY_POINTS", victory_points);
			victory_points_crystal = PlayerPrefs.GetLong("CRYSTAL_VICTORY_POINTS", victory_points_crystal);
			high_score_dark = PlayerPrefs.GetLong("HIGH_SCORE_DARK", high_score_dark);
			high_score_normal = PlayerPrefs.GetLong("HIGH_SCORE_NORMAL", high_score_normal);

            // Exactly ten unlock flags are saved, so unlock_complete needs at least ten entries.
            for (int i = 0; i < 10; ++i)
                unlocks.unlock_complete[i] = PlayerPrefs.GetBool("UNLOCK"+i, unlocks.unlock_complete[i]);

            // Each achievement keeps both a progress value and a completed flag.
            for (int i =0; i<ACHIEVE_NUM; ++i)
            {
                achievements.achieve_value[i] = PlayerPrefs.GetLong("ACH_VALUE" + i, achievements.achieve_value[i]);
                achievements.achieve_complete[i] = PlayerPrefs.GetBool("ACH_COMPLETE" + i, achievements.achieve_complete[i]);
            }

            for(int i = 0; i < Achievements.VARIETY_POWERUP_NUM; ++i)
            {
                achievements.items_collected[i] = PlayerPrefs.GetBool("ACH_VARIETY_POWERUP" + i, achievements.items_collected[i]);
            }
            for(int i = 0; i < TracerData.ENEMY_ID_NUM; ++i)
            {
                achievements.enemy_type_killed[i] = PlayerPrefs.GetBool("ACH_VARIETY_ENEMY" + i, achievements.enemy_type_killed[i]);
            }
            // ace_defeated has two blocks of U_MODE_NUM entries, at i and at i plus U_MODE_NUM.
            // Their keys continue the same numbering, so the two blocks never share a key.
            for (int i = 0; i < U_MODE_NUM; ++i)
            {
                achievements.normal_defeated[i] = PlayerPrefs.GetBool("ACH_VARIETY_NORMAL" + i, achievements.normal_defeated[i]);
                achievements.dark_defeated[i]=PlayerPrefs.GetBool("ACH_VARIETY_DARK"+i, achievements.dark_defeated[i]);
                achievements.ace_defeated[i] = PlayerPrefs.GetBool("ACH_VARIETY_ACE" + i, achievements.ace_defeated[i]);
                achievements.ace_defeated[i + U_MODE_NUM] = PlayerPrefs.GetBool("ACH_VARIETY_ACE" + (i + U_MODE_NUM), achievements.ace_defeated[i+U_MODE_NUM]);
            }

            mouse_tilt = PlayerPrefs.GetInt("OPT_TILT", mouse_tilt);
            // Tilt feeds the camera at once, scaled by 0.75 and 0.5: a tilt of 2 gives 1.5 and
            // 1.0.
            game_manager.bloom.SetCameraCraziness(mouse_tilt * 0.75f, mouse_tilt * 0.5f);
            option_sfx = PlayerPrefs.GetBool("OPT_SOUNDFX", option_sfx);
            option_music = PlayerPrefs.GetBool("OPT_MUSIC", option_music);
            auto_upgrade = PlayerPrefs.GetBool("OPT_AUTO_UPGRADE", auto_upgrade);
            extra_gfx = PlayerPrefs.GetInt("OPT_EXTRA_GFX", extra_gfx);
            // The move type is saved as its integer value and cast back to the enum.
            control_options.move_type = (CrossfireGame.MoveInputType)PlayerPrefs.GetInt("CONTROL_MODE", (int)control_options.move_type);
            control_options.alignment = PlayerPrefs.GetInt("CONTROL_ALIGNMENT", control_options.alignment);
            control_options.sensitivity = PlayerPrefs.GetInt("CONTROL_SENSITIVITY", control_options.sensitivity);
            control_options.button_layout = PlayerPrefs.GetInt("CONTROL_BUTTON_LAYOUT", control_options.button_layout);
            control_options.dpad_width = PlayerPrefs.GetInt("CONTROL_DPAD_WIDTH", control_options.dpad_width);
            control_options.warp_touch = PlayerPrefs.GetBool("CONTROL_WARP_TOUCH", control_options.warp_touch);
            int version = PlayerPrefs.GetInt("VERSION", 0);
            // Control options are applied as soon as their saved values are in.
            UpdateControlOptions();
        }

        public void SaveStats()
        {
            // SAVE_START is written first and SAVE_COMPLETE last, both holding SAVE_ID, so the two
            // keys bracket every data write below.
            PlayerPrefs.SetInt("VERSION", 11);
            PlayerPrefs.SetInt("SAVE_START", SAVE_ID);
            
            // The key names here must match those in LoadStats exactly, or saved values are never
            // read back.
            for (int i = 0; i < U_MODE_NUM; ++i)
            {
                PlayerPrefs.SetInt("MODE_WAVE_" + i, stats[i].high_wave);
                PlayerPrefs.SetInt("HYPER_WAVE_" + i, stats[i].high_wave_hyper);
                PlayerPrefs.SetLong("MODE_SCORE_" + i, stats[i].high_score);
                PlayerPrefs.SetLong("HYPER_SCORE_" + i, stats[i].high_score_hyper);
            }
            PlayerPrefs.SetLong("VICTORY_POINTS", victory_points);
			PlayerPrefs.SetLong("CRYSTAL_VICTORY_POINTS", victory_points_crystal);
			PlayerPrefs.SetLong("HIGH_SCORE_DARK", high_score_dark);
			PlayerPrefs.SetLong("HIGH_SCORE_NORMAL", high_score_normal);

            // Writes the same ten unlock flags that LoadStats reads.
            for (int i = 0; i < 10; ++i)
                PlayerPrefs.SetBool("UNLOCK" + i, unlocks.unlock_complete[i]);

            for (int i = 0; i < ACHIEVE_NUM; ++i)
            {
                PlayerPrefs.SetLong("ACH_VALUE" + i, achievements.achieve_value[i]);
                PlayerPrefs.SetBool("ACH_COMPLETE" + i, achievements.achieve_complete[i]);
            }
            for (int i = 0; i < Achievements.VARIETY_POWERUP_NUM; ++i)
            {
                PlayerPrefs.SetBool("ACH_VARIETY_POWERUP" + i, achievements.items_collected[i]);
            }
            for (int i = 0; i < TracerData.ENEMY_ID_NUM; ++i)
            {
                PlayerPrefs.SetBool("ACH_VARIETY_ENEMY" + i, achievements.enemy_type_killed[i]);
            }
            // Writes both ace blocks, at i and at i plus U_MODE_NUM, matching LoadStats.
            for (int i = 0; i < U_MODE_NUM; ++i)
            {
                PlayerPrefs.SetBool("ACH_VARIETY_NORMAL" + i, achievements.normal_defeated[i]);
                PlayerPrefs.SetBool("ACH_VARIETY_DARK"+i,achievements.dark_defeated[i]);
                PlayerPrefs.SetBool("ACH_VARIETY_ACE" + i, achievements.ace_defeated[i]);
                PlayerPrefs.SetBool("ACH_VARIETY_ACE" + (i + U_MODE_NUM), achievements.ace_defeated[i+U_MODE_NUM]);
            }

            PlayerPrefs.SetInt("OPT_TILT", mouse_tilt);
            PlayerPrefs.SetInt("OPT_EXTRA_GFX", extra_gfx);
            PlayerPrefs.SetBool("OPT_SOUNDFX", option_sfx);
            PlayerPrefs.SetBool("OPT_MUSIC", option_music);
            PlayerPrefs.SetBool("OPT_AUTO_UPGRADE", auto_upgrade);
            // The move type is saved as its integer value.
            PlayerPrefs.SetInt("CONTROL_MODE", (int)control_options.move_type);
            PlayerPrefs.SetInt("CONTROL_ALIGNMENT", control_options.alignment);
            PlayerPrefs.SetInt("CONTROL_SENSITIVITY", control_options.sensitivity);
            PlayerPrefs.SetInt("CONTROL_BUTTON_LAYOUT", control_options.button_layout);
            PlayerPrefs.SetInt("CONTROL_DPAD_WIDTH", control_options.dpad_width);
            PlayerPrefs.SetBool("CONTROL_WARP_TOUCH", control_options.warp_touch);

            PlayerPrefs.SetInt("SAVE_COMPLETE", SAVE_ID);
            if (Debug.isDebugBuild)
                Debug.Log("About to flush playerprefs");
            // The values set above are written out by Flush.
            PlayerPrefs.Flush();
        }
        
        public void DataWipe()
        {
			// Purchased points are read before anything is cleared, so they survive the wipe and
			// are restored below.
			long cached_vp = PlayerPrefs.GetLong("VICTORY_POINTS_PURCHASED", 0);

            rainbow_super = false;
            rainbow_explode = false;
            rainbow_shots = false;

            // Resets the current run to wave 1, the ROOKIE difficulty and normal mode, then
            // recolors the UI to match.
            wave_num = 1;
            difficulty = 0;
            hyper_mode = false;
            UpdateUIColors();
            for (int i = 0; i < U_MODE_NUM; ++i)
            {
                // Every high wave is zeroed, then the first chapter reopens at wave 1, as on a
                // fresh install.
                stats[i].high_wave = 0;
                stats[i].high_wave_hyper = 0;
            }
            stats[U_LUNAR_SKIES].high_wave = 1;
            for (int i = 0; i < U_MODE_NUM; ++i)
            {
                // Scores are cleared in both the prefs and memory, so a later LoadStats cannot
                // bring them back.
                PlayerPrefs.SetLong("MODE_SCORE_" + i, 0);
                PlayerPrefs.SetLong("HYPER_SCORE_" + i, 0);
                stats[i].high_score = 0;
                stats[i].high_score_hyper = 0;
            }
            PlayerPrefs.SetLong("VICTORY_POINTS", 0);
            PlayerPrefs.SetLong("HIGH_SCORE_DARK", 0);
            PlayerPrefs.SetLong("HIGH_SCORE_NORMAL", 0);
            // The separate currency key is zeroed along with the victory points.
            PlayerPrefs.SetLong("TapjoyCurrency", 0);
            victory_points = 0;
            high_score_dark = 0;
            high_score_normal = 0;
            // Recomputing now sets both composite totals to 0.
            CompositeScoresUpdate();

            for (int i = 0; i < 10; ++i)
            {
                PlayerPrefs.SetBool("UNLOCK" + i, false);
                unlocks.unlock_complete[i] = false;
            }
            for (int i = 0; i < ACHIEVE_NUM; ++i)
            {
                PlayerPrefs.SetLong("ACH_VALUE" + i, 0);
                PlayerPrefs.SetBool("ACH_COMPLETE" + i, false);
                achievements.achieve_value[i] = 0;
                achievements.achieve_complete[i] = false;
            }

            for (int i = 0; i < Achievements.VARIETY_POWERUP_NUM; ++i)
            {
                PlayerPrefs.SetBool("ACH_VARIETY_POWERUP" + i, false);
                achievements.items_collected[i] = false;
            }
            for (int i = 0; i < TracerData.ENEMY_ID_NUM; ++i)
            {
                PlayerPrefs.SetBool("ACH_VARIETY_ENEMY" + i, false);
                achievements.enemy_type_killed[i] = false;
            }
            for (int i = 0; i < U_MODE_NUM; ++i)
            {
                PlayerPrefs.SetBool("ACH_VARIETY_NORMAL" + i, false);
                PlayerPrefs.SetBool("ACH_VARIETY_DARK" + i, false);
                PlayerPrefs.SetBool("ACH_VARIETY_ACE" + i, false);
                PlayerPrefs.SetBool("ACH_VARIETY_ACE" + (i + U_MODE_NUM), false);
                achievements.dark_defeated[i] = false;
                achievements.normal_defeated[i] = false;
                achievements.ace_defeated[i] = false;
                achievements.ace_defeated[i + U_MODE_NUM] = false;
            }

            // Victory points end at the purchased amount rather than 0. With 2500 purchased, the
            // player keeps 2500 and sees a toast.
            victory_points = cached_vp;
            PlayerPrefs.SetLong("VICTORY_POINTS", victory_points);
            PlayerPrefs.SetLong("VICTORY_POINTS_PURCHASED", cached_vp);
            // The toast shows only when some purchased points were kept.
            if (cached_vp > 0)
            {
                EtceteraAndroid.showToast(ConvertToScore(cached_vp) + " Victory Points restored!", false);
            }
            // The waves were reset, so this locks the upgrade screen again.
            CheckUpgradeScreen();
            UpdateControlOptions();
            // SaveStats writes every field again with fresh save markers and flushes, so the
            // cleared state lasts.
            SaveStats();
        }

        //Various cheats for testing new content
        public void CheatUnlockAll()
        {
            
            for (int i = 0; i < U_MODE_NUM; ++i)
            {
                // High waves are raised past each chapter's start wave by 20 in both
                // normal and hyper.
                stats[i].high_wave = start_waves[i] + 20;
                stats[i].high_wave_hyper = start_waves[i] + 20;
            }
            // Points are set only in memory here, and SaveStats at the end stores them.
            victory_points = 500000;
            for (int i = 0; i < ACHIEVE_NUM; ++i)
            {
                PlayerPrefs.SetLong("ACH_VALUE" + i, 1);
                PlayerPrefs.SetBool("ACH_COMPLETE" + i, true);
                achievements.achieve_value[i] = 1;
                achievements.achieve_complete[i] = true;
            }
            for (int i = 0; i < Achievements.VARIETY_POWERUP_NUM; ++i)
            {
                PlayerPrefs.SetBool("ACH_VARIETY_POWERUP" + i,true);
                achievements.items_collected[i] = true;
            }
            for (int i = 0; i < TracerData.ENEMY_ID_NUM; ++i)
            {
                PlayerPrefs.SetBool("ACH_VARIETY_ENEMY" + i, true);
                achievements.enemy_type_killed[i] = true;
            }
            for (int i = 0; i < U_MODE_NUM; ++i)
            {
                PlayerPrefs.SetBool("ACH_VARIETY_NORMAL" + i, true);
                PlayerPrefs.SetBool("ACH_VARIETY_DARK" + i, true);
                PlayerPrefs.SetBool("ACH_VARIETY_ACE" + i, true);
                PlayerPrefs.SetBool("ACH_VARIETY_ACE" + (i + U_MODE_NUM), true);
                achievements.dark_defeated[i] = true;
                achievements.normal_defeated[i] = true;
                achievements.ace_defeated[i] = true;
                achievements.ace_defeated[i+U_MODE_NUM] = true;
            }

            SaveStats();
        }
        #endregion

        //USER INTERFACE / BUTTONS
        #region USER_INTERFACE
        public Rect RectButtonLarge(Vector2 center)
        {
            // Pads the large half extents by LARGE_BUFFER on each side, so the rect is twice the
            // padded size and centered on the point.
            return new Rect(center.x - (button_large.x + LARGE_BUFFER), center.y - (button_large.y + LARGE_BUFFER), (button_large.x + LARGE_BUFFER) * 2, (button_large.y + LARGE_BUFFER) * 2);
        }
        public Rect RectButtonSmall(Vector2 center)
        {
            // With small buttons of 250 by 32 and 8 of padding, a center of (640, 360) gives x
            // 382, y 320, width 516 and height 80.
            return new Rect(center.x - (button_small.x + 8), center.y - (button_small.y + 8), (button_small.x + 8) * 2, (button_small.y + 8) * 2);
        }
        public Rect RectButtonIcon(Vector2 center)
        {
            // Uses half the small button's width at the small button's height, so with the same
            // sizes it is 266 wide and 80 high.
            return new Rect(center.x - (button_small.x * 0.5f + 8), center.y - (button_small.y + 8), (button_small.x * 0.5f + 8) * 2, (button_small.y + 8) * 2);
        }
        public Rect RectButtonWave(Vector2 center)
        {
            // With the sizes set in InitializeGlobals, this rect is 276 by 136.
            return new Rect(center.x - (button_wave.x + 8), center.y - (button_wave.y + 8), (button_wave.x + 8) * 2, (button_wave.y + 8) * 2);
        }
        public Rect RectButtonMode(Vector2 center)
        {
            // With the sizes set in InitializeGlobals, this rect is 456 by 196.
            return new Rect(center.x - (button_mode.x + 8), center.y - (button_mode.y + 8), (button_mode.x + 8) * 2, (button_mode.y + 8) * 2);
        }
        public Rect RectButtonUpgrade(Vector2 center)
        {
            return new Rect(center.x - (button_upgrade.x + 4), center.y - (button_upgrade.y + 4), (button_upgrade.x + 4) * 2, (button_upgrade.y + 4) * 2);
        }
        #endregion

        #region MODES

        public int GetModeUnlockCost(int mode)
        {
            // Every mode costs 1000, whatever the argument.
            return 1000;
        }

        //MODE FUNCTIONS
        public int GetModeNum(int wave)
        {
            // The first block also takes wave 0 and negative waves. Wave 95 maps to U_COSMIC_CORE
            // and wave 140 to U_ETERNAL_BLIZZARD.
            int mode_num;
            //NORMAL
            if (wave < 31)
            {
                mode_num = U_LUNAR_SKIES;
            }
            else if (wave < 61)
            {
                mode_num = U_EMERALD_VALLEY;
            }
            else if (wave < 91)
            {
                mode_num = U_NIGHT_FALL;
            }
            else if (wave < 101)
            {
                mode_num = U_COSMIC_CORE;
            }
            else if (wave < 131)
            {
                mode_num = U_BLOODY_INFERNO;
            }
            else
            {
                mode_num = U_ETERNAL_BLIZZARD;
            }
            return mode_num;
        }

        public int GetModeNum()
        {
            return GetModeNum(wave_num);
        }

        /// <summary>
        /// Both branches divide the mode's wave count by 10: a 30-wave chapter gives 3 and the last
        /// mode gives 1.
        /// </summary>
        public int GetModeStarts(int mode)
        {
            if (hyper_mode)
                return GetModeWaves(mode) / 10;
            else
                return GetModeWaves(mode) / 10;
        }

        public int GetStartWave(int mode)
        {
            // The mode is not range-checked, so it must be 0..5.
            return start_waves[mode];
        }

        public int GetModeWaves(int mode)
        {
            // Modes 0 to 4 have 30 waves and any higher mode has 10, matching start_waves, where
            // mode 5 runs from 91 to 100.
            if (mode < 5)
                return 30;
           
            return 10;
        }

        /// <summary>
        /// Points are a chapter base plus an in-chapter progress bonus, plus U_BASE when unlock 7
        /// is complete, plus U_BASE for each temp_upgrade_value.
        /// </summary>
        public int GetUpgradePoints(int wave)
        {
            int main_up;
            int trial_up;

            int mode_num = GetModeNum(wave);
            if (mode_num == 5)
            {
                mode_num = 5;
            }
            if (hyper_mode)
            {
                // In dark mode the bonus rises every 10 in-chapter waves: 0, then 5 from wave 11,
                // then 10 from wave 21.
                trial_up = U_BASE_HYPER + 10 * mode_num;
                if (GetWaveNumConverted(wave) < 11)
                {
                    main_up = 0;
                }
                else if (GetWaveNumConverted(wave) < 21)
                {
                    main_up = 5;
                }
                else
                {
                    main_up = 10;
                }
            }
            else
            {
                // In normal mode the bonus rises by 3 every 5 in-chapter waves, up to 15. Wave 45
                // is in-chapter wave 15 in the mode GetModeNum gives, so it earns U_BASE + 15 ×
                // that mode's number + 6.
                trial_up = U_BASE + 15 * mode_num;
                if (GetWaveNumConverted(wave) < 6)
                {
                    main_up = 0;
                }
                else if (GetWaveNumConverted(wave) < 11)
                {
                    main_up = 3;
                }
                else if (GetWaveNumConverted(wave) < 16)
                {
                    main_up = 6;
                }
                else if (GetWaveNumConverted(wave) < 21)
                {
                    main_up = 9;
                }
                else if (GetWaveNumConverted(wave) < 26)
                {
                    main_up = 12;
                }
                else
                {
                    main_up = 15;
                }
            }

            // Unlock 7 and temp_upgrade_value each add whole U_BASE amounts on top of the
            // wave-based points.
            return trial_up + main_up + (unlocks.unlock_complete[7] ? U_BASE : 0)+temp_upgrade_value*U_BASE;
        }
        public int GetUpgradePoints()
        {
            return GetUpgradePoints(wave_num);
        }

        public string GetWorldName(int wave)
        {
            return GetWorldName(wave, hyper_mode);
        }
        /// <summary>
        /// Chapter numbers follow start_waves, not wave order: waves 1–30 are chapter 1, 31–60
        /// chapter 3, 61–90 chapter 5, 91–100 the epilogue, 101–130 chapter 2 and 131 on chapter 4.
        /// Dark wave 115 gives "DARK CHAPTER 2".
        /// </summary>
        public string GetWorldName(int wave,bool hyper)
        {
            if (wave < 31)
                return (hyper ? "DARK " : "") + "CHAPTER 1";
            if (wave < 61)
                return (hyper ? "DARK " : "") + "CHAPTER 3";
            if (wave < 91)
                return (hyper ? "DARK " : "") + "CHAPTER 5";
            if (wave < 101)
                return (hyper ? "DARK " : "") + "EPILOGUE";
            if(wave<131)
                return (hyper ? "DARK " : "") + "CHAPTER 2";
            return (hyper ? "DARK " : "") + "CHAPTER 4";
        }

        public string GetStory1(int mode)
        {
            // An out-of-range mode returns "ERROR!" instead of throwing, and dark mode reads the
            // hyper arrays.
            if (mode >= 0 && mode < U_MODE_NUM)
                return hyper_mode?story_hyper1[mode]:story_strings1[mode];
            return "ERROR!";
        }
        public string GetStory2(int mode)
        {
            if (mode >= 0 && mode < U_MODE_NUM)
                return hyper_mode?story_hyper2[mode]:story_strings2[mode];
            return "ERROR!";
        }
        public string GetStory3(int mode)
        {
            if (mode >= 0 && mode < U_MODE_NUM)
                return hyper_mode ? story_hyper3[mode] : story_strings3[mode];
            return "ERROR!";
        }
        public string GetStory4(int mode)
        {
            if (mode >= 0 && mode < U_MODE_NUM)
                return hyper_mode ? story_hyper4[mode] : story_strings4[mode];
            return "ERROR!";
        }

        public string GetEndStory(int line)
        {
            // The bound comes from end_strings only, even when the dark lines are returned.
            if (line >= 0 && line < end_strings.Length)
                return hyper_mode ? end_hyper[line] : end_strings[line];
            return "ERROR!";
        }

        public string GetWaveNumName(int wave)
        {
            // Shows the wave number within its chapter, not the running count.
            return (GetWaveNumConverted(wave)).ToString();
        }


        /// <summary>
        /// Subtracts the start of the wave's block minus one: wave 105 gives 5, wave 95 gives 5 and
        /// wave 140 gives 10.
        /// </summary>
        public int GetWaveNumConverted(int wave)
        {
            if (wave < 31)
                return wave;
            if (wave < 61)
                return wave - 30;
            if (wave < 91)
                return wave - 60;
            if (wave < 101)
                return wave - 90;
            if (wave < 131)
                return wave - 100;
           return wave - 130;
        }
        
        public float GetEnemyHPWorldMod()
        {
            if (hyper_mode)
            {
                // Reads the current wave_num and hyper_mode, so the result changes as the run
                // moves between chapters.
                return w_enemy_hp_hyper[GetModeNum()];
            }
            else
            {
                return w_enemy_hp[GetModeNum()];
            }
        }
        #endregion

        //ACHIEVEMENTS
        #region ACHIEVEMENTS
        public void NewAchievement(string s, long vp, int id)
        {
            // The message is placed 200 units from the screen center along y.
            int element = ui_manager[UIManager.UIM_OVERLAY_MESSAGES].CreateUIElement(SCREEN_CENTER - Vector2.up * 200.0f, Layer.UI_STORY_B, UIElementType.ACHIEVEMENT_ADD, s);
            // The element fields are set only when CreateUIElement returns an index above -1.
            if (element > -1)
            {
                ui_manager[UIManager.UIM_OVERLAY_MESSAGES].ui_element[element].display_string2 = ConvertToScore(vp);
                ui_manager[UIManager.UIM_OVERLAY_MESSAGES].ui_element[element].death_timer = 3.5f;
                ui_manager[UIManager.UIM_OVERLAY_MESSAGES].ui_element[element].special = true;
                // Each message takes the current achieve_timer, which then grows by that message's
                // lifetime. Messages created together therefore carry values such as 0, 3.5 and
                // 7.0.
                ui_manager[UIManager.UIM_OVERLAY_MESSAGES].ui_element[element].anim_state3 = achieve_timer;
                achieve_timer += 3.5f;
            }
        }
		/// <summary>
		/// Only modes 0 to 4 are submitted, five chapter boards each for normal and dark, alongside
		/// the best-run and composite boards.
		/// </summary>
		public void UpdateGoogleLeaderboards()
		{
				PlayGameServices.submitScore(leaderboard_ids[0], high_score_normal);
				PlayGameServices.submitScore(leaderboard_ids[1], score_comp_normal);
				for (int i = 0; i < 5; ++i)
								PlayGameServices.submitScore(leaderboard_ids[i + 2], stats[i].high_score);
				PlayGameServices.submitScore(leaderboard_ids[7], high_score_dark);
				PlayGameServices.submitScore(leaderboard_ids[8], score_comp_dark);
				for (int i = 0; i < 5; ++i)
								PlayGameServices.submitScore(leaderboard_ids[i + 9], stats[i].high_score_hyper);
		}

        public void NewVP(string s, long vp)
        {
            // The points also count toward the victory achievement and pulse the overlay by 3.
            victory_points += vp;
            achievements.AchieveAddValue(ACHIEVE_VICTORY, vp);
            overlay_victory_pulse += 3.0f;
            int element = ui_manager[UIManager.UIM_OVERLAY_MESSAGES].CreateUIElement(SCREEN_CENTER - Vector2.up * 200.0f, Layer.UI_STORY_A, UIElementType.VICTORY_ADD, s);
            if (element > -1)
            {
                ui_manager[UIManager.UIM_OVERLAY_MESSAGES].ui_element[element].display_string2 = ConvertToScore(vp);
                ui_manager[UIManager.UIM_OVERLAY_MESSAGES].ui_element[element].death_timer = 2.5f;
                // This uses the same achieve_timer as NewAchievement, so victory and achievement
                // messages share one running count.
                ui_manager[UIManager.UIM_OVERLAY_MESSAGES].ui_element[element].anim_state3 = achieve_timer;
                achieve_timer += 2.5f;
            }
        }
        #endregion

        //SCORE
        #region SCORE
        public void ChapterScoreUpdate(int mode, long score)
        {
            // Records the score under normal or dark high scores by hyper_mode, then rebuilds both
            // composite totals.
            stats[mode].AddScore(score, hyper_mode);
            CompositeScoresUpdate();
        }
        public void CompositeScoresUpdate()
        {
            // Each composite is the sum of that side's high scores over all U_MODE_NUM modes.
            score_comp_normal = 0;
            for (int i = 0; i < U_MODE_NUM; ++i)
                score_comp_normal += stats[i].high_score;

            score_comp_dark = 0;
            for (int i = 0; i < U_MODE_NUM; ++i)
                score_comp_dark += stats[i].high_score_hyper;
            // The normal and dark totals are each passed to the same achievement.
            achievements.AchieveMax(ACHIEVE_COMPOSITE, score_comp_normal);
            achievements.AchieveMax(ACHIEVE_COMPOSITE, score_comp_dark);
        }


        //SCORE FUNCTIONS
        public void AddScore(int score)
        {
            if (score < 0 && Debug.isDebugBuild)
                Debug.Log("Score less than zero");
            // The score is scaled by difficulty: 100 points become 300 on ACE normal and 500 on
            // ACE dark.
            int scaled_score = score * (hyper_mode ? d_hyper_multiplier[difficulty]:d_score_multiplier[difficulty]);
            score_total += scaled_score;
            score_chapter += scaled_score;
            // The pulse uses the raw score before scaling: 0.25 above 1000, 0.12 above 100 and
            // 0.03 otherwise, capped at 1.
            overlay_score_pulse = Mathf.Min(1.0f, overlay_score_pulse + (score > 1000 ? 0.25f : (score > 100 ? 0.12f : 0.03f)));
        }

        //returns the score multiplier
        public int ScoreMultiplier()
        {
            // Returns the same factor that AddScore applies.
            return (hyper_mode ? d_hyper_multiplier[difficulty] : d_score_multiplier[difficulty]);
        }
        public void AddScoreNoBonus(int score)
        {
            if (score < 0 && Debug.isDebugBuild)
                Debug.Log("Score less than zero");
            // Adds the score without any multiplier, and its pulse step is larger: 0.4 above 1000,
            // else 0.2.
            score_total += score;
            score_chapter += score;
            overlay_score_pulse = Mathf.Min(1.0f, overlay_score_pulse + (score > 1000 ? 0.4f : 0.2f));
        }

        public void AddToLifetimeScore()
        {
            // Keeps the best single run separately for normal and dark mode.
            if (score_total > 0)
            {
                if (hyper_mode)
                    high_score_dark = (high_score_dark > score_total ? high_score_dark : score_total);
                else
                    high_score_normal = (high_score_normal > score_total ? high_score_normal : score_total);
                // The score achievement moves one step per 10000 points. For example, going from
                // 25000 to 42000 crosses from step 2 to step 4, so it increments by 2.
                int steps_before = (int)(achievements.achieve_value[ACHIEVE_SCORE] / 10000);
                achievements.AchieveAddValue(ACHIEVE_SCORE, score_total);
                int steps_after = (int)(achievements.achieve_value[ACHIEVE_SCORE] / 10000);
                PlayGameServicesConnect.incrementAchievement(achievements.achieve_gms_id[ACHIEVE_SCORE], steps_after - steps_before);
            }
			// Leaderboards are submitted even when this run's score was not positive.
			if(PlayGameServices.isSignedIn())
			{
				UpdateGoogleLeaderboards();
			}

        }
        #endregion

        #region RAINBOW_EXPLODE_ANIMATION
        public float NextRainbowCycle()
        {
            // Advances by FRAMETIME_MINIMUM per call and wraps into 0 to 1. For example, 0.99 plus
            // a step of 0.02 gives 0.01.
            rainbow_explode_cycle = (rainbow_explode_cycle + FRAMETIME_MINIMUM) % 1.0f;
            return rainbow_explode_cycle;
        }
        #endregion

        #region HELPERS

        /// <summary>
        /// Parameters are given as max then min. Mapping 5 from [0, 10] onto [0, 100] gives 50, and
        /// values outside range 1 extrapolate beyond range 2.
        /// </summary>
        public float MapRange(float range_1_max, float range_1_min, float value_1, float range_2_max, float range_2_min)
        {
            //SPAN OF EACH RANGE
            float range_1_size = range_1_max - range_1_min;
            //MAP VALUE 1 TO RANGE 1
            float mapped_1 = (value_1 - range_1_min) / range_1_size;
            //MAP OUTPUT TO RANGE 2
            float mapped_2 = mapped_1 * (range_2_max - range_2_min) + range_2_min;
            return mapped_2;
        }

        //WEIGHTED AVERAGE. b_WEIGHT ranges from 0 (leaves a) to 1 (leaves b)
        public float WeightedAverage(float a, float b, float b_weight)
        {
            // A weight of 0.25 gives 75% of a plus 25% of b.
            return a * (1 - b_weight) + b * b_weight;
        }


        public bool RandomBool()
        {
            // Returns true and false with about even odds.
            return Random.Range(0.0f, 1.0f) < 0.5f;
        }

		public Vector2 RandomArenaPosition(float buffer)
		{
			Vector2 result = Vector2.zero;
			// The buffer keeps the point that far inside every arena edge.
			result.x = Random.Range(ARENA_LEFT + buffer, ARENA_RIGHT - buffer);
			result.y = Random.Range(ARENA_TOP + buffer, ARENA_BOTTOM - buffer);
			return result;
		}

        /// <summary>
        /// Flips the stored value on every call, so repeated calls with the same n alternate; n
        /// must be below 20.
        /// </summary>
        public bool AlternatingBool(int n)
        {
            alternating[n] = !alternating[n];
            return alternating[n];
        }

        public Vector2 RandomUnitVector()
        {
            // Uses AngleToVector's convention, so the result has unit length.
            float randomAngle = Random.Range(0.0f, DEGREES_360);
            return AngleToVector(randomAngle);
        }

        public Vector2 AngleToVector(float angle)
        {
            Vector2 result = Vector2.zero;
            // Angle 0 gives (0, -1), and angles turn from the negative y axis toward positive x.
            result.x = Mathf.Sin(angle);
            result.y = -Mathf.Cos(angle);
            return result;
        }

        public float VectorToAngle(Vector2 vec)
        {
            // Inverts AngleToVector: (0, -1) gives 0.
            return Mathf.Atan2(vec.x, -vec.y);
        }

        public float PointDistance(Vector2 vec1, Vector2 vec2)
        {
            Vector2 dist = Vector2.zero;
            dist.x = vec1.x - vec2.x;
            dist.y = vec1.y - vec2.y;
            // Gives the Euclidean length of the difference.
            return dist.magnitude;
        }

        public float PointDirection(Vector2 vec1, Vector2 vec2)
        {
            Vector2 dist;
			dist.x = vec1.x - vec2.x;
			dist.y = vec1.y - vec2.y;
            // Uses vec1 minus vec2 with y negated: (1, 0) from the origin gives 0, and (0, -1)
            // gives a quarter turn in Atan2's units.
            return Mathf.Atan2(-dist.y, dist.x);
        }

        public float ClampAngle(float angle)
        {
            // C# % keeps the input's sign, so the result lies within one turn either way before a
            // single shift brings it into the half-turn range. For example, 1.75 turns becomes
            // 0.75 turn, then -0.25 turn.
            float wrapped = angle%DEGREES_360;
            if (wrapped > DEGREES_180)
            {
                wrapped -= DEGREES_360;
            }
            else if (wrapped < -Mathf.PI)
            {
                wrapped += DEGREES_360;
            }
            return wrapped;
        }

        /// <summary>
        /// Gives the signed shortest turn from a1 to a2. For example, 0.4 turn to -0.4 turn first
        /// gives -0.8; a is then moved to -0.6, giving +0.2 turn.
        /// </summary>
        public float AngleDiff(float a1, float a2)
        {
            float a = (ClampAngle(a1));
            float b = (ClampAngle(a2));
            float diff = b - a;
            if (Mathf.Abs(diff) < DEGREES_180)
                return diff;
            if (a > b)
            {
                a -= DEGREES_360;
            }
            else
            {
                a += DEGREES_360;
            }
            diff = b - a;
            return diff;
        }
        #endregion

        /// <summary>
        /// Mirrors y across the arena's center line: with the center at 300, y 100 becomes 500, and
        /// x is unchanged.
        /// </summary>
        public Vector2 FlipPosition(Vector2 pos)
        {
            Vector2 result = pos;
            result.y = ARENA_CENTER.y + (ARENA_CENTER.y - result.y);
            return result;
        }

        /// <summary>
        /// Scales the mirrored distance from the center: with the center at 300 and a scale of 0.5,
        /// y 100 becomes 400.
        /// </summary>
        public Vector2 FlipPositionScaled(Vector2 pos, float scale)
        {
            Vector2 result = pos;
            result.y = ARENA_CENTER.y + (ARENA_CENTER.y - result.y) * scale;
            return result;
        }

        public void SpawnRandomPowerup(Vector2 pos)
        {
            // Shield, orb and bomb each start with a one-in-three chance.
            float chance = Random.Range(0.0f, 3.0f);
            ItemType it;
            if (chance < 1)
                it = ItemType.POWERUP_SHIELD;
            else if (chance < 2)
                it = ItemType.POWERUP_ORB;
            else
                it = ItemType.POWERUP_BOMB;
            // A repeat of the last type is rotated, bomb to orb to shield to bomb, so two calls in
            // a row never give the same type. After a shield, for example, bomb has two-in-three
            // odds.
            if (it == last_it)
            {
                switch (it)
                {
                    case ItemType.POWERUP_BOMB: it = ItemType.POWERUP_ORB; break;
                    case ItemType.POWERUP_ORB: it = ItemType.POWERUP_SHIELD; break;
                    case ItemType.POWERUP_SHIELD: it = ItemType.POWERUP_BOMB; break;
                }
            }
            last_it = it;
            item_manager.CreateItem(pos, it, -1, -1);
        }

        public Vector2 ClosestPlayerPosition(Vector2 pos)
        {
            int closest = 0;
            // Starts from player 0, so with one player that player's position is returned whatever
            // its state.
            Vector2 closest_offset = pos - player_manager.player[0].position;
            for (int i = 1; i < player_manager.num_players; ++i)
            {
                Vector2 offset = pos - player_manager.player[i].position;
                // A nearer player replaces the current pick only if it is alive. If the current
                // pick is dead, the next player replaces it whatever its own state.
                if (player_manager.player[i].alive && closest_offset.sqrMagnitude > offset.sqrMagnitude)
                {
                    closest_offset = offset;
                    closest = i;
                }
                else
                {
                    if (!player_manager.player[closest].alive)
                    {
                        closest_offset = offset;
                        closest = i;
                    }
                }
            }
            return player_manager.player[closest].position;
        }
	}
}
