using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Crossfire;
using UnityEngine;
using Xunit;

/// <summary>Playing the chapters through: wave and chapter rewards, game over, pause, the boost shop and the tutorials.</summary>
public class GameplayTests
{
	Host host;
	CrossfireGame game;
	Player ship => game.player_manager.player[0];
	bool supers = true;

	/// <summary>From the start to the main menu, with saved progress (PlayerPrefs keys) written before the game loads it.</summary>
	void Start(params (string key, int value)[] saved)
	{
		UnityEngine.Random.seed = 5;
		host = Boot.ToMainMenu(saved: () =>
		{
			foreach (var (key, value) in saved)
				PreviewLabs.PlayerPrefs.SetInt(key, value);
		});
		game = host.game;
	}

	void Play(params string[] lines)
	{
		foreach (string line in lines)
			host.Play(line);
	}

	static string F(string format, params object[] a) { return string.Format(CultureInfo.InvariantCulture, format, a); }

	/// <summary>A tap on a rect of the 1280 x 720 menu space (origin top left), moved across by dx.</summary>
	void Tap(Rect r, float dx = 0)
	{
		Play(F("tap {0} {1}", r.x + r.width / 2 + dx, 720 - (r.y + r.height / 2)), "wait 10");
	}

	/// <summary>
	/// PLAY, a chapter slot (6-11 on the DARK page), a start wave and a difficulty, START, and the story
	/// if it shows, tapped where the first start wave was (no SHOW TUTORIAL there in DARK).
	/// </summary>
	void Begin(int slot, int start = 0, int difficulty = 0)
	{
		Tap(game.menu_rect[0]);
		host.Step(30);
		if (slot >= 6)
			Play("key RightShift", "wait 120");
		Tap(game.menu_rect[slot], game.mode_select_scroll);
		host.Step(30);
		Tap(game.menu_rect[start]);
		Tap(game.menu_rect[game.WAVE_STARTS + difficulty]);
		Tap(game.menu_rect[game.WAVE_STARTS + 3]);
		host.Step(80);
		if (game.game_state == GameState.GS_STORY)
			Play("tap 340 510", "wait 70");
	}

	/// <summary>
	/// One move of the player: a tutorial is tapped away, the boost shop closed with AUTOFILL (when
	/// offered) and DONE; else the ship goes under the nearest enemy its shots can hurt from its side
	/// (the first in its column, unshielded unless its power is on, not facing it with a reflector), else
	/// fires its super when the meter holds one, or warps.
	/// </summary>
	void Act(int frames = 60)
	{
		if (game.tutorial_screen)
			Play("wait 70", "tap 640 360", "wait 5");
		else if (game.pause_shop)
			Play("wait 70", game.NeedToUpgrade() ? "tap 390 50" : "wait 1", "wait 30", "tap 890 50", "wait 5");
		else
		{
			bool top = ship.flipped;
			Enemy[] alive = game.enemy_manager.enemy.Where(e => e.alive && e.row >= 0).ToArray();
			Enemy target = alive.Where(e => (!e.super || ship.power_active) && !(e.reflector && e.super_fade < 1 && e.flipped == top) &&
				!alive.Any(o => o != e && Math.Abs(o.position.x - e.position.x) < o.size + 4 && (top ? o.position.y < e.position.y : o.position.y > e.position.y)))
				.OrderBy(e => Math.Abs(e.position.x - ship.position.x)).FirstOrDefault();
			if (target == null && alive.Length > 0 && supers && ship.segments_full > 0 && !ship.power_active)
				Play("key X", "wait 5");
			else if (target == null && alive.Length > 0 && !ship.warping)
				Play("key Space", "wait 30");
			else
				Play(F("touch {0} 100 {1}", SliderX(target == null ? 640 : target.position.x), frames));
		}
	}

	void Fight(Func<bool> done, int frames = 60)
	{
		for (int i = 0; i < 5000 && !done(); i++)
			Act(frames);
		Assert.True(done());
	}

