/*
 * Boots the game to the main menu and checks the UI element pool, the drawn menu mesh and the
 * audio layer through it. Most tests drive input with host.Play and advance frames with host.Step,
 * then read the render layer's mesh, whose quads QuadAt finds by their first vertex; the pool
 * tests call UIManager directly on pool 0.
 */
using System;
using System.IO;
using Crossfire;
using UnityEngine;
using Xunit;

/// <summary>The UI pool, the camera and the audio state, through the running game.</summary>
public class UITests
{
	/// <summary>Index of the first quad in the drawn mesh with this lower left corner, or -1.</summary>
	static int QuadAt(Mesh mesh, float x, float y)
	{
		// Each quad takes four vertices, so the loop steps by 4 and compares the first vertex
		// within 0.01; the quad index is i / 4, so vertex 12 is quad 3.
		for (int i = 0; i < mesh.vertices.Length; i += 4)
			if (Math.Abs(mesh.vertices[i].x - x) < 0.01f && Math.Abs(mesh.vertices[i].y - y) < 0.01f)
				return i / 4;
		return -1;
	}

	[Fact]
	public void MainMenuIsCreatedAndDrawnThroughTheUIManager()
	{
		Host host = Boot.ToMainMenu();
		CrossfireGame game = host.game;
		UIElement play = game.ui_manager[1].ui_element[game.menu_ui[0]];
		Assert.Equal(("PLAY", UIElementType.MEDIUM_MENU_ITEM, 1f), (play.display_string, play.type, play.alpha));
		Assert.True(game.ui_manager[1].TypeExists(UIElementType.TITLE_CROSSFIRE));
		// The PLAY button's quad is in the drawn mesh (built with -y), and the mesh bounds sit where
		// the menu camera looks, flipped the same way.
		Mesh mesh = host.manager.render_layer_script.mesh;
		// The mesh is built with y negated, so the PLAY quad is looked up at its position offset
		// by button_large with y flipped; the mesh bounds centre likewise matches the camera's
		// screen centre with -y.
		Assert.True(QuadAt(mesh, play.position.x - game.button_large.x, -play.position.y - game.button_large.y) > -1);
		Assert.Equal((game.camera.screen_center.x, -game.camera.screen_center.y), (mesh.bounds.center.x, mesh.bounds.center.y));
	}

	[Fact]
	public void MusicPlayerControlsDriveTheAudioLayer()
	{
		Host host = Boot.ToMainMenu();
		CrossfireGame game = host.game;
		AudioLayer audio = game.audio;
		// With unlock 2 set complete, the tap at 640,130 opens the music player instead of asking
		// to buy it; it opens with music playing but paused.
		game.unlocks.unlock_complete[2] = true;
		host.Play("tap 640 130");
		host.Step(60);
		Assert.Equal(GameState.GS_MUSIC_PLAYER, game.game_state);
		Assert.True(audio.music_playing && audio.music_paused);
		Func<string> label = () => game.ui_manager[1].ui_element[game.menu_ui[1]].display_string;
		host.Play("tap 1040 590");
		host.Step(30);
		Assert.Equal((1, false, "PAUSE"), (audio.music_track, audio.music_paused, label()));
		host.Play("tap 640 590");
		host.Step(30);
		Assert.Equal((true, "PLAY"), (audio.music_paused, label()));
		host.Play("tap 240 590");
		host.Step(30);
		// Two taps at 240,590 take the track from 1 to 8, so stepping back wraps around.
		host.Play("tap 240 590");
		host.Step(30);
		Assert.Equal((8, false), (audio.music_track, audio.music_paused));
		host.Play("touch 750 325 10");
		host.Step(30);
		Assert.Equal(1.5f, audio.music_filter, 3);
		host.Play("tap 640 125");
		host.Step(30);
		// After the tap at 640,125 the filter reads 2 and the pitch 1, replacing the slider's 1.5.
		Assert.Equal((2f, 1f), (audio.music_filter, audio.music_pitch));
	}

