using System;
using System.IO;
using Crossfire;
using UnityEngine;
using Xunit;

/// <summary>
/// The flow a player walks from the start: intro, chapter and wave select, story and ending, the
/// rate prompt and rainbow, saving and quitting. Deep states come from saved progress.
/// </summary>
public class FlowTests
{
	/// <summary>From the start (intro included) to the main menu, ready for input.</summary>
	static Host Start(string folder)
	{
		UnityEngine.Random.seed = 1;
		return Boot.ToMainMenu(folder);
	}

	/// <summary>A new save folder holding the progress that the game's own SaveStats writes; the game started again on it.</summary>
	static Host Saved(Action<CrossfireGame> progress)
	{
		string folder = Directory.CreateTempSubdirectory().FullName;
		Host host = Start(folder);
		progress(host.game);
		host.game.SaveStats();
		return Start(folder);
	}

	/// <summary>Plays "|"-separated script lines ("stick X" pushes the gamepad stick for a frame), each followed by the screens' input guard.</summary>
	static void Walk(Host host, string path)
	{
		foreach (string line in path.Split('|'))
		{
			if (line.StartsWith("stick "))
			{
				Input.SetAxis("Horizontal", float.Parse(line.Substring(6)));
				host.Step();
				Input.SetAxis("Horizontal", 0f);
			}
			else
				host.Play(line);
			host.Step(40);
		}
	}

	/// <summary>
	/// In play, the chapter's final wave comes up and its last enemy falls: the wave number is set
	/// before the wave spawns, and once it has all spawned the enemies are blown up.
	/// </summary>
	static void ClearFinalWave(Host host, int wave)
	{
		CrossfireGame game = host.game;
		for (int i = 0; i < 10 && game.sub_state != 8; i++)
			host.Step();
		game.wave_num = wave;
		for (int i = 0; i < 2000 && !(game.sub_state == 3 && game.done_spawning); i++)
			host.Step();
		game.enemy_manager.DestroyAllExplode();
		for (int i = 0; i < 600 && (game.sub_state == 3 || game.sub_state == 4); i++)
			host.Step();
	}

	/// <summary>Runs the action with standard output captured, where the stand-ins print what they are asked.</summary>
	static string Printed(Action action)
	{
		TextWriter old = Console.Out;
		StringWriter printed = new StringWriter();
		Console.SetOut(printed);
		try { action(); }
		finally { Console.SetOut(old); }
		return printed.ToString();
	}

	[Theory]
	[InlineData(0, 123)]   // no tap: fade in 1/3 s, hold 4/3 s, fade out 1/3 s, then the main scene
	[InlineData(30, 123)]  // a tap in the first second of the hold is ignored
	[InlineData(90, 93)]   // a tap after it skips
	public void IntroFadesTheLogoAndATapAfterASecondSkipsToTheMainMenu(int tap_frame, int loaded_frame)
	{
		Host host = new Host(Directory.CreateTempSubdirectory().FullName, TextWriter.Null);
		if (tap_frame > 0)
		{
			host.Step(tap_frame);
			host.Play("tap 640 360");
		}
		while (host.manager == null)
			host.Step();
		Assert.Equal((loaded_frame, "MainGame"), (Time.frameCount, Application.loadedLevelName));
		for (int i = 0; i < 300 && host.game.game_state != GameState.GS_MAIN_MENU; i++)
			host.Step();
		Assert.Equal(GameState.GS_MAIN_MENU, host.game.game_state);
	}

	[Fact]
	public void ChapterOnOfferUnlocksEarlyForAThousandVictoryPoints()
	{
		Host host = Saved(g => { g.stats[0].high_wave = 30; g.victory_points = 1500; });
		CrossfireGame game = host.game;
		// PLAY, chapter 2 (the first one not reached), UNLOCK.
		Walk(host, "tap 640 460|tap 640 445");
		Assert.Equal(2, game.sub_state);
		Walk(host, "tap 640 360");
		Assert.Equal((500L, 101), (game.victory_points, game.stats[1].high_wave));
		// Chapter 2 now opens; chapter 3 is the one on offer.
		Walk(host, "tap 640 445");
		Assert.Equal((GameState.GS_WAVE_SELECT, 1, 101), (game.game_state, game.mode_start, game.wave_num));
	}