	/// <summary>The touch slider's finger x (screen pixels) for an arena x.</summary>
	float SliderX(float x)
	{
		float a = game.buttons_center[0].x, b = game.buttons_center[1].x;
		return a + (b - a) * (x - Player.PLAYER_SIDE_BUFFER) / (1280 - 2 * Player.PLAYER_SIDE_BUFFER);
	}

	bool Shows(int layer, string text) { return game.ui_manager[layer].ui_element.Any(e => e.alive && (e.display_string == text || e.display_string2 == text)); }

	[Fact]
	public void AChapterPlayedThroughEarnsItsBonusesAndVictoryPointsAndGoesOnToTheNextChapter()
	{
		Start();
		Begin(0);
		Play("key Return", "wait 5");
		game.cheat_inv = game.auto_upgrade = true;
		// Paused, an option (row 0) changed and left by the back key: the victory screen still takes a tap.
		Play("key P", "wait 60", "tap 640 380", "wait 40", "tap 940 580", "wait 10", "key Escape", "wait 40", "tap 640 500", "wait 5");
		Assert.Equal((GameState.GS_GAMEPLAY, false, 0), (game.game_state, game.paused, game.menu_selection));
		// The first wave ends: 5 VP, 250 a second under 30 and 2,500 for no hits, banked 2 s later.
		Fight(() => game.sub_state == 4, 10);
		Assert.Equal(5, game.victory_points);
		Assert.Equal(Mathf.Max(0, (int)(30 - game.wave_timer)) * 250, game.time_bonus);
		Assert.Equal((2500, game.time_bonus + 2500), (game.hit_bonus, game.score_bonus));
		Assert.True(Shows(1, "SPEED BONUS") && Shows(1, "PERFECT BONUS"));
		long score = game.score_total + game.score_bonus;
		Play("wait 130");
		Assert.True(game.score_bonus == 0 && game.score_total >= score);
		// The last wave ends in the chapter bonus, the victory screen and the chapter's best.
		Fight(() => game.wave_num == 30 && game.sub_state == 4);
		while (game.sub_state == 4)
		{
			score = game.score_total + game.score_bonus;
			host.Step();
		}
		Assert.Equal((9, score + 50000), (game.sub_state, game.score_total));
		Assert.True(Shows(1, "COMPLETION BONUS") && Shows(1, "CHAPTER 1 SCORE"));
		Assert.Equal(27 * 5 + 2 * 10 + 20, game.victory_points); // 10 for the bonus waves 10 and 20, 20 for the last
		Assert.Equal(game.score_chapter, game.stats[0].high_score);
		// Auto-boost spent each boost wave's new points.
		Assert.Equal(game.GetUpgradePoints(), ship.UpgradeSpent() + ship.upgrade_points);
		Assert.True(ship.upgrade_points < 3);
		// A tap after the first second on the LEADERBOARDS crystal stays; the next one goes to the next
		// chapter's story, and play carries the score on.
		long total = game.score_total;
		Play("wait 70");
		Tap(game.menu_rect[0]);
		Assert.Equal(9, game.sub_state);
		Play("tap 640 360", "wait 5");
		Assert.Equal((GameState.GS_STORY, 101), (game.game_state, game.wave_num));
		Play("wait 70", "tap 640 360", "wait 10");
		Assert.Equal((GameState.GS_GAMEPLAY, 101, total, 0L), (game.game_state, game.wave_num, game.score_total, game.score_chapter));
	}

