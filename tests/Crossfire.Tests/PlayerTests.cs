using System.Globalization;
using System.IO;
using System.Linq;
using Crossfire;
using UnityEngine;
using Xunit;

/// <summary>The ship, its shots and the pickups, in chapter 1 as a player reaches it.</summary>
public class PlayerTests
{
	Host host;
	CrossfireGame game;
	Player ship;

	/// <summary>From the start: PLAY, chapter 1, START, the story, the movement tutorial; wave 1 is on.</summary>
	void Chapter1()
	{
		UnityEngine.Random.seed = 5;
		host = Boot.ToMainMenu();
		game = host.game;
		ship = game.player_manager.player[0];
		Boot.ToChapter1(host);
	}

	/// <summary>A tap or a hold of n frames on a point of the 1280 x 720 menu space (origin top left).</summary>
	void Tap(Rect r) { Touch(new Vector2(r.x + r.width / 2, r.y + r.height / 2), 0); }
	void Touch(Vector2 p, int n)
	{
		host.Play(string.Format(CultureInfo.InvariantCulture, n > 0 ? "touch {0} {1} {2}" : "tap {0} {1}", p.x, 720 - p.y, n));
	}

	/// <summary>The touch slider's finger x for an arena x.</summary>
	float SliderX(float x)
	{
		float a = game.buttons_center[0].x, b = game.buttons_center[1].x;
		return a + (b - a) * (x - Player.PLAYER_SIDE_BUFFER) / (1280 - 2 * Player.PLAYER_SIDE_BUFFER);
	}

	[Fact]
	public void ShipMovesByEachControlType()
	{
		Chapter1();
		Assert.Equal((GameState.GS_GAMEPLAY, 3, false), (game.game_state, game.sub_state, game.paused));
		Assert.Equal(new Vector2(640, Player.PLAYER_Y), ship.position);
		// TOUCH: the finger's place on the slider is the ship's place in the arena.
		Touch(new Vector2(SliderX(300), 600), 20);
		Assert.Equal(300f, ship.position.x, 0);
		// BUTTONS: holding RIGHT pushes the ship right, smoothed by quick_in.
		game.SetControlType(CrossfireGame.MoveInputType.BUTTONS);
		Touch(game.buttons_center[1], 30);
		Assert.InRange(ship.position.x, 450f, 800f);
		// TILT: past the deadzone the tilt steers; LandscapeLeft tilted +y goes right.
		game.SetControlType(CrossfireGame.MoveInputType.TILT);
		float x = ship.position.x;
		host.Play("tilt 0 0.3 0");
		host.Step(30);
		host.Play("tilt 0 0 0");
		Assert.True(ship.position.x > x + 100f);
	}

	[Fact]
	public void AutoFireDestroysEnemiesAndTheShipCollectsTheirGems()
	{
		Chapter1();
		int killed = 0;
		for (int s = 0; s < 40 && game.sub_state == 3; s++)
		{
			Enemy target = game.enemy_manager.enemy.Where(e => e.alive && e.position.y > 100).OrderBy(e => e.position.y).LastOrDefault();
			int before = game.enemy_manager.num_enemies;
			Touch(new Vector2(SliderX(target == null ? 640 : target.position.x), 600), 60);
			killed += Mathf.Max(0, before - game.enemy_manager.num_enemies);
		}
		Assert.True(killed > 3, killed + " " + game.sub_state + " " + game.paused + " " + game.score_total);
		Assert.True(game.score_total > 300);
		Assert.True(game.achievements.achieve_value[1] > 0);
		Assert.True(ship.orb_meter > 0 || ship.segments_full > 0);
	}

	[Fact]
	public void EnemyFireWearsTheHullDownAndTheLastHitEndsTheRun()
	{
		Chapter1();
		int health = ship.health;
		for (int i = 0; i < 60 * 60 && ship.alive; i++)
			host.Step();
		host.Step();
		Assert.False(ship.alive);
		Assert.True(game.hit_count >= health / Mathf.RoundToInt(game.d_damage[game.difficulty]));
		Assert.Equal(5, game.sub_state);
		host.Step(150);
		Assert.Equal(7, game.sub_state);
	}