	[Fact]
	public void ChapterUnlockShortOfPointsOffersAPurchaseThatStaysUnpaid()
	{
		Host host = Start(Directory.CreateTempSubdirectory().FullName);
		CrossfireGame game = host.game;
		Walk(host, "tap 640 460|tap 640 445|tap 640 360");
		Assert.Equal("Not Enough Victory Points", EtceteraAndroid.open_alert_title);
		string printed = Printed(() => Walk(host, "alert Buy"));
		Assert.Contains("toast: Purchase failed", printed);
		Assert.Equal((0L, 0, 2), (game.victory_points, game.stats[1].high_wave, game.sub_state));
		// CANCEL: back to the chapters, chapter 2 still locked and on offer.
		Walk(host, "tap 640 240|tap 640 445");
		Assert.Equal((GameState.GS_MODE_SELECT, 2), (game.game_state, game.sub_state));
	}

	[Theory]
	[InlineData("drag 1000 445 200 445 10")]
	[InlineData("key RightShift")]
	[InlineData("key DownArrow|stick 1")]
	public void DarkPageOpensBySwipeShiftOrStickAndItsFirstChapterPlaysDark(string paging)
	{
		Host host = Saved(g => g.stats[0].high_wave_hyper = 1);
		CrossfireGame game = host.game;
		Walk(host, "tap 640 460|" + paging + "|wait 60");
		Assert.Equal((GameState.GS_MODE_SELECT, -game.MS_PAGE_WIDTH), (game.game_state, game.mode_select_destination));
		// Dark chapter 1 in the first slot of the page; ROOKIE is not in DARK.
		Walk(host, "tap 240 445");
		Assert.Equal((GameState.GS_WAVE_SELECT, true, 0, 1), (game.game_state, game.hyper_mode, game.mode_start, game.difficulty));
	}

	[Theory]
	[InlineData(false, "tap 940 510|tap 1020 300", GameState.GS_STORY, 1, 0)]     // wave 21 and ACE locked: no choice
	[InlineData(true, "tap 640 510|tap 1020 300", GameState.GS_GAMEPLAY, 11, 2)]  // a later start wave skips the story
	public void WaveSelectStartsAnUnlockedWaveAtAnUnlockedDifficulty(bool ace, string choice, GameState state, int wave, int difficulty)
	{
		Host host = Saved(g => { g.stats[0].high_wave = 15; g.unlocks.unlock_complete[(int)Unlocks.UnlockID.ACE_DIFFICULTY] = ace; });
		CrossfireGame game = host.game;
		Walk(host, "tap 640 460|tap 240 445|" + choice + "|tap 640 160");
		Assert.Equal((state, wave, difficulty), (game.game_state, game.wave_num, game.difficulty));
	}

	[Fact]
	public void EpilogueAceChosenByGamepadStaysAce()
	{
		try
		{
			AndroidJavaObject.fields["navigationHidden"] = 1;
			Host host = Saved(g => { g.stats[5].high_wave = 91; g.unlocks.unlock_complete[(int)Unlocks.UnlockID.ACE_DIFFICULTY] = true; });
			// Chapter select; the story page's last chapter is the epilogue; START, up to HOTSHOT, right to ACE, X.
			Walk(host, "key Return|key LeftShift|key Return|key UpArrow|key RightArrow|key Return");
			Assert.Equal((1, 2, "DIFF_ACE_MP"), (host.game.WAVE_STARTS, host.game.difficulty, host.game.MTC.activePoint.name));
		}
		finally { AndroidJavaObject.fields.Remove("navigationHidden"); }
	}

	[Theory]
	[InlineData(0, "hold Return 1000")]  // the credits run to their end, six times faster while Return is held
	[InlineData(91, "tap 640 60")]       // once the epilogue has been reached, SKIP
	public void EndingAfterTheLastChapterRunsTheCreditsIntoTheEpilogue(int epilogue_wave, string through)
	{
		Host host = Saved(g =>
		{
			for (int i = 0; i < 5; i++)
				g.stats[i].high_wave = g.start_waves[i] + 20;
			g.stats[5].high_wave = epilogue_wave;
			g.auto_upgrade = true;
		});
		CrossfireGame game = host.game;
		// Chapter 5 (shifted right while the epilogue is hidden) from its wave 21, ROOKIE, START.
		Walk(host, "tap 640 460|tap " + (epilogue_wave > 0 ? 640 : 840) + " 235|tap 940 510|tap 260 300|tap 640 160");
		ClearFinalWave(host, 90);
		Walk(host, "wait 90|tap 640 360");
		Assert.Equal(GameState.GS_ENDING, game.game_state);
		Walk(host, through);
		Assert.Equal((GameState.GS_STORY, 91), (game.game_state, game.wave_num));
		// The epilogue's story takes input after a second.
		Walk(host, "wait 30|key Return");
		Assert.Equal((GameState.GS_GAMEPLAY, 91), (game.game_state, game.wave_num));
	}

