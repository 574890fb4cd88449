using System.IO;
using Crossfire;
using UnityEngine;
using Xunit;

/// <summary>The menus by touch, keys and gamepad, and the input rules under them.</summary>
public class MenuTests
{
	/// <summary>From the start to the main menu, ready for input; with the Xperia Play's gamepad slid out if asked.</summary>
	static Host MainMenu(bool gamepad = false)
	{
		if (gamepad)
			AndroidJavaObject.fields["navigationHidden"] = 1;
		else
			AndroidJavaObject.fields.Remove("navigationHidden");
		Host host = Boot.ToMainMenu();
		return host;
	}

	/// <summary>
	/// Plays "command>STATE" steps ("tap X Y" in screen pixels, "key NAME"), each followed by the
	/// screen's input guard, and checks the state (and "/sub_state") reached.
	/// </summary>
	static void Walk(Host host, string path)
	{
		foreach (string step in path.Split('|'))
		{
			string[] s = step.Split('>');
			host.Play(s[0]);
			host.Step(40);
			if (s.Length > 1)
				Assert.Equal(s[1], host.game.game_state + (s[1].Contains("/") ? "/" + host.game.sub_state : ""));
		}
	}

	// A tap where no open item is (the locked chapter 3, empty space) leaves the screen as it is.
	[Theory]
	[InlineData(false, "tap 640 460>GS_MODE_SELECT/1|tap 1040 445>GS_MODE_SELECT/1|tap 640 60>GS_MAIN_MENU")]
	[InlineData(false, "tap 640 370>GS_UNLOCKS|tap 940 70>GS_MAIN_MENU")]
	[InlineData(false, "tap 640 290>GS_ACHIEVEMENTS|tap 640 60>GS_MAIN_MENU")]
	[InlineData(false, "tap 640 210>GS_OPTIONS/1|tap 1200 680>GS_OPTIONS/1|tap 940 180>GS_CONTROLS|tap 640 180>GS_OPTIONS|tap 390 60>GS_OPTIONS2|tap 640 200>GS_OPTIONS|tap 890 60>GS_MAIN_MENU")]
	[InlineData(false, "tap 190 641>GS_STORE|tap 640 40>GS_MAIN_MENU")]
	[InlineData(false, "tap 190 79>GS_CHARTBOOST_FAIL|tap 640 180>GS_MAIN_MENU")]
	[InlineData(false, "tap 190 360>GS_GOOGLE_PLAY|tap 640 60>GS_MAIN_MENU")]
	[InlineData(false, "tap 640 50>GS_MAIN_MENU/3|tap 640 240>GS_MAIN_MENU/1")]
	[InlineData(true, "key Return>GS_MODE_SELECT|key Escape>GS_MAIN_MENU")]
	[InlineData(true, "key DownArrow|key Return>GS_UNLOCKS|key Escape>GS_MAIN_MENU")]
	[InlineData(true, "key DownArrow|key DownArrow|key Return>GS_ACHIEVEMENTS|key Escape>GS_MAIN_MENU")]
	[InlineData(true, "key UpArrow|key UpArrow|key UpArrow|key Return>GS_OPTIONS|key UpArrow|key Return>GS_CONTROLS|key Return>GS_OPTIONS|key DownArrow|key RightArrow|key Return>GS_OPTIONS2|key Return>GS_OPTIONS|key Escape>GS_MAIN_MENU")]
	[InlineData(true, "key LeftArrow|key Return>GS_STORE|key Escape>GS_MAIN_MENU")]
	[InlineData(true, "key LeftArrow|key DownArrow|key Return>GS_GOOGLE_PLAY|key Escape>GS_MAIN_MENU")]
	[InlineData(true, "key LeftArrow|key DownArrow|key DownArrow|key Return>GS_CHARTBOOST_FAIL|key Escape>GS_MAIN_MENU")]
	[InlineData(true, "key UpArrow|key Return>GS_MAIN_MENU/3|key Escape>GS_MAIN_MENU/1")]
	public void EachMainMenuItemOpensItsScreenAndBackReturns(bool gamepad, string path)
	{
		try { Walk(MainMenu(gamepad), path); }
		finally { AndroidJavaObject.fields.Remove("navigationHidden"); }
	}

	[Fact]
	public void LockedMusicPlayerOffersItselfAndOpensOnceBought()
	{
		Host host = MainMenu();
		GoogleIAB.TestGrantNextPurchase();
		// After OPTIONS, whose CLEAR DATA lies over its left half.
		Walk(host, "tap 640 210>GS_OPTIONS|tap 890 60>GS_MAIN_MENU|tap 500 150>GS_MAIN_MENU");
		Assert.Equal("You haven't purchased this yet!", EtceteraAndroid.open_alert_title);
		Walk(host, "alert Buy>GS_MUSIC_PLAYER|tap 640 45>GS_MAIN_MENU|tap 640 50>GS_MAIN_MENU/3");
	}

	[Theory]
	[InlineData("drag 640 300 640 460 10")]
	[InlineData("touch 640 460 40")]
	public void ADragOrALongPressIsNoTap(string gesture)
	{
		Walk(MainMenu(), gesture + ">GS_MAIN_MENU");
	}

	[Fact]
	public void ASecondQuickTapIsADoubleTapAndAThirdStartsANewPair()
	{
		Host host = MainMenu();
		bool[] doubles = new bool[3];
		for (int i = 0; i < 3; i++)
		{
			host.Play("tap 640 600");
			doubles[i] = host.game.touch.tapped && host.game.touch.double_tap;
		}
		Assert.Equal(new[] { false, true, false }, doubles);
	}

	[Fact]
	public void FocusPassesOverALockedChapterToScrollToTheDarkPage()
	{
		try
		{
			Host host = MainMenu(true);
			// Chapter 1 is open and chapter 2 on offer; chapter 3 is locked.
			Walk(host, "key Return>GS_MODE_SELECT|key RightArrow|key RightArrow");
			Assert.Equal(("CHAPTER_BACK_MP", -host.game.MS_PAGE_WIDTH), (host.game.MTC.activePoint.name, host.game.mode_select_destination));
		}
		finally { AndroidJavaObject.fields.Remove("navigationHidden"); }
	}

	[Fact]
	public void AHeldDpadButtonCountsItsFramesAndSteers()
	{
		Host host = MainMenu();
		CrossfireGame game = host.game;
		host.Play("key B");
		// The right button of the left-aligned d-pad, in screen pixels.
		int[] frames = new int[3];
		float direction = 0f;
		for (int i = 0; i < 3; i++)
		{
			if (i < 2)
				Input.AddTouch(new Touch { position = new Vector2(345, 69), phase = i == 0 ? TouchPhase.Began : TouchPhase.Stationary });
			host.Step();
			frames[i] = game.buttons_active[(int)CrossfireGame.ButtonList.RIGHT];
			direction += game.PressingDirection();
		}
		Assert.Equal(("1 2 0", 2f), (string.Join(" ", frames), direction));
	}
}
