using System;
using System.IO;
using System.Linq;
using Crossfire;
using UnityEngine;
using Xunit;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

/// <summary>The main menu's screens: options, upgrades, store, music player, achievements, Google Play, MORE.</summary>
public class ScreenTests
{
	/// <summary>
	/// Plays "|"-separated script commands ("tap X Y" in screen pixels, "alert Buy"), each followed by the
	/// screen's input guard; returns what the game and the stand-ins printed meanwhile.
	/// </summary>
	static string Play(Host host, string commands)
	{
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try
		{
			foreach (string command in commands.Split('|'))
			{
				host.Play(command);
				host.Step(40);
			}
		}
		finally { Console.SetOut(console); }
		return log.ToString();
	}

	[Fact]
	public void OptionsControlsAndGraphicsAreSavedAndClearDataKeepsPurchasedPoints()
	{
		string folder = Directory.CreateTempSubdirectory().FullName;
		Host host = Boot.ToMainMenu(folder);
		CrossfireGame game = host.game;
		game.victory_points = 3000;
		game.stats[2].high_wave = 40;
		PlayerPrefs.SetLong("VICTORY_POINTS_PURCHASED", 1000);
		// OPTIONS: camera tilt, auto-boost, sound, music, controls TOUCH -> BUTTONS; CUSTOMIZE: alignment LEFT -> RIGHT
		Play(host, "tap 640 210|tap 940 580|tap 940 500|tap 940 420|tap 940 340|tap 940 260|tap 940 180|tap 940 580");
		Assert.Equal((GameState.GS_CONTROLS, ButtonLayoutType.WS_L_BOTTOM), (game.game_state, game.control_options.button_type));
		// The warp button, off screen with the slider, is on the left of the screen now.
		Assert.True(game.buttons_center[(int)CrossfireGame.ButtonList.WARP].x is > 0 and < 640);
		// DONE; GRAPHICS: AWESOMENESS, DONE; CLEAR DATA: YES; DONE
		string log = Play(host, "tap 640 160|tap 390 60|tap 940 580|tap 640 200|tap 390 170|tap 640 280|tap 890 60");
		Assert.Equal((GameState.GS_MAIN_MENU, 1000L, 0), (game.game_state, game.victory_points, game.stats[2].high_wave));
		Assert.Contains("toast: 1,000 Victory Points restored!", log);
		host.Quit();
		game = Boot.ToMainMenu(folder).game;
		Assert.Equal((1, true, 0f, false, 1, CrossfireGame.MoveInputType.BUTTONS, 1, 1000L),
			(game.mouse_tilt, game.auto_upgrade, game.audio.volume_fx, game.audio.music_enabled, game.extra_gfx,
			game.control_options.move_type, game.control_options.alignment, game.victory_points));
	}

	[Fact]
	public void UpgradesAreBoughtWithVictoryPointsAndRefusedWhenShort()
	{
		Host host = Boot.ToMainMenu();
		CrossfireGame game = host.game;
		game.victory_points = 21000;
		int boost_points = game.GetUpgradePoints(1);
		// UPGRADES; DARKNESS, ACE and BOOSTED, each confirmed by UPGRADE
		Play(host, "tap 640 370|tap 360 590|tap 640 360|tap 360 490|tap 640 360|tap 920 390|tap 640 360");
		Assert.Equal((0L, 1, 10), (game.victory_points, game.stats[0].high_wave_hyper, game.GetUpgradePoints(1) - boost_points));
		// PERFECTION is short of points: the pack offered is not paid, nothing is unlocked
		Play(host, "tap 360 290|tap 640 360");
		Assert.Equal("Not Enough Victory Points", EtceteraAndroid.open_alert_title);
		string log = Play(host, "alert Buy");
		Assert.Contains("toast: Purchase failed", log);
		Assert.Equal((false, false, 0L), (game.unlocks.unlock_complete[3], game.iap_waiting, game.victory_points));
		// CANCEL, BUY goes to the store, BACK returns; DONE saves
		Play(host, "tap 640 240|tap 340 70");
		Assert.Equal(GameState.GS_STORE2, game.game_state);
		Play(host, "tap 640 40|tap 940 70");
		Assert.Equal(GameState.GS_MAIN_MENU, game.game_state);
		Assert.True(PlayerPrefs.GetBool("UNLOCK1", false));
		// ACE is open on wave select: PLAY, chapter 1
		Play(host, "tap 640 460|tap 240 445");
		Assert.True(game.ui_manager[1].ui_element[game.menu_ui[game.WAVE_STARTS + 2]].unlocked);
	}