	[Fact]
	public void FullPoolGivesMinusOneAndFadingElementsKeepTheirSlotsUntilDead()
	{
		UIManager pool = Boot.ToMainMenu().game.ui_manager[0];
		for (int i = 0; i < UIManager.MAX_UI_ELEMENTS; i++)
			Assert.Equal(i, pool.CreateUIElement(Vector2.zero, 7000, UIElementType.MENU_ITEM, "A"));
		// Slots are handed out in index order; with all MAX_UI_ELEMENTS taken, creation returns
		// -1.
		Assert.Equal(-1, pool.CreateUIElement(Vector2.zero, 7000, UIElementType.SMALL_POPUP));
		pool.DestroyAll();
		Assert.False(pool.TypeExists(UIElementType.MENU_ITEM));
		// DestroyAll only starts fades: TypeExists is already false, yet the fading elements still
		// hold their slots, so creation still fails.
		Assert.Equal(-1, pool.CreateUIElement(Vector2.zero, 7000, UIElementType.SMALL_POPUP));
		for (int i = 0; i < 40; i++)
			pool.Update(true);
		// Forty updates let the fades finish, freeing slot 0 again; the first and third strings
		// land in display_string and display_string3.
		int slot = pool.CreateUIElement(Vector2.zero, 7000, UIElementType.SMALL_POPUP, "B", "C", "D");
		Assert.Equal((0, 0, "B", "D"), (slot, pool.ui_element[0].owner, pool.ui_element[0].display_string, pool.ui_element[0].display_string3));
	}

	[Fact]
	public void DestroyTypeFadesOnlyThatType()
	{
		UIManager pool = Boot.ToMainMenu().game.ui_manager[0];
		int item = pool.CreateUIElement(Vector2.zero, 7000, UIElementType.MENU_ITEM, "A");
		int popup = pool.CreateUIElement(Vector2.zero, 7000, UIElementType.SMALL_POPUP, "B");
		// Only elements of the named type are marked fade_die, and TypeExists stops counting them
		// at once.
		pool.DestroyType(UIElementType.MENU_ITEM);
		Assert.True(pool.ui_element[item].fade_die);
		Assert.False(pool.ui_element[popup].fade_die);
		Assert.Equal((false, true), (pool.TypeExists(UIElementType.MENU_ITEM), pool.TypeExists(UIElementType.SMALL_POPUP)));
	}

	[Fact]
	public void HigherSortIsDrawnLaterWhateverTheSlot()
	{
		Host host = Boot.ToMainMenu();
		UIManager fx = host.game.ui_manager[UIManager.UIM_OVERLAY_MESSAGES];
		fx.CreateUIElement(new Vector2(640, 100), 9000, UIElementType.SMALL_POPUP, "TOP");
		fx.CreateUIElement(new Vector2(640, 600), 7000, UIElementType.SMALL_POPUP, "UNDER");
		host.Step();
		Mesh mesh = host.manager.render_layer_script.mesh;
		// The higher-sort popup was created first, yet its quad comes after the lower one's in the
		// mesh, so it is drawn over it.
		int top = QuadAt(mesh, -10, -118), under = QuadAt(mesh, -10, -618);
		Assert.True(under > -1 && top > under);
	}

	[Fact]
	public void MusicOffKeepsTheTrackAndSoundOffSilencesCues()
	{
		AudioLayer audio = Boot.ToMainMenu().game.audio;
		audio.music_enabled = false;
		// With music disabled, PlayMusic stores track 7 without playing it; PlayCurrentTrack plays
		// the stored track once music is enabled.
		audio.PlayMusic(7, false);
		Assert.Equal((7, false), (audio.music_track, audio.music_playing));
		audio.music_enabled = true;
		audio.PlayCurrentTrack(false);
		Assert.Equal((7, true), (audio.music_track, audio.music_playing));
		audio.volume_fx = 0f;
		// With volume_fx at 0 the UI cue is not counted; at 1 the positional cue adds one and
		// becomes last_cue.
		int cues = audio.cue_count;
		audio.PlayCueUI(35);
		audio.volume_fx = 1f;
		audio.PlayCue(0, Vector2.zero);
		Assert.Equal((cues + 1, 0), (audio.cue_count, audio.last_cue));
	}
}
