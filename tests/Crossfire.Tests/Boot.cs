using System;
using System.Globalization;
using System.IO;
using Crossfire;
using UnityEngine;

/// <summary>The start as a player sees it, shared by the tests: the intro, then the main menu ready for input.</summary>
static class Boot
{
	/// <summary>
	/// A new start saving in the given folder (a new one if none), stepped to the main menu and a second on;
	/// saved, if given, writes progress before the game loads it.
	/// </summary>
	public static Host ToMainMenu(string folder = null, Action saved = null)
	{
		Host host = new Host(folder ?? Directory.CreateTempSubdirectory().FullName, TextWriter.Null);
		saved?.Invoke();
		for (int i = 0; i < 3000 && (host.game == null || host.game.game_state != GameState.GS_MAIN_MENU); i++)
			host.Step();
		host.Step(60);
		return host;
	}

	/// <summary>From the main menu: PLAY, chapter 1, START, the story, the movement tutorial; wave 1 is on.</summary>
	public static void ToChapter1(Host host)
	{
		CrossfireGame game = host.game;
		Tap(host, game.menu_rect[0]);
		host.Step(60);
		Tap(host, game.menu_rect[0]);
		host.Step(60);
		Tap(host, game.menu_rect[game.WAVE_STARTS + 3]);
		host.Step(90);
		host.Play("tap 640 360");
		host.Step(70);
		host.Play("tap 640 360");
		host.Step(60);
	}

	/// <summary>A tap on the middle of a rect of the 1280 x 720 menu space (origin top left).</summary>
	static void Tap(Host host, Rect r)
	{
		host.Play(string.Format(CultureInfo.InvariantCulture, "tap {0} {1}", r.x + r.width / 2, 720 - (r.y + r.height / 2)));
	}
}