	[Fact]
	public void TheLastChapterEndsInTheEndingThenTheEpilogueAndTheRunIsBankedAtTheMenu()
	{
		Start(("MODE_WAVE_0", 200), ("MODE_WAVE_4", 81));
		game.auto_upgrade = true;
		Begin(4, 2);
		game.cheat_inv = true;
		Fight(() => game.sub_state == 6);
		Assert.Equal((90, "CHAPTER 5 SCORE"), (game.wave_num, game.ui_manager[1].ui_element.First(e => e.alive && e.display_string2.EndsWith(" SCORE")).display_string2));
		long total = game.score_total;
		Play("wait 150");
		Tap(game.menu_rect[0]);
		Play("tap 640 360", "wait 10");
		Assert.Equal(GameState.GS_ENDING, game.game_state);
		// Held, the credits run six times as fast; then the epilogue's story, with the score carried.
		for (int i = 0; i < 100 && game.game_state == GameState.GS_ENDING; i++)
			Play("touch 640 360 60");
		Assert.Equal((GameState.GS_STORY, 91, total), (game.game_state, game.wave_num, game.score_total));
		Play("wait 70", "tap 640 360", "wait 10");
		Fight(() => game.sub_state == 9);
		total = game.score_total;
		Play("wait 70", "tap 640 360", "wait 10");
		Assert.Equal((GameState.GS_MAIN_MENU, total, 100), (game.game_state, game.high_score_normal, game.stats[5].high_wave));
		Assert.Equal(total, PreviewLabs.PlayerPrefs.GetLong("HIGH_SCORE_NORMAL", 0));
	}

	[Fact]
	public void ADarkChaptersCompletionBonusReadsWhatItAdds()
	{
		Start(("MODE_WAVE_0", 200), ("HYPER_WAVE_0", 21));
		game.auto_upgrade = true;
		Begin(6, 2, 1);
		game.cheat_inv = true;
		Fight(() => game.wave_num == 30 && game.sub_state == 4);
		long score = 0;
		while (game.sub_state == 4)
		{
			score = game.score_total + game.score_bonus;
			host.Step();
		}
		Assert.Equal((9, score + 150000), (game.sub_state, game.score_total)); // HOTSHOT in DARK: 3X
		Assert.Equal("150,000", game.ui_manager[1].ui_element.First(e => e.alive && e.display_string2 == "COMPLETION BONUS").display_string);
	}

	[Theory]
	[InlineData(0)]
	[InlineData(1)]
	[InlineData(2)]
	[InlineData(3)]
	[InlineData(4)]
	[InlineData(5)]
	[InlineData(6)]
	[InlineData(7)]
	[InlineData(8)]
	[InlineData(9)]
	[InlineData(10)]
	[InlineData(11)]
	public void EachChapterBeginsAtEachOfItsStartWavesAndItsFirstWaveIsWon(int slot)
	{
		int mode = slot % 6;
		Start(("MODE_WAVE_0", 200), ((slot < 6 ? "MODE_WAVE_" : "HYPER_WAVE_") + mode, 200));
		game.auto_upgrade = true;
		int first = game.GetStartWave(mode), starts = game.GetModeStarts(mode);
		Assert.Equal(mode == 5 ? 1 : 3, starts);
		for (int s = starts - 1; s > 0; s--)
		{
			Begin(slot, s, 1);
			Assert.Equal((GameState.GS_GAMEPLAY, 3, first + 10 * s, slot >= 6), (game.game_state, game.sub_state, game.wave_num, game.hyper_mode));
			Play("key P", "wait 60", "tap 640 140", "wait 30", "tap 640 360", "wait 60");
			Assert.Equal(GameState.GS_MAIN_MENU, game.game_state);
		}
		Begin(slot, 0, 1);
		Assert.Equal((GameState.GS_GAMEPLAY, first, false), (game.game_state, game.wave_num, game.tutorial_screen));
		game.cheat_inv = true;
		Fight(() => game.wave_num == first + 1);
		Assert.Equal(5 * (slot < 6 ? 2 : 3), game.victory_points); // HOTSHOT: 2X, 3X in DARK
	}

