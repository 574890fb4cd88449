using System.IO;
using System.Linq;
using Crossfire;
using UnityEngine;
using Xunit;

/// <summary>The enemy formation: rows, spawn flights, enemy fire, hits and the wave loop they drive.</summary>
public class EnemyTests
{
	Host host;
	CrossfireGame game;
	Player ship;

	/// <summary>The game at its main menu, with frames of 1/60 s for the rule tests that step classes directly.</summary>
	void Start()
	{
		UnityEngine.Random.seed = 5;
		host = Boot.ToMainMenu();
		game = host.game;
		ship = game.player_manager.player[0];
		CrossfireGame.FRAMETIME_RATIO = 1f;
		CrossfireGame.FRAMETIME_ACTUAL = 1f / 60f;
		game.difficulty = 1;
	}

	/// <summary>From the start: PLAY, chapter 1, START, the story, the movement tutorial; wave 1 is on.</summary>
	void Chapter1()
	{
		Start();
		Boot.ToChapter1(host);
	}

	/// <summary>Steps until cond holds, at most n frames; the ship keeps under the nearest enemy it faces and warps when none is left on its side.</summary>
	bool Play(System.Func<bool> cond, int n, bool hunt)
	{
		for (int i = 0; i < n && !cond(); i++)
		{
			Enemy e = game.enemy_manager.enemy.Where(x => x.alive && x.in_formation && x.flipped == ship.flipped).OrderBy(x => Mathf.Abs(x.position.x - ship.position.x)).FirstOrDefault();
			if (hunt && e != null)
				ship.position.x += Mathf.Clamp(e.position.x - ship.position.x, -8f, 8f);
			if (hunt && e == null && !ship.warping && game.enemy_manager.num_enemies > 0)
				host.Play("key Space");
			host.Step();
		}
		return cond();
	}

	Enemy Make(EnemyType t, int r, int c)
	{
		return game.enemy_manager.enemy[game.enemy_manager.CreateEnemy(game.row_manager.GetPosition(r, c), t, r, c)];
	}

	Projectile Shot(Vector2 at)
	{
		return game.projectile_manager.projectile[game.projectile_manager.CreateProjectile(at, -CrossfireGame.DEGREES_90, ProjectileType.PLAYER_VULCAN, 0)];
	}

	[Fact]
	public void Chapter1WaveFliesInShootsAndFallsToTheShip()
	{
		Chapter1();
		Assert.Equal((GameState.GS_GAMEPLAY, 3, 1), (game.game_state, game.sub_state, game.wave_num));
		Assert.True(Play(() => game.done_spawning, 900, false));
		Enemy[] wave = game.enemy_manager.enemy.Where(e => e.alive).ToArray();
		Assert.NotEmpty(wave);
		// Enemies take their slot before the rows move on in the same frame.
		Assert.All(wave, e => Assert.InRange((game.row_manager.GetPosition(e.row, e.column) - e.position).magnitude, 0f, 3f));
		Assert.True(Play(() => game.projectile_manager.projectile.Any(p => p.alive && p.team == TeamType.ENEMY), 600, false));

		Enemy target = wave.First(e => !e.flipped);
		long score = game.score_total;
		for (int i = 0; i < 600 && target.alive; i++)
		{
			ship.position.x = target.position.x;
			score = game.score_total;
			host.Step();
		}
		Assert.False(target.alive);
		Assert.True(game.score_total - score >= Enemy.SCORE[(int)target.type] * game.ScoreMultiplier());
		Assert.Contains(Enumerable.Range(0, 10), i => game.camera.shake_active[i] && game.camera.shake_type[i] == CameraShakeType.ENEMY_DESTROY);
		Assert.Contains(game.particle_manager.particle, p => p.alive);

		Assert.True(Play(() => game.wave_num == 2 && game.sub_state == 3, 4000, true));
	}