	[Fact]
	public void StoreListsFourPacksAndCreditsOnlyAPaidPurchase()
	{
		Host host = Boot.ToMainMenu();
		CrossfireGame game = host.game;
		string log = Play(host, "tap 190 641|tap 640 480");
		Assert.Equal(game.store.store_name, new[] { 1, 2, 3, 4 }.Select(i => game.ui_manager[2].ui_element[game.menu_ui[i]].display_string));
		Assert.Contains("toast: Purchase failed", log);
		Assert.Equal((GameState.GS_STORE, 0L), (game.game_state, game.victory_points));
		GoogleIAB.TestGrantNextPurchase();
		Play(host, "tap 640 370|wait 60");
		Assert.Equal((5500L, 5500L), (game.victory_points, PlayerPrefs.GetLong("VICTORY_POINTS_PURCHASED", 0)));
	}

	[Fact]
	public void MusicPlayerIsBoughtForVictoryPointsThenWindsAndPitchesTheTrack()
	{
		Host host = Boot.ToMainMenu();
		CrossfireGame game = host.game;
		AudioLayer audio = game.audio;
		game.victory_points = 1500;
		// MUSIC PLAYER asks first; cancelled, nothing is spent
		Play(host, "tap 640 130");
		Assert.Equal(new[] { "Buy", "Cancel" }, EtceteraAndroid.open_alert_buttons);
		Play(host, "alert cancel");
		Assert.Equal((GameState.GS_MAIN_MENU, 1500L, false), (game.game_state, game.victory_points, game.unlocks.unlock_complete[2]));
		Play(host, "tap 640 130|alert Buy");
		Assert.Equal((GameState.GS_MUSIC_PLAYER, 500L, true), (game.game_state, game.victory_points, game.unlocks.unlock_complete[2]));
		// NEXT plays; FFW held a second winds on, REW held half a second back
		Play(host, "tap 1040 590|touch 890 430 60");
		float wound = audio.music_time;
		Play(host, "touch 390 430 30");
		Assert.True(wound > 18f && audio.music_time < wound - 7f);
		// PITCH slider at 110 px right of centre, DONE
		Play(host, "touch 750 225 10");
		Assert.Equal(1.5f, audio.music_pitch, 3);
		Play(host, "tap 640 45");
		Assert.Equal(GameState.GS_MAIN_MENU, game.game_state);
	}

	[Fact]
	public void AchievementsUnlockedInPlayAreSavedAndListed()
	{
		string folder = Directory.CreateTempSubdirectory().FullName;
		Host host = Boot.ToMainMenu(folder);
		CrossfireGame game = host.game;
		game.achievements.achieve_value[0] = 99;
		// Into chapter 1 (PLAY, chapter, wave 1, ROOKIE, START, story, tutorial), then warp with the space bar
		Play(host, "tap 640 460|tap 240 445|tap 340 510|tap 260 300|tap 640 160|tap 640 360|tap 640 360|wait 30|tap 640 360|key Space");
		Assert.Equal((true, 100L), (game.achievements.achieve_complete[0], game.achievements.achieve_value[0]));
		host.Quit();
		// Started again: ACHIEVEMENTS lists WARP 100 TIMES (row 0) highlighted as done, the next row as in progress.
		host = Boot.ToMainMenu(folder);
		Play(host, "tap 640 290");
		Mesh mesh = host.manager.render_layer_script.mesh;
		Func<float, float, bool> quad = (x, y) => Enumerable.Range(0, mesh.vertices.Length / 4)
			.Any(i => Math.Abs(mesh.vertices[i * 4].x - x) < 0.01f && Math.Abs(mesh.vertices[i * 4].y - y) < 0.01f);
		float row0 = 360 - 45 - 235, row1 = row0 + 29;
		Assert.Equal((GameState.GS_ACHIEVEMENTS, true, false, true),
			(host.game.game_state, quad(640 - 700, -row0 - 16), quad(640 - UIElement.SCROLLER_WIDTH, -row0 - UIElement.SMALL_STRING),
			quad(640 - UIElement.SCROLLER_WIDTH, -row1 - UIElement.SMALL_STRING)));
	}