	[Fact]
	public void WarpCrossesToTheTopAndWipesShotsInItsColumn()
	{
		Chapter1();
		game.unlocks.unlock_complete[(int)Unlocks.UnlockID.WARP_WIPE] = true;
		game.SetControlType(CrossfireGame.MoveInputType.BUTTONS);
		int shot = game.projectile_manager.CreateEnemyProjectile(ship.position - Vector2.up * 200, 0f, false, 0f, 0f, 0f, 1f, 0f);
		Tap(game.buttons[(int)CrossfireGame.ButtonList.WARP]);
		Assert.True(ship.warping);
		Assert.False(game.projectile_manager.projectile[shot].alive);
		host.Step(20);
		Assert.Equal((false, true, 90f), (ship.warping, ship.flipped, ship.position.y));
		Assert.Equal(1, game.achievements.achieve_value[0]);
	}

	[Fact]
	public void AFullMeterBuysSuperFireThroughShields()
	{
		Chapter1();
		game.SetControlType(CrossfireGame.MoveInputType.BUTTONS);
		game.item_manager.CreateItem(ship.position, ItemType.POWERUP_ORB);
		host.Step();
		Assert.Equal(ship.super_segments, ship.segments_full);
		Assert.True(game.achievements.items_collected[(int)ItemType.POWERUP_ORB]);
		host.Play("tap 640 360"); // the superfire tutorial the first full segment brings up
		host.Step(70);
		host.Play("tap 640 360");
		Tap(game.buttons[(int)CrossfireGame.ButtonList.SUPER]);
		Assert.Equal((true, ship.super_segments - 1, 1, false), (ship.power_active, ship.segments_full, game.used_super, game.ach_no_antishield));
		Enemy shielded = game.enemy_manager.enemy.First(e => e.alive);
		shielded.super = true;
		float hp = shielded.hp;
		int n = game.projectile_manager.CreateProjectile(shielded.position, 0f, ProjectileType.PLAYER_VULCAN, 0);
		game.projectile_manager.projectile[n].CollideWithThings();
		Assert.True(shielded.hp < hp);
		host.Step(60 * 7);
		Assert.False(ship.power_active);
	}

	[Fact]
	public void BoostsCostMoreAtHigherLevelsAndSellBackAtCost()
	{
		Chapter1();
		Player p = ship;
		for (int k = 0; k < p.upgrade.Length; k++)
			while (p.UpgradeRemove(k)) { }
		Assert.Equal(0, p.UpgradeSpent());
		p.upgrade_points = 16;
		Assert.Equal(new[] { 3, 3, 4, 4 }, Enumerable.Range(0, 4).Select(l => p.UpgradeCostLevel(Player.U_HULL, l)));
		Assert.Equal(14, p.TotalCost(Player.U_HULL, 3));
		int max = p.GetHealthMax();
		Assert.True(p.UpgradeAdd(Player.U_HULL) && p.UpgradeAdd(Player.U_HULL) && p.UpgradeAdd(Player.U_HULL) && p.UpgradeAdd(Player.U_HULL));
		Assert.False(p.UpgradeAdd(Player.U_HULL)); // at the top level
		Assert.Equal((2, 14, max + 4), (p.upgrade_points, p.UpgradeSpent(), p.GetHealthMax()));
		Assert.False(p.UpgradeAdd(Player.U_SPEED)); // 2 points do not buy a 3-point level
		Assert.True(p.UpgradeRemove(Player.U_HULL));
		Assert.Equal((6, 3), (p.upgrade_points, p.upgrade[Player.U_HULL]));
		// A temporary boost that lapses takes back the top levels it paid for.
		p.upgrade_points = 0;
		game.temp_upgrade_value = 0;
		int allowed = game.GetUpgradePoints();
		while (p.UpgradeSpent() <= allowed)
		{
			p.upgrade_points = 99;
			p.UpgradeAdd(Enumerable.Range(0, p.upgrade.Length).First(k => p.upgrade[k] < 4));
		}
		game.FixUpgradeOverage();
		Assert.Equal(allowed, p.UpgradeSpent() + p.upgrade_points);
		// The ship of the next chapter keeps its boosts and gets that chapter's base on top.
		game.wave_num = 101;
		game.player_manager.CreatePlayers(CrossfireGame.ARENA_CENTER);
		Assert.Equal(game.GetUpgradePoints(101), p.UpgradeSpent() + p.upgrade_points);
		Assert.True(game.GetUpgradePoints(101) > allowed);
	}