	[Fact]
	public void UfoRaidCrossesTheArenaAndLeavesUnscored()
	{
		Chapter1();
		Assert.True(Play(() => game.done_spawning, 900, false));
		game.spawn_manager.ufo_timer = 0f;
		host.Step();
		Enemy ufo = game.enemy_manager.enemy.Single(e => e.alive && e.row < 0);
		// The ship is on the bottom edge, so the raid comes in at the top, from an edge.
		Assert.Equal(135f, ufo.position.y, 0);
		bool from_left = ufo.position.x < 640f;
		int count = game.enemy_manager.num_enemies;
		ship.position.x = 40f;
		ship.shield_timer = 100f;
		Assert.True(Play(() => !ufo.alive, 900, false));
		Assert.True(from_left ? ufo.position.x > 1280f : ufo.position.x < 0f);
		Assert.Equal(count - 1, game.enemy_manager.num_enemies);
	}

	[Fact]
	public void RowsTurnAtTheirReachAndTurnTheSpinnersWithThem()
	{
		Start();
		RowManager rows = game.row_manager;
		rows.SetRowSettings(20f, 60f, 2f, 2f);
		rows.SetRowMovement(true, false, true, false, false, false);
		// xalt turns odd rows, xmirror turns rows 3-5: row 3 is turned twice.
		Assert.Equal(new float[] { 1, -1, 1, 1, -1, 1 }, rows.row_dir);
		Enemy spinner = Make(EnemyType.MEGASPINNER, 0, 3);
		Vector2 slot = rows.GetPosition(0, 3);
		for (int i = 0; i < 30; i++)
			rows.Update();
		Assert.Equal((60f, -1f, -1f), (rows.row_x[0], rows.row_dir[0], spinner.spin));
		Assert.Equal(slot.x + 60f, rows.GetPosition(0, 3).x, 3);

		// xsplit opens the halves outward; xhalf halves the reach; the accelerator scales the step.
		rows.SetRowMovement(false, true, false, true, false, false);
		rows.accelerator = 2f;
		for (int i = 0; i < 8; i++)
			rows.Update();
		Assert.Equal(30f, rows.row_x[0]);
		Assert.Equal(slot.x - 3 * RowManager.COLUMN_WIDTH - 30f, rows.GetPosition(0, 0).x, 3);
		Assert.Equal(slot.x + 8 * RowManager.COLUMN_WIDTH + 30f, rows.GetPosition(0, 11).x, 3);
	}

	[Fact]
	public void SpawnGroupsLeaveInTurnAndLandOnTheirSlots()
	{
		Start();
		SpawnManager sm = game.spawn_manager;
		game.player_manager.CreatePlayers(CrossfireGame.ARENA_CENTER);
		game.wave_num = 3; // a cyclone wave with no upgrade delay
		sm.spawn_count = 0;
		sm.AddEnemy(EnemyType.BLASTER, 0.5f, 1, 2, false, false);
		sm.AddEnemy(EnemyType.SPREAD, 0.5f, 1, 9, true, false);
		sm.AddEnemy(EnemyType.BLASTER, 0.5f, 2, 4, false, false);
		sm.num_spawns = sm.spawn_count + 1;
		System.Action frames = () => { for (int i = 0; i < 15; i++) { game.row_manager.Update(); sm.Update(); } };
		frames();
		Enemy first = game.enemy_manager.enemy.Single(e => e.alive);
		Assert.False(first.in_formation);
		frames();
		frames();
		Enemy second = game.enemy_manager.enemy.Single(e => e.alive && e.type == EnemyType.SPREAD);
		Assert.True(second.flipped);
		// The third is shot down on the way: its group is done all the same.
		frames();
		frames();
		game.enemy_manager.enemy.Single(e => e.alive && e.row == 2).Destroy(false);
		for (int i = 0; i < 6 && !game.done_spawning; i++)
			frames();
		Assert.True(game.done_spawning);
		Assert.True(first.in_formation && second.in_formation);
		Assert.Equal(game.row_manager.GetPosition(1, 9), second.position);
		Assert.Equal(2, game.enemy_manager.num_enemies);

		// No enemy is made once the ship is dead.
		ship.alive = false;
		sm.spawn_count = 0;
		sm.AddEnemy(EnemyType.BLASTER, 0f, 0, 0, false, false);
		frames();
		Assert.True(sm.spawn_groups[0].done);
		Assert.Equal(2, game.enemy_manager.num_enemies);
	}