	/// <summary>Holds still without the invulnerability until the ship is destroyed and the game-over menu takes input.</summary>
	void Die()
	{
		game.cheat_inv = false;
		for (int i = 0; i < 200 && game.sub_state != 7; i++)
			host.Step(60);
		Play("wait 60");
		Assert.Equal((7, "GAME OVER"), (game.sub_state, game.ui_manager[2].ui_element.First(e => e.alive && e.type == UIElementType.SCREEN_TITLE).display_string));
	}

	[Fact]
	public void GameOverContinuesOrReconfiguresAtTheCheckpointAndQuitsAfterConfirming()
	{
		Start();
		Begin(0);
		Play("key Return", "wait 5");
		game.cheat_inv = true;
		Fight(() => game.wave_num == 8);
		Die();
		Assert.Equal(game.high_score_normal, PreviewLabs.PlayerPrefs.GetLong("HIGH_SCORE_NORMAL", 0));
		Assert.True(game.high_score_normal > 0);
		// CONTINUE: back to wave 6, the 5-wave checkpoint, with the score reset and no shop.
		Play("tap 640 310", "wait 10");
		Assert.Equal((6, 0L, false), (game.wave_num, game.score_total, game.paused));
		Die();
		// Back from the background on it, the menu stays; RECONFIGURE: the same checkpoint, through the boost shop.
		Play("pause", "resume", "tap 640 190", "wait 10");
		Assert.Equal((6, true, true), (game.wave_num, game.paused, game.pause_shop));
		Fight(() => !game.paused);
		Die();
		// QUIT asks first: NO keeps the game-over menu, YES returns to the main menu.
		Play("tap 640 70", "wait 10");
		Assert.True(Shows(2, "QUIT AND LOSE PROGRESS?"));
		Play("tap 640 270", "wait 60");
		Assert.Equal((GameState.GS_GAMEPLAY, 7), (game.game_state, game.sub_state));
		Assert.True(Shows(2, "CONTINUE"));
		Play("tap 640 70", "wait 10", "tap 640 390", "wait 10");
		Assert.Equal(GameState.GS_MAIN_MENU, game.game_state);
	}

	[Fact]
	public void PauseComesFromTheBackgroundFocusKeysAndButtonAndItsMenuResumesOrQuitsBankingTheScore()
	{
		Start();
		Begin(0);
		Play("key Return", "wait 5");
		game.cheat_inv = true;
		Fight(() => game.score_total > 0);
		// Sent to the background: paused on the return; RESUME plays on.
		Play("pause");
		Assert.False(game.paused);
		Play("resume", "wait 60");
		Assert.Equal((true, "PAUSED"), (game.paused, game.ui_manager[2].ui_element.First(e => e.alive && e.type == UIElementType.SCREEN_TITLE).display_string));
		Play("tap 640 500", "wait 5");
		Assert.False(game.paused);
		// Focus lost, then Escape (the back key) resumes; in play Escape pauses.
		Play("focus false", "wait 60");
		Assert.True(game.paused);
		Play("key Escape", "wait 5");
		Assert.False(game.paused);
		Play("key Escape", "wait 60");
		Assert.True(game.paused);
		Play("tap 640 500", "wait 5");
		// P: OPTIONS opens over the game and its DONE comes back to the pause menu.
		Play("key P", "wait 60", "tap 640 380", "wait 30");
		Assert.Equal((GameState.GS_OPTIONS, true), (game.game_state, game.ingame_options));
		Play("tap 890 60", "wait 60");
		Assert.Equal((GameState.GS_GAMEPLAY, true), (game.game_state, game.paused));
		Play("tap 640 500", "wait 5");
		// The on-screen pause button: UPGRADES and its DONE.
		Tap(game.pause_button);
		Play("wait 60", "tap 640 260", "wait 30");
		Assert.Equal(GameState.GS_UNLOCKS, game.game_state);
		Play("tap 940 70", "wait 60");
		Assert.Equal((GameState.GS_GAMEPLAY, true), (game.game_state, game.paused));
		// QUIT asks first: NO stays paused. Once the wave is cleared P still pauses, and YES banks the
		// score with the wave's bonuses as the best and saves it.
		Play("tap 640 140", "wait 30", "tap 640 240", "wait 60");
		Assert.Equal((GameState.GS_GAMEPLAY, true, 2), (game.game_state, game.paused, game.pause_state));
		Play("tap 640 500", "wait 5");
		Fight(() => game.sub_state == 4, 10);
		Play("key P", "wait 60");
		Assert.True(game.paused);
		long score = game.score_total + game.score_bonus;
		Play("tap 640 140", "wait 30", "tap 640 360", "wait 30");
		Assert.Equal((GameState.GS_MAIN_MENU, score, score), (game.game_state, game.high_score_normal, PreviewLabs.PlayerPrefs.GetLong("HIGH_SCORE_NORMAL", 0)));
	}

