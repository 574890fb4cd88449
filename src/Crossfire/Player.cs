using UnityEngine;

namespace Crossfire
{
	/// <summary>
	/// The player's ship. PlayerManager builds one up front and Create brings it to life at the
	/// start of play; upgrade holds a level 0..4 for each of the MAX_UPGRADES slots.
	/// The ship rides the bottom edge of the arena facing up, or the top edge facing down once
	/// flipped; a warp carries it across. It fires by itself while a wave is played.
	/// </summary>
	public class Player : EntityBase
	{
		/// <summary>
		/// Body alpha while hurt, indexed by damage_flash % 6.
		/// </summary>
		public static float[] DAMAGE_FLASH = { 1f, 0.75f, 0.4f, 0.15f, 0.4f, 0.75f };
		public static float PLAYER_SIDE_BUFFER = CrossfireGame.TILE_SIZE;
		/// <summary>
		/// Input smoothing weights for the new and the old position; they always sum to 1.
		/// </summary>
		public static float quick_in = 0.15f, quick_out = 0.85f;

		/// <summary>
		/// y of the unflipped ship; the flipped one sits at its mirror (FlipPosition), 90.
		/// </summary>
		public const float PLAYER_Y = CrossfireGame.ARENA_BOTTOM - 45f;
		public const float WARP_TIME = 0.25f;
		/// <summary>
		/// Enemy burners and (with WARP WIPE) enemy shots within this many pixels across of the
		/// ship are wiped when it warps.
		/// </summary>
		public const float WARP_RANGE = 60f;
		public const float SPLASH_RANGE = 80f;

		/// <summary>
		/// Boost slots: the left column arms the ship, the right one builds it.
		/// </summary>
		public const int U_VULCAN_RATE = 0, U_VULCAN_POWER = 1, U_VULCAN_SPREAD = 2, U_MISSILE_RATE = 3, U_MISSILE_POWER = 4;
		public const int U_SPEED = 5, U_HULL = 6, U_SHIELD = 7, U_METER = 8, U_SUPER = 9;

		// sound cues
		public const int SND_WARP = 10, SND_HIT = 11, SND_SHIELD = 12, SND_SUPER = 13, SND_SUPER_FULL = 14, SND_HEAL = 15, SND_DIE = 16;

		public int[] upgrade;
		public string[] upgrade_string;
		public int upgrade_points;

		public int health;
		public int damage_flash;
		public float shield_timer;
		public bool warping;
		public bool power_active;

		public int segments_full;
		public int super_segments;
		public float orb_meter;

		public float alpha;
		public float pulse_out;
		public Color color, color0, color_back;
		public Vector2 scale;
		public bool draw_flipped;
		public bool flipped;

		public float player_mouse;
		public float mouse_percent;

		public int saved_health;
		public float warp_timer, power_timer, heal_glow;
		public float vulcan_refire, missile_refire;
		public float velocity;
		/// <summary>
		/// Slider percent and finger x where a relative (DYNAMIC) touch began.
		/// </summary>
		float touch_start_percent, touch_start_x;

		public Player(CrossfireGame g)
		{
			game = g;
			upgrade = new int[CrossfireGame.MAX_UPGRADES];
			upgrade_string = new string[] { "VULCAN RATE", "VULCAN POWER", "VULCAN SPREAD", "MISSILE RATE", "MISSILE POWER",
				"SHIP SPEED", "HULL", "SHIELD", "SUPER METER", "SUPER POWER" };
		}