	[Fact]
	public void GooglePlayRefusesSignInThenSavesAndLoadsTheCloudBlobOnceSignedIn()
	{
		Host host = Boot.ToMainMenu();
		CrossfireGame game = host.game;
		Func<string> cloud_status = () => game.ui_manager[1].ui_element[game.menu_ui[6]].display_string2;
		try
		{
			// GOOGLE PLAY, SIGN IN: refused, the signed-out page stays
			Assert.Contains("toast: Login failed", Play(host, "tap 190 360|tap 640 140"));
			Assert.Equal((GameState.GS_GOOGLE_PLAY, 1), (game.game_state, game.sub_state));
			// Signed in: the page turns to the signed-in one and an achievement done here is unlocked there
			game.achievements.achieve_complete[0] = true;
			PlayGameServices.TestSignIn("screen-tests", game.achievements.achieve_gms_id[0]);
			host.Step(40);
			Assert.Equal((2, 0), (game.sub_state, PlayGameServices.getAllAchievementMetadata()[0].state));
			Assert.Contains("achievements shown", Play(host, "tap 640 540"));
			Assert.Contains("leaderboards shown", Play(host, "tap 640 460"));
			// SAVE DATA to the empty cloud; SAVE DATA again confirmed by Use Local Data
			game.victory_points = 1000;
			game.SaveStats();
			Assert.Contains("toast: Data saved to the cloud.", Play(host, "tap 640 300"));
			game.victory_points = 2000;
			game.SaveStats();
			Play(host, "tap 640 300");
			Assert.Equal("Overwrite Cloud Save Data?", EtceteraAndroid.open_alert_title);
			Assert.Contains("toast: Data saved to the cloud.", Play(host, "alert Use Local Data"));
			// LOAD DATA confirmed by Use Cloud Data brings the saved points back
			game.victory_points = 5;
			game.SaveStats();
			Play(host, "tap 640 220");
			Assert.Equal("Overwrite Local Save Data?", EtceteraAndroid.open_alert_title);
			Play(host, "alert Use Cloud Data");
			Assert.Equal(2000L, game.victory_points);
			// CLOUD STATUS off and on for an account whose cloud is empty: it uploads at once
			PlayGameServices.TestSignIn("screen-tests-empty");
			host.Step(40);
			Play(host, "tap 940 380");
			Assert.Contains("toast: Data saved to the cloud.", Play(host, "tap 940 380"));
			// CLOUD STATUS off and on again; SIGN OUT confirmed
			Play(host, "tap 940 380");
			Assert.Equal("NOT SAVING", cloud_status());
			Play(host, "tap 940 380");
			Assert.Equal("SAVING", cloud_status());
			Play(host, "tap 640 140|alert Sign Out");
			Assert.Equal((GameState.GS_MAIN_MENU, false), (game.game_state, PlayGameServices.isSignedIn()));
		}
		finally { PlayGameServices.signOut(); }
	}

	[Fact]
	public void MoreWithoutAdsShowsTheFailureScreenAndReturnsFocusToMore()
	{
		try
		{
			AndroidJavaObject.fields["navigationHidden"] = 1;
			Host host = Boot.ToMainMenu();
			CrossfireGame game = host.game;
			Play(host, "tap 190 79");
			Assert.Equal(GameState.GS_CHARTBOOST_FAIL, game.game_state);
			Assert.Contains(game.ui_manager[2].ui_element, e => e.alive && !e.fade_die && e.display_string == "SORRY, CHARTBOOST COULDN'T BE CONTACTED.");
			// BACK, then Return on the main menu's focus, which is back on MORE
			Play(host, "tap 640 180");
			Assert.Equal((GameState.GS_MAIN_MENU, "MORE_GAMES_MP"), (game.game_state, game.MTC.activePoint.name));
			Play(host, "key Return");
			Assert.Equal(GameState.GS_CHARTBOOST_FAIL, game.game_state);
		}
		finally { AndroidJavaObject.fields.Remove("navigationHidden"); }
	}
}