	/// <summary>The boost shop's cell for slot u (0-4 left column, 5-9 right) at level column c (0 sells all), in screen pixels.</summary>
	string Cell(int u, int c)
	{
		float[] x = { -4.5f, -3f, -1f, 1f, 3f };
		return F("tap {0} {1}", (u < 5 ? game.US_LEFT_COLUMN : game.US_RIGHT_COLUMN) + x[c] * game.US_COLUMN_SPACING, 720 - (game.US_ROW_TOP + game.US_ROW_SPACING * (u % 5)));
	}

	/// <summary>A save that reached chapter 1's wave 11, started there: the boost shop opens before the wave.</summary>
	void Shop()
	{
		Start(("MODE_WAVE_0", 11));
		Begin(0, 1);
		Play("wait 70");
		Assert.Equal((11, true, 1), (game.wave_num, game.pause_shop, game.pause_state));
	}

	[Fact]
	public void TheBoostShopBuysAndSellsLevelsAutofillsWarnsAndGetsMorePointsForVictoryPoints()
	{
		Shop();
		Assert.Equal((0, 16), (ship.UpgradeSpent(), ship.upgrade_points));
		Play(Cell(3, 2), "wait 5");
		Assert.Equal((2, 16 - ship.TotalCost(3, 1)), (ship.upgrade[3], ship.upgrade_points));
		Play(Cell(3, 0), "wait 5");
		Assert.Equal((0, 16), (ship.upgrade[3], ship.upgrade_points));
		// DONE with more than 5 points left warns; BACK returns to the grid, AUTOFILL spends them.
		Play("tap 890 50", "wait 5");
		Assert.Equal(3, game.pause_state);
		Assert.True(Shows(2, "MORE THAN 5 BOOST POINTS REMAINING"));
		Play("wait 30", "tap 640 240", "wait 70", "tap 390 50", "wait 30");
		Assert.Equal((15, 1), (ship.UpgradeSpent(), ship.upgrade_points));
		// GET MORE: +10 temporary points for 1,500 VP, then BOOSTED (18,000) for 10 more for good.
		game.victory_points = 20000;
		Play("tap 640 680", "wait 30", "tap 840 485", "wait 30", "tap 640 360", "wait 30");
		Assert.Equal((18500L, 1, 11, 26), (game.victory_points, game.temp_upgrade_value, ship.upgrade_points, game.GetUpgradePoints()));
		Play("tap 640 185", "wait 30", "tap 640 360", "wait 30");
		Assert.Equal((500L, true, 21, 36), (game.victory_points, game.unlocks.unlock_complete[7], ship.upgrade_points, game.GetUpgradePoints()));
		Assert.Equal(500L, PreviewLabs.PlayerPrefs.GetLong("VICTORY_POINTS", 0));
		// BACK to the grid, where a tap on no button does nothing; AUTOFILL and DONE: the wave starts with every point spent.
		Play("tap 1100 65", "wait 70", "tap 640 360", "wait 10");
		Assert.Equal(1, game.pause_state);
		Play("tap 390 50", "wait 30", "tap 890 50", "wait 5");
		Assert.Equal((false, 3, 36), (game.paused, game.sub_state, ship.UpgradeSpent() + ship.upgrade_points));
		Assert.True(ship.upgrade_points <= 5);
	}