		/// <summary>
		/// Places the ship on the bottom row under pos.x, whole and unflipped. A new run
		/// (game.new_upgrades, set by the wave select) clears the boosts and the meter; otherwise
		/// both carry over. Either way the points are topped up to what the wave is worth
		/// (GetUpgradePoints) less what the boosts hold, so a new chapter brings its base.
		/// </summary>
		public void Create(Vector2 pos, int i)
		{
			entity_num = i;
			position = new Vector2(pos.x, PLAYER_Y);
			alive = true;
			flipped = draw_flipped = warping = power_active = false;
			size = 20f;
			scale = Vector2.one * 36f;
			alpha = 0f;
			velocity = shield_timer = warp_timer = power_timer = heal_glow = vulcan_refire = missile_refire = 0f;
			damage_flash = 0;
			if (game.new_upgrades)
			{
				for (int k = 0; k < upgrade.Length; k++)
					upgrade[k] = 0;
				upgrade_points = 0;
				orb_meter = 0f;
				segments_full = 0;
			}
			upgrade_points = Mathf.Max(upgrade_points, game.GetUpgradePoints() - UpgradeSpent());
			health = saved_health = GetHealthMax();
			color = HSBColor.ConvertToColor(0.55f, 0.5f, 1f);
			color0 = HSBColor.ConvertToColor(0.5f, 0.8f, 1f);
			color_back = HSBColor.ConvertToColor(0.6f, 0.9f, 0.4f);
			if (!game.ui_manager[1].TypeExists(UIElementType.POWER_METER))
				game.ui_manager[1].CreateUIElement(game.FlipPosition(position), 5000, UIElementType.POWER_METER);
		}

		/// <summary>
		/// The ship blows up; PlayerManager.Killed then ends the run.
		/// </summary>
		public void Destroy()
		{
			alive = false;
			warping = power_active = false;
			game.particle_manager.CreateParticleStreaks(EnemyManager.EXP_PARTICLES3, position, 35f, 180, game.extra_gfx, 0f, scale * 0.4f, Vector2.one * -0.25f, 2, 9, 0.5f, 0.6f, 0.3f, 1.2f, 0.6f, 1f, 1.5f);
			game.camera.PlayShake(CameraShakeType.BIG_EXPLOSION, 1.5f, false);
			game.audio.PlayCue(SND_DIE, position);
		}

		public void Update()
		{
			float dt = CrossfireGame.FRAMETIME_ACTUAL;
			alpha = Mathf.Min(1f, alpha + dt * 2f);
			if (damage_flash > 0)
				damage_flash--;
			shield_timer = Mathf.Max(0f, shield_timer - dt);
			heal_glow = Mathf.Max(0f, heal_glow - dt);
			pulse_out = game.pulse_out + heal_glow * 5f;
			super_segments = 3 + upgrade[U_METER] / 2;

			if (warping)
				UpdateWarp();
			// Only the played wave and the wave-complete pause take input; the victory screens
			// leave the ship where it is.
			if (game.sub_state != 3 && game.sub_state != 4)
				return;
			Move();
			bool warp = game.PressedWarp();
			bool super = game.PressedSuperFire();
			if (warp && !warping)
				Warp();
			if (super && segments_full > 0 && !power_active)
				SuperFire();
			if (power_active)
			{
				power_timer -= dt;
				power_active = power_timer > 0f;
			}
			if (game.PressingFire() && !warping)
				Fire();
		}

		/// <summary>
		/// Touch steers along the slider: its ends, buttons_center 0 and 1 (UpdateDynamicSlider,
		/// TOUCH_RANGE wide at TOUCH_OFFSET), stand for the arena's sides; with a DYNAMIC slider
		/// the finger moves the ship from where it was. Buttons and tilt push a velocity that
		/// quick_in/quick_out smooth.
		/// </summary>
		void Move()
		{
			float left = PLAYER_SIDE_BUFFER, right = CrossfireGame.ARENA_WIDTH - PLAYER_SIDE_BUFFER;
			float top_speed = 10f + 1.5f * upgrade[U_SPEED];
			if (game.touch_movement)
			{
				if (!game.touch.active)
					return;
				float start = game.buttons_center[0].x, width = game.buttons_center[1].x - start;
				float x = game.mouse_position.x;
				if (game.touch_relative)
				{
					if (game.touch.frames <= 1)
					{
						touch_start_percent = Mathf.Clamp01((position.x - left) / (right - left));
						touch_start_x = x;
					}
					mouse_percent = touch_start_percent + (x - touch_start_x) / width;
				}
				else
					mouse_percent = (x - start) / width;
				player_mouse = Mathf.Lerp(left, right, mouse_percent);
				velocity = Mathf.Clamp(player_mouse - position.x, -top_speed * 3f, top_speed * 3f);
			}
			else
			{
				float d = game.PressingDirection();
				if (game.tilt_movement)
					d = Mathf.Sign(d) * Mathf.Clamp01((Mathf.Abs(d) - game.TILT_DEADZONE) / (game.TILT_RANGE - game.TILT_DEADZONE));
				velocity = velocity * quick_out + d * top_speed * quick_in;
			}
			position.x = Mathf.Clamp(position.x + velocity * CrossfireGame.FRAMETIME_RATIO, left, right);
		}