	[Fact]
	public void FirstChapterWonAsksForARatingAndTheNextChapterDoesNot()
	{
		Host host = Saved(g => { g.stats[0].high_wave = 21; g.auto_upgrade = true; });
		CrossfireGame game = host.game;
		Walk(host, "tap 640 460|tap 240 445|tap 940 510|tap 640 160");
		string printed = Printed(() => ClearFinalWave(host, 30));
		Assert.Equal(9, game.sub_state);
		Assert.Contains("[EtceteraAndroid] review: Rate us?", printed);
		Assert.True(PreviewLabs.PlayerPrefs.GetBool("RateEligible", false));
		// The victory screen, then chapter 2's story and its final wave: one level on, no prompt.
		Walk(host, "wait 300|tap 640 600|wait 60|tap 640 600");
		printed = Printed(() => ClearFinalWave(host, 130));
		Assert.Equal((9, 130), (game.sub_state, game.wave_num));
		Assert.DoesNotContain("review:", printed);
	}

	[Theory]
	[InlineData(7, true)]
	[InlineData(6, false)]
	public void RainbowByMenuItemAndArrowCodeOnceSevenAchievementsAreComplete(int complete, bool on)
	{
		Host host = Saved(g => { for (int i = 0; i < complete; i++) g.achievements.achieve_complete[i] = true; });
		CrossfireGame game = host.game;
		Walk(host, "tap 1090 60");
		Assert.Equal((on, on, on), (game.rainbow_shots, game.rainbow_explode, game.rainbow_super));
		// The code toggles it back.
		Walk(host, "key UpArrow|key UpArrow|key DownArrow|key DownArrow|key LeftArrow|key RightArrow|key LeftArrow|key RightArrow");
		Assert.False(game.rainbow_shots);
	}

	[Fact]
	public void ProgressSurvivesQuittingAndStartingAgain()
	{
		string folder = Directory.CreateTempSubdirectory().FullName;
		Host host = Start(folder);
		CrossfireGame game = host.game;
		game.stats[2].high_wave = 45;
		game.stats[0].high_wave_hyper = 11;
		game.stats[0].high_score = 123456;
		game.high_score_normal = 234567;
		game.victory_points = 4321;
		game.unlocks.unlock_complete[3] = true;
		game.achievements.achieve_value[10] = 17;
		game.achievements.achieve_complete[0] = true;
		game.auto_upgrade = true;
		game.SetControlType(CrossfireGame.MoveInputType.TILT);
		host.Play("quit");

		game = Start(folder).game;
		Assert.Equal((45, 11, 123456L, 234567L, 4321L), (game.stats[2].high_wave, game.stats[0].high_wave_hyper, game.stats[0].high_score, game.high_score_normal, game.victory_points));
		Assert.Equal((true, 17L, true), (game.unlocks.unlock_complete[3], game.achievements.achieve_value[10], game.achievements.achieve_complete[0]));
		Assert.Equal((true, CrossfireGame.MoveInputType.TILT), (game.auto_upgrade, game.control_options.move_type));
	}

	[Fact]
	public void BackKeyThenYesQuitsWithTheScoresSaved()
	{
		string folder = Directory.CreateTempSubdirectory().FullName;
		Host host = Start(folder);
		host.game.stats[0].high_score = 9000;
		host.PlayScript(new StringReader("key Escape\nwait 40\ntap 640 360\nwait 40\ntap 640 460"));
		Assert.True(Application.quit_requested);
		CrossfireGame game = Start(folder).game;
		// FlurryConnect.ShutDown counted the session.
		Assert.Equal((9000L, true), (game.stats[0].high_score, PreviewLabs.PlayerPrefs.HasKey("RateEligible")));
	}
}