	[Fact]
	public void GetMoreShortOfVictoryPointsOffersTheUnpaidPurchaseAndBuyOpensTheStore()
	{
		Shop();
		game.victory_points = 1000;
		Play("tap 640 680", "wait 30", "tap 840 485", "wait 30", "tap 640 360", "wait 30");
		Assert.Equal("Not Enough Victory Points", EtceteraAndroid.open_alert_title);
		Play("alert Buy", "wait 30");
		Assert.Equal((1000L, 0, 16, 6), (game.victory_points, game.temp_upgrade_value, ship.upgrade_points, game.pause_state));
		// CANCEL, then BUY: the store over the paused game, whose BACK returns to GET MORE.
		Play("tap 640 240", "wait 30", "tap 200 65", "wait 30");
		Assert.Equal((GameState.GS_STORE, true), (game.game_state, game.ingame_options));
		Play("wait 30", "tap 640 40", "wait 30");
		Assert.Equal((GameState.GS_GAMEPLAY, true, 5), (game.game_state, game.pause_shop, game.pause_state));
	}

	[Fact]
	public void TutorialsAndPopupsComeAtTheirWavesAndGoByTapOrReturnAndTheStoryOffersThemAgain()
	{
		Start();
		Begin(0);
		bool[] seen = new bool[5];
		seen[game.tutorial_screen_type] = game.tutorial_screen;
		Play("key Return", "wait 5");
		Assert.False(game.paused);
		game.cheat_inv = true;
		supers = false; // the super tutorial comes to a player who has not fired one
		bool gems = false, generator = false;
		while (game.wave_num < 14)
		{
			if (game.tutorial_screen)
				seen[game.tutorial_screen_type] = true;
			gems |= Shows(1, "WARP TO COLLECT GEMS");
			generator |= Shows(1, "DESTROY THE GENERATOR");
			// Wave 7 held off at the edge, so its shielded enemies outlast the hint's 20 seconds.
			if (game.wave_num == 7 && game.wave_timer < 21 && !game.paused)
				Play(F("touch {0} 100 60", SliderX(1200)));
			else
				Act();
		}
		Assert.Equal(new[] { true, true, true, true, true }, seen);
		Assert.True(gems && generator);
		// Back at the menu, wave 1's story offers SHOW TUTORIAL, which brings the movement tutorial back.
		Play("key P", "wait 60", "tap 640 140", "wait 30", "tap 640 360", "wait 60");
		Tap(game.menu_rect[0]);
		Play("wait 30");
		Tap(game.menu_rect[0]);
		Play("wait 30");
		Tap(game.menu_rect[game.WAVE_STARTS + 3]);
		Play("wait 80");
		Assert.True(Shows(1, "SHOW TUTORIAL"));
		Play("tap 640 660", "wait 70");
		Assert.Equal((GameState.GS_GAMEPLAY, true, 0), (game.game_state, game.tutorial_screen, game.tutorial_screen_type));
	}

	[Fact]
	public void TheRightAlignedSliderStaysOnTheScreenAndSteersTheShipEdgeToEdge()
	{
		Start();
		Begin(0);
		Play("key Return", "wait 5");
		game.control_options.alignment = (int)AlignmentTypes.RIGHT;
		game.UpdateControlOptions();
		Assert.True(game.buttons_center[0].x > 640 && game.buttons_center[1].x <= game.OVERLAY_RIGHT);
		Play(F("touch {0} 100 60", game.buttons_center[1].x));
		Assert.Equal(1280 - Player.PLAYER_SIDE_BUFFER, ship.position.x, 0);
		Play(F("touch {0} 100 60", game.buttons_center[0].x));
		Assert.Equal(Player.PLAYER_SIDE_BUFFER, ship.position.x, 0);
	}
}