		/// <summary>
		/// Crosses to the other edge: enemies near the ship's column react, burners there stop
		/// and, with WARP WIPE, enemy shots there vanish.
		/// </summary>
		void Warp()
		{
			FakeWarp();
			game.enemy_manager.WarpWipe(position.x, WARP_RANGE);
			game.enemy_manager.PlayerWarp(this);
			if (game.unlocks.unlock_complete[(int)Unlocks.UnlockID.WARP_WIPE])
				game.projectile_manager.WarpWipe(position.x, WARP_RANGE);
			game.achievements.AchieveAdd(0);
		}

		/// <summary>
		/// The warp's look and travel only: the ship crosses to the other edge in WARP_TIME.
		/// </summary>
		public void FakeWarp()
		{
			warping = true;
			warp_timer = 0f;
			if (game.sound_warp++ == 0)
				game.audio.PlayCue(SND_WARP, position);
		}

		void UpdateWarp()
		{
			warp_timer += CrossfireGame.FRAMETIME_ACTUAL;
			float t = Mathf.Clamp01(warp_timer / WARP_TIME);
			float from = flipped ? CrossfireGame.ARENA_CENTER.y * 2 - PLAYER_Y : PLAYER_Y;
			position.y = Mathf.Lerp(from, CrossfireGame.ARENA_CENTER.y * 2 - from, t);
			draw_flipped = flipped != (t >= 0.5f);
			if (t >= 1f)
			{
				warping = false;
				flipped = draw_flipped;
			}
		}

		/// <summary>
		/// Spends one full segment of the meter on a stream of shots that get through shields.
		/// </summary>
		void SuperFire()
		{
			segments_full--;
			power_active = true;
			power_timer = game.d_player_super[game.difficulty] * (1f + 0.25f * upgrade[U_SUPER]);
			game.used_super = 1;
			game.ach_no_antishield = false;
			game.audio.PlayCue(SND_SUPER, position);
		}

		/// <summary>
		/// The vulcan fires up to three streams (one more with EXTRA SHOT), missiles join from
		/// the first MISSILE RATE level; under super a fan of shots, wide with SUPER BLAST, comes
		/// every third frame.
		/// </summary>
		void Fire()
		{
			float ahead = flipped ? CrossfireGame.DEGREES_90 : -CrossfireGame.DEGREES_90;
			Vector2 nose = position + Vector2.up * (flipped ? 20f : -20f);
			float r = CrossfireGame.FRAMETIME_RATIO;
			vulcan_refire -= r;
			if (vulcan_refire <= 0f)
			{
				vulcan_refire += power_active ? 3f : 10f - upgrade[U_VULCAN_RATE];
				int streams = 1 + (upgrade[U_VULCAN_SPREAD] + 1) / 2 + (game.unlocks.unlock_complete[(int)Unlocks.UnlockID.EXTRA_SHOT] ? 1 : 0);
				float fan = power_active ? (game.unlocks.unlock_complete[(int)Unlocks.UnlockID.SUPER_BLAST] ? CrossfireGame.DEGREES_15 : CrossfireGame.DEGREES_1 * 4f) : 0f;
				if (power_active)
					streams = game.unlocks.unlock_complete[(int)Unlocks.UnlockID.SUPER_BLAST] ? 7 : 3;
				for (int k = 0; k < streams; k++)
				{
					float side = k - (streams - 1) * 0.5f;
					game.projectile_manager.CreateProjectile(nose + Vector2.right * side * 12f, ahead + side * fan, ProjectileType.PLAYER_VULCAN, entity_num);
				}
				game.rainbow_shots_cycle = (game.rainbow_shots_cycle + 0.03f) % 1f;
			}
			if (upgrade[U_MISSILE_RATE] > 0)
			{
				missile_refire -= r;
				if (missile_refire <= 0f)
				{
					missile_refire += 60f - 10f * upgrade[U_MISSILE_RATE];
					for (int k = -1; k <= 1; k += 2)
						game.projectile_manager.CreateProjectile(position + Vector2.right * k * 24f, ahead, ProjectileType.PLAYER_MISSILE, entity_num);
				}
			}
		}

