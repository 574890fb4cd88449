using System;
using System.IO;
using Crossfire;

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
}