	[Fact]
	public void ShieldsFlashesAndWarpsKeepHitsOff()
	{
		Chapter1();
		Player p = ship;
		int h = p.health;
		game.hit_count = p.damage_flash = 0;
		p.shield_timer = 1f;
		p.Hit();
		Assert.Equal((h, 0), (p.health, game.hit_count));
		p.shield_timer = 0f;
		p.Hit();
		p.Hit(); // still flashing from the first
		Assert.Equal((h - 1, 1), (p.health, game.hit_count));
		Assert.Equal(game.d_player_flash[game.difficulty], p.damage_flash);
		p.damage_flash = 0;
		p.warping = true;
		p.Hit();
		p.warping = false;
		game.difficulty = 2; // ACE hits for 2
		p.Hit();
		Assert.Equal(h - 3, p.health);
	}

	[Fact]
	public void ShotsLandOnlyOnWhatTheyTouchAndFreeTheirSlotOffTheArena()
	{
		Chapter1();
		ProjectileManager pm = game.projectile_manager;
		int h = ship.health;
		ship.damage_flash = 0;
		int near = pm.CreateEnemyProjectile(ship.position + Vector2.right * (ship.size + 6f), 0f, false, 0f, 0f, 0f, 1f, 0f);
		int far = pm.CreateEnemyProjectile(ship.position + Vector2.right * (ship.size + 8f), 0f, false, 0f, 0f, 0f, 1f, 0f);
		pm.projectile[far].CollideWithThings();
		Assert.True(pm.projectile[far].alive);
		pm.projectile[near].CollideWithThings();
		// the hit splashes the shots around the ship away
		Assert.Equal((false, false, h - 1), (pm.projectile[near].alive, pm.projectile[far].alive, ship.health));
		int count = pm.num_projectiles;
		int up = pm.CreateProjectile(new Vector2(-20, 600), 0f, ProjectileType.PLAYER_VULCAN, 0);
		pm.projectile[up].CollideWithBordersDie();
		Assert.Equal((false, count), (pm.projectile[up].alive, pm.num_projectiles));
	}

	[Fact]
	public void PickupsGiveWhatTheyNameAndMissedOnesFadeAway()
	{
		Chapter1();
		ItemManager im = game.item_manager;
		Player p = ship;
		p.health = p.GetHealthMax() - 1;
		foreach (ItemType t in new[] { ItemType.IT_HEALTH, ItemType.IT_HEALTH, ItemType.POWERUP_SHIELD, ItemType.POWERUP_BOMB })
			im.item[im.CreateItem(p.position, t)].CollideWithPlayers();
		Assert.Equal(p.GetHealthMax(), p.health); // the second heal is capped
		Assert.Equal(p.ShieldTime(), p.shield_timer);
		Assert.Equal(Item.TIME_BOMB, game.time_bomb);
		Assert.Equal(2, game.achievements.achieve_value[2]);
		long score = game.score_total, gems = game.achievements.achieve_value[1];
		p.orb_meter = 0f;
		im.item[im.CreateItem(p.position, ItemType.ORB)].CollideWithPlayers();
		Assert.Equal((score + Item.GEM_SCORE, game.d_orb_value[game.difficulty]), (game.score_total, p.orb_meter));
		// An orb dropped behind the ship (DropOrb's kind) flies to the far edge and is lost.
		int n = im.CreateItem(new Vector2(1000, 360), ItemType.ORB);
		im.item[n].flipped = !im.item[n].flipped;
		for (int i = 0; i < 400 && im.item[n].alive; i++)
			im.Update();
		Assert.False(im.item[n].alive);
		Assert.Equal(gems + 1, game.achievements.achieve_value[1]);
	}
}