	[Fact]
	public void ShotsMeetShieldsReflectorsAndTheBlockerBarThenScore()
	{
		Start();
		game.player_manager.CreatePlayers(CrossfireGame.ARENA_CENTER);
		game.wave_num = 1;
		Enemy e = Make(EnemyType.BLASTER, 1, 3);
		Vector2 front = e.position + Vector2.up * 10f, back = e.position - Vector2.up * 10f;
		Assert.Equal(3f, e.hp);
		Assert.False(e.Hit(Shot(e.position + Vector2.right * 200f), 1f));
		// Shielded: no harm unless the ship's power is on.
		e.super = true;
		Assert.True(e.Hit(Shot(front), 1f));
		Assert.Equal(3f, e.hp);
		ship.power_active = true;
		Assert.True(e.Hit(Shot(front), 1f));
		Assert.Equal(2f, e.hp);
		ship.power_active = e.super = false;
		// A reflector sends a shot at its face back down; a shot at its back does harm.
		e.reflector = true;
		int shots = game.projectile_manager.num_projectiles;
		Assert.True(e.Hit(Shot(front), 1f));
		Assert.Equal((2f, shots + 2), (e.hp, game.projectile_manager.num_projectiles));
		Assert.Contains(game.projectile_manager.projectile, p => p.alive && p.team == TeamType.ENEMY);
		Assert.True(e.Hit(Shot(back), 1f));
		Assert.Equal(1f, e.hp);
		// The blocker's bar catches a shot well away from its body, and the blocker takes the harm.
		Enemy blocker = Make(EnemyType.MEGABLOCKER, 3, 8);
		float hp = blocker.hp;
		Assert.True(blocker.Hit(Shot(blocker.position + Vector2.up * 150f), 1f));
		Assert.Equal(hp - 1f, blocker.hp);

		// The last hit point: the enemy is destroyed, scores double with DOUBLER and counts a kill.
		game.unlocks.unlock_complete[(int)Unlocks.UnlockID.DOUBLER] = true;
		long score = game.score_total;
		int count = game.enemy_manager.num_enemies;
		long kills = game.achievements.achieve_value[4];
		e.Hit(Shot(back), 1f);
		Assert.False(e.alive);
		Assert.Equal(count - 1, game.enemy_manager.num_enemies);
		Assert.Equal(score + 2 * 100 * game.ScoreMultiplier(), game.score_total);
		Assert.Equal(kills + 1, game.achievements.achieve_value[4]);
		Assert.Contains(game.item_manager.item, i => i.alive && i.type == ItemType.ORB);
		// A UFO raider leaves credits too, and a mega enemy a health item.
		game.enemy_manager.enemy[game.enemy_manager.CreateEnemy(new Vector2(300, 135), EnemyType.UFO1, -1, -1)].Destroy(true);
		Make(EnemyType.MEGASPINNER, 4, 2).Destroy(true);
		Assert.Contains(game.item_manager.item, i => i.alive && i.type == ItemType.CREDITS);
		Assert.Contains(game.item_manager.item, i => i.alive && i.type == ItemType.IT_HEALTH);
		// A full item pool cleared at the end of play takes the next drop in its first slot.
		while (game.item_manager.CreateItem(ship.position, ItemType.ORB) > -1) { }
		game.GameplayEnd(false);
		Assert.Equal(0, game.item_manager.CreateItem(ship.position, ItemType.ORB));
		// Once the ship is dead (the game-over sweep) enemies go without scoring.
		score = game.score_total;
		ship.alive = false;
		blocker.Destroy(true);
		Assert.Equal(score, game.score_total);
	}

	[Fact]
	public void BurnerBeamStopsOnTheShipUntilAWarpWipesIt()
	{
		Start();
		game.player_manager.CreatePlayers(CrossfireGame.ARENA_CENTER);
		game.wave_num = 1;
		game.sub_state = 3;
		Enemy burner = Make(EnemyType.BURNER, 2, 5);
		burner.alpha = 1f;
		burner.refire = 0f;
		ship.position.x = burner.position.x;
		int health = ship.health;
		for (int i = 0; i < 10; i++)
			burner.Update();
		Assert.Equal(ship.position.y, burner.beam_hit_pos);
		Assert.True(ship.health < health);
		game.enemy_manager.WarpWipe(ship.position.x, Player.WARP_RANGE);
		burner.Update();
		Assert.True(burner.refire >= 1f);
		Assert.Equal(0f, burner.fire_time);
	}
}
