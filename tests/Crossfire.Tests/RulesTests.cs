/*
 * Checks small rules of the game's classes on their own: the media player's "|||" parsers, border
 * clamping, capped motion and high scores per difficulty track. Parallel test runs are switched
 * off for the whole assembly, since tests set shared statics such as
 * CrossfireGame.FRAMETIME_RATIO.
 */
using Crossfire;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The rules of the first commit's own classes that the jobs rest on.</summary>
public class RulesTests
{
	[Fact]
	public void MediaPlayerParsersTakeTwoFieldsOnly()
	{
		MediaPlayerTrack track = MediaPlayerTrack.trackFromString("Artist|||Title");
		Assert.Equal(("Artist", "Title"), (track.artist, track.title));
		// Three fields are not accepted, so the parsed track comes back with no title.
		Assert.Null(MediaPlayerTrack.trackFromString("a|||b|||c").title);

		MediaPlayerPlaylist list = MediaPlayerPlaylist.playlistFromString("7|||Mix");
		Assert.Equal(("7", "Mix"), (list.playlistId, list.title));
		Assert.True(list != null);
		Assert.Null(MediaPlayerPlaylist.playlistFromString("no separator").playlistId);
	}

	[Fact]
	public void BordersClampInsideTheFieldAndStopTheHitAxis()
	{
		EntityBase e = new EntityBase();
		e.Create(new Vector2(1275f, 30f), Vector2.right, 5f, 0f, 20f);
		e.movement = new Vector2(5f, -3f);
		Assert.True(e.CollideWithBorders());
		// Past the right and top borders, the entity is moved back inside to 1259.75, 65.25 and
		// both movement axes are zeroed.
		Assert.Equal(1259.75f, e.position.x);
		Assert.Equal(65.25f, e.position.y);
		Assert.Equal(Vector2.zero, e.movement);

		e.Create(new Vector2(640f, 360f), Vector2.up, 5f, 0f, 20f);
		Assert.False(e.CollideWithBorders());
		Assert.Equal(5f, e.movement.y);
	}

	[Fact]
	public void ComplexMotionCapsSpeedAndRecoversFromNaN()
	{
		// The ratio is static and scales each step; at 1 a single update moves by the plain speed.
		CrossfireGame.FRAMETIME_RATIO = 1f;
		EntityBase e = new EntityBase { max_speed = 10f };
		e.Create(Vector2.zero, Vector2.right, 4f, 0f, 1f);
		e.AddMotion(new Vector2(0f, 30f));
		e.UpdateMotionComplex();
		Assert.Equal(10f, e.speed, 3);
		Assert.Equal(10f, e.position.magnitude, 3);

		// A NaN movement leaves speed 0 and keeps the position where the capped step put it.
		e.movement = new Vector2(float.NaN, 0f);
		e.UpdateMotionComplex();
		Assert.Equal(0f, e.speed);
		Assert.Equal(10f, e.position.magnitude, 3);
	}

	[Fact]
	public void HighScoresAreKeptPerDifficultyTrack()
	{
		Stats stats = new Stats();
		Assert.True(stats.AddScore(500, false));
		Assert.False(stats.AddScore(400, false));
		// 400 loses to 500 on the normal track but is a new best on the hyper track, which is kept
		// apart.
		Assert.True(stats.AddScore(400, true));
		Assert.Equal((500L, 400L), (stats.high_score, stats.high_score_hyper));
	}
}