		/// <summary>
		/// One enemy shot's worth of harm (d_damage, at least 1 health). Nothing while warping,
		/// still flashing from the last hit, or behind a shield. A hit spoils the perfect wave,
		/// clears enemy shots close by, and at no health left destroys the ship.
		/// </summary>
		public void Hit()
		{
			if (!alive || warping || damage_flash > 0 || game.cheat_inv)
				return;
			if (shield_timer > 0f)
			{
				if (game.sound_shield++ == 0)
					game.audio.PlayCue(SND_SHIELD, position);
				return;
			}
			health -= Mathf.Max(1, Mathf.RoundToInt(game.d_damage[game.difficulty]));
			game.hit_count++;
			damage_flash = game.d_player_flash[game.difficulty] + 10 * upgrade[U_SHIELD];
			game.camera.PlayShake(CameraShakeType.PLAYER_HIT, 1f, true);
			game.projectile_manager.PlayerSplash(position, SPLASH_RANGE, false);
			if (game.sound_hit++ == 0)
				game.audio.PlayCue(SND_HIT, position);
			if (health <= 0)
				Destroy();
		}

		/// <summary>
		/// Gems fill the meter; each whole unit fills a segment until all super_segments are full.
		/// </summary>
		public void AddOrb(float v)
		{
			orb_meter += v * (1f + 0.25f * upgrade[U_METER]);
			while (orb_meter >= 1f && segments_full < super_segments)
			{
				orb_meter -= 1f;
				segments_full++;
				if (game.sound_super_full++ == 0)
					game.audio.PlayCue(SND_SUPER_FULL, position);
			}
			if (segments_full >= super_segments)
				orb_meter = 0f;
		}

		/// <summary>
		/// Brings health back to what SaveHealth kept, within the current maximum.
		/// </summary>
		public void UpdateHealth()
		{
			health = Mathf.Min(saved_health, GetHealthMax());
		}

		public void SaveHealth()
		{
			saved_health = health;
		}

		/// <summary>
		/// The difficulty's health plus one per HULL level.
		/// </summary>
		public int GetHealthMax()
		{
			return game.d_player_health[game.difficulty] + upgrade[U_HULL];
		}

		public void PlayHeal()
		{
			heal_glow = 0.5f;
			game.audio.PlayCue(SND_HEAL, position);
		}

		/// <summary>
		/// Shield time of a shield powerup: 6 s and 2 more per SHIELD level.
		/// </summary>
		public float ShieldTime()
		{
			return 6f + 2f * upgrade[U_SHIELD];
		}

		/// <summary>
		/// Buys the next level of slot when the points cover it.
		/// </summary>
		public bool UpgradeAdd(int slot)
		{
			if (upgrade[slot] >= game.MaxUpgrade() || upgrade_points < UpgradeCostLevel(slot, upgrade[slot]))
				return false;
			upgrade_points -= UpgradeCostLevel(slot, upgrade[slot]);
			upgrade[slot]++;
			return true;
		}

		/// <summary>
		/// Sells the top level of slot back at its price.
		/// </summary>
		public bool UpgradeRemove(int slot)
		{
			if (upgrade[slot] <= 0)
				return false;
			upgrade[slot]--;
			upgrade_points += UpgradeCostLevel(slot, upgrade[slot]);
			return true;
		}

		/// <summary>
		/// Price of raising slot from level to level + 1: better boosts cost more, 3, 3, 4, 4.
		/// </summary>
		public int UpgradeCostLevel(int slot, int level)
		{
			return 3 + level / 2;
		}

		/// <summary>
		/// Price of all levels of slot up to and including level.
		/// </summary>
		public int TotalCost(int slot, int level)
		{
			int cost = 0;
			for (int i = 0; i <= level; i++)
				cost += UpgradeCostLevel(slot, i);
			return cost;
		}

		/// <summary>
		/// Points held in boosts, what removing every level would give back.
		/// </summary>
		public int UpgradeSpent()
		{
			int spent = 0;
			for (int i = 0; i < upgrade.Length; i++)
				spent += TotalCost(i, upgrade[i] - 1);
			return spent;
		}
	}
}
