using System;
using System.IO;
using System.Linq;
using Crossfire;
using Xunit;

/// <summary>The 160 waves of SpawnManager.SpawnNextWave, as the game's own spawn manager lays them out.</summary>
public class WaveTests
{
	static readonly EnemyType[] megas = { EnemyType.MEGABURNER, EnemyType.MEGASHIELD, EnemyType.MEGASPINNER, EnemyType.MEGABLOCKER };

	/// <summary>The game as GameManager builds it in the main scene.</summary>
	static CrossfireGame Game()
	{
		Host host = new Host(Directory.CreateTempSubdirectory("waves").FullName, TextWriter.Null);
		for (int i = 0; i < 600 && host.game == null; i++)
			host.Step();
		return host.game;
	}

	/// <summary>
	/// Spawns wave w the way gameplay state 2 does (with the player made in state 0), runs the spawn
	/// groups until they are done, then one enemy update to raise the shields.
	/// </summary>
	static Enemy[] Spawn(CrossfireGame game, int w, bool hyper)
	{
		game.difficulty = hyper ? 1 : 0;
		game.player_manager.CreatePlayers(CrossfireGame.ARENA_CENTER);
		game.enemy_manager.DestroyAll();
		game.wave_num = w;
		game.hyper_mode = hyper;
		game.spawn_manager.SpawnNextWave(w);
		game.done_spawning = false;
		for (int i = 0; i < 1200 && !game.done_spawning; i++)
		{
			game.row_manager.Update();
			game.spawn_manager.Update();
		}
		game.enemy_manager.Update();
		return game.enemy_manager.enemy.Where(e => e.alive).ToArray();
	}

	[Fact]
	public void EveryWaveSpawnsWithinThePool()
	{
		CrossfireGame game = Game();
		SpawnManager sm = game.spawn_manager;
		for (int w = 1; w <= 160; w++)
		{
			foreach (bool hyper in new[] { false, true })
			{
				game.wave_num = w;
				game.hyper_mode = hyper;
				sm.SpawnNextWave(w);
				Assert.InRange(sm.spawn_count, 1, SpawnManager.MAX_SPAWN_GROUPS - 1);
				Assert.Equal(sm.spawn_count + 1, sm.num_spawns);
			}
		}
	}

	[Fact]
	public void SpecialWavesHaveWhatTheirChecksExpect()
	{
		CrossfireGame game = Game();
		// Wave 3 reminds to warp: enemies face both ways.
		Assert.Equal(2, Spawn(game, 3, false).Select(e => e.flipped).Distinct().Count());
		// Wave 7's "DESTROY THE GENERATOR" popup counts shielded enemies.
		Assert.Contains(Spawn(game, 7, false), e => e.super);
		for (int w = 1; w <= 160; w++)
		{
			foreach (bool hyper in new[] { false, true })
			{
				Enemy[] enemies = Spawn(game, w, hyper);
				Assert.NotEmpty(enemies);
				if (game.FinalWave(w))
					Assert.Contains(enemies, e => megas.Contains(e.type));
				if (game.BonusWave(w))
					Assert.All(enemies, e => Assert.Equal(EnemyType.BLASTER, e.type));
				// Players respawn and power-ups drop at ARENA_CENTER on these waves.
				if (game.UpgradeWave(w) || game.PowerupWave(w))
					Assert.DoesNotContain(enemies, e => e.column == 5 || e.column == 6);
				// Shot down with the two UFO raiders, they count toward DESTROY EVERY ENEMY TYPE.
				game.spawn_manager.SpawnUFO1();
				game.spawn_manager.SpawnUFO2();
				foreach (Enemy e in game.enemy_manager.enemy.Where(e => e.alive))
					e.Destroy(true);
			}
		}
		Assert.True(game.achievements.achieve_complete[3]);
	}
}
