using UnityEngine;

namespace Crossfire
{
	/// <summary>
	/// One enemy of EnemyManager's pool. Formation enemies sit at a row and column of the
	/// RowManager grid; UFOs are created with row and column -1. An enemy faces down the arena
	/// (+y), or up when flipped, and fires only at players on the side it faces.
	/// </summary>
	public class Enemy : EntityBase
	{
		// Per EnemyType, in the enum's order: BLASTER, BURNER, MEGABURNER, SPREAD, SUPERVISOR,
		// MEGASHIELD, MEGASPINNER, MEGABLOCKER, UFO1, UFO2.
		/// <summary>
		/// Hit points before the chapter's GetEnemyHPWorldMod; one basic player shot takes one.
		/// </summary>
		public static readonly float[] HP = { 3, 5, 24, 5, 10, 30, 24, 36, 12, 18 };
		public static readonly int[] SCORE = { 100, 150, 500, 150, 250, 600, 500, 600, 1000, 1500 };
		public static readonly float[] HUE = { 0.55f, 0.03f, 0.03f, 0.8f, 0.3f, 0.3f, 0.12f, 0.65f, 0.45f, 0.9f };
		/// <summary>
		/// Frames between shots (burners: between beams) before d_enemy_shots; 0 never fires.
		/// </summary>
		public static readonly float[] REFIRE = { 150, 300, 360, 220, 0, 200, 45, 0, 90, 120 };
		public static readonly int[] TEXTURE = { 38, 39, 31, 40, 41, 32, 33, 34, 42, 52 };

		// sound cues
		public const int SND_SPAWN = 2, SND_MEGA_SPAWN = 3, SND_HIT = 4, SND_SHIELD = 5, SND_DEFLECT = 6;
		public const int SND_EXPLODE = 7, SND_BIG_EXPLODE = 8, SND_BURNER = 9;

		public const float UFO_SPEED = 3f;

		public EnemyType type;
		public int row, column;
		public bool flipped;
		public bool mega;
		public bool reflector;
		public bool super;

		public float alpha;
		public Vector2 scale;
		public int texture_index;
		public float flash;
		public float super_fade;
		public float pulse_out;
		/// <summary>
		/// Countdown in frames to the next shot.
		/// </summary>
		public float refire;
		public float fire_time;
		/// <summary>
		/// Y where a burner's beam ends.
		/// </summary>
		public float beam_hit_pos;
		public float c_hue, c_offset, c_saturation, c_value;

		public float hp;
		/// <summary>
		/// False while a SpawnGroup flies the enemy in; it then holds still and does not fire.
		/// </summary>
		public bool in_formation;
		/// <summary>
		/// Seconds since Create; drives the pulses and the UFO's bob.
		/// </summary>
		public float timer;
		/// <summary>
		/// Spin direction of a megaspinner, reversed by RowFlip.
		/// </summary>
		public float spin;
		public float ufo_y;

		public Enemy(CrossfireGame g)
		{
			game = g;
		}

		/// <summary>
		/// Mega types are twice the size; in hyper mode every formation enemy but the shield makers
		/// carries reflectors (SpawnGroup takes them off enemies facing up). UFOs head for the far
		/// side from the edge they start at.
		/// </summary>
		public void Create(Vector2 pos, int index, EnemyType et, int r, int c)
		{
			int t = (int)et;
			position = pos;
			entity_num = index;
			type = et;
			row = r;
			column = c;
			flipped = false;
			alive = true;
			mega = et == EnemyType.MEGABURNER || et == EnemyType.MEGASHIELD || et == EnemyType.MEGASPINNER || et == EnemyType.MEGABLOCKER;
			reflector = game.hyper_mode && r >= 0 && et != EnemyType.SUPERVISOR && et != EnemyType.MEGASHIELD;
			super = false;
			super_fade = flash = pulse_out = fire_time = alpha = timer = 0f;
			in_formation = true;
			scale = Vector2.one * (mega ? 44f : 22f);
			size = mega ? 40f : 20f;
			texture_index = TEXTURE[t];
			c_hue = HUE[t];
			c_offset = Random.Range(-0.03f, 0.03f);
			c_saturation = 0.7f;
			c_value = 0.9f;
			hp = HP[t] * game.GetEnemyHPWorldMod();
			// The first shot comes at a random point of the first period, so a row does not fire
			// as one.
			refire = REFIRE[t] * Random.Range(0.5f, 1.5f);
			beam_hit_pos = CrossfireGame.ARENA_BOTTOM;
			rotation = CrossfireGame.DEGREES_90;
			spin = 1f;
			ufo_y = pos.y;
			direction = pos.x < CrossfireGame.ARENA_CENTER.x ? Vector2.right : -Vector2.right;
			speed = r < 0 ? UFO_SPEED : 0f;
			if ((mega ? game.sound_mega_spawn++ : game.sound_spawn++) == 0)
				game.audio.PlayCue(mega ? SND_MEGA_SPAWN : SND_SPAWN, pos);
		}

		public void Update()
		{
			timer += CrossfireGame.FRAMETIME_ACTUAL;
			alpha = Mathf.Min(1f, alpha + CrossfireGame.FRAMETIME_ACTUAL * 1.5f);
			flash = Mathf.Max(0f, flash - CrossfireGame.FRAMETIME_ACTUAL * 4f);
			super_fade = super ? Mathf.Min(1f, super_fade + CrossfireGame.FRAMETIME_ACTUAL * 3f) : Mathf.Max(0f, super_fade - CrossfireGame.FRAMETIME_ACTUAL * 3f);
			pulse_out = 0.5f + 0.5f * Mathf.Sin(timer * 4f);
			if (row < 0)
			{
				// UFOs cross at the rows' pace but never faster than UFO_SPEED, and leave unscored.
				position.x += direction.x * speed * CrossfireGame.FRAMETIME_RATIO * Mathf.Min(1f, game.row_manager.accelerator);
				position.y = ufo_y + Mathf.Sin(timer * 3f) * 12f;
				if (position.x < -80f || position.x > CrossfireGame.ARENA_WIDTH + 80f)
				{
					Destroy(false);
					return;
				}
			}
			else if (in_formation)
			{
				position = game.row_manager.GetPosition(row, column);
			}
			if (type == EnemyType.MEGASPINNER)
				rotation = (rotation + spin * 0.04f * CrossfireGame.FRAMETIME_RATIO * game.row_manager.accelerator) % CrossfireGame.DEGREES_360;
			else
				rotation = flipped ? CrossfireGame.DEGREES_270 : CrossfireGame.DEGREES_90;
			if (type == EnemyType.MEGABLOCKER)
				fire_time = 0.5f + 0.5f * Mathf.Sin(timer * 2f);
			Fire();
		}

		/// <summary>
		/// Counts refire down while the enemy is in place and the wave is being played. Burners
		/// charge and then hold a beam; the others fire when it runs out, unless the players are
		/// behind them (spinners and UFOs fire regardless).
		/// </summary>
		void Fire()
		{
			int t = (int)type;
			if (REFIRE[t] <= 0f || !in_formation || alpha < 1f || game.sub_state != 3 || game.player_manager.Killed())
				return;
			refire -= CrossfireGame.FRAMETIME_RATIO * game.d_enemy_shots[game.difficulty];
			if (type == EnemyType.BURNER || type == EnemyType.MEGABURNER)
			{
				if (refire >= 1f)
				{
					fire_time = 0f;
					return;
				}
				refire = 0f;
				if (fire_time == 0f)
				{
					game.camera.PlayShake(CameraShakeType.LASER, mega ? 1f : 0.5f, true);
					game.audio.PlayCue(SND_BURNER, position);
				}
				fire_time += CrossfireGame.FRAMETIME_ACTUAL;
				Beam();
				if (fire_time > (mega ? 2.5f : 1.5f))
				{
					refire = REFIRE[t] * Random.Range(0.8f, 1.2f);
					fire_time = 0f;
				}
				return;
			}
			if (refire > 0f)
				return;
			refire = REFIRE[t] * Random.Range(0.75f, 1.25f);
			Vector2 target = game.ClosestPlayerPosition(position);
			if (row >= 0 && type != EnemyType.MEGASPINNER && (flipped ? target.y > position.y : target.y < position.y))
				return;
			float front = flipped ? -CrossfireGame.DEGREES_90 : CrossfireGame.DEGREES_90;
			float aim = Mathf.Atan2(target.y - position.y, target.x - position.x);
			switch (type)
			{
				case EnemyType.SPREAD:
					for (int k = -2; k <= 2; k++)
						Shoot(front + k * CrossfireGame.DEGREES_15, true, 4f);
					break;
				case EnemyType.MEGASPINNER:
					for (int k = 0; k < 4; k++)
						Shoot(rotation + k * CrossfireGame.DEGREES_90, true, 3.5f);
					break;
				case EnemyType.MEGASHIELD:
				case EnemyType.UFO2:
					for (int k = -1; k <= 1; k++)
						Shoot(aim + k * CrossfireGame.DEGREES_15, type == EnemyType.UFO2, 4.5f);
					break;
				case EnemyType.UFO1:
					Shoot(aim, false, 6f);
					break;
				default:
					// Blasters aim, but no further than 45 degrees off straight ahead.
					float off = Mathf.Atan2(Mathf.Sin(aim - front), Mathf.Cos(aim - front));
					Shoot(front + Mathf.Clamp(off, -CrossfireGame.DEGREES_45, CrossfireGame.DEGREES_45), false, 5f);
					break;
			}
		}

		/// <summary>
		/// rot is the heading in radians (0 along +x, DEGREES_90 down the arena), spd pixels per frame.
		/// </summary>
		void Shoot(float rot, bool reduced, float spd)
		{
			Vector2 from = position + new Vector2(Mathf.Cos(rot), Mathf.Sin(rot)) * (size * 0.5f);
			game.projectile_manager.CreateEnemyProjectile(from, rot, reduced, spd, c_hue, 0f, c_saturation, 0.1f);
		}

		/// <summary>
		/// Once the beam is at full width it ends on the first player it meets, who is hurt;
		/// otherwise it reaches the edge of the arena it faces.
		/// </summary>
		void Beam()
		{
			beam_hit_pos = flipped ? CrossfireGame.ARENA_TOP : CrossfireGame.ARENA_BOTTOM;
			if (fire_time <= 0.1f)
				return;
			for (int i = 0; i < game.player_manager.num_players; i++)
			{
				Player p = game.player_manager.player[i];
				if (!p.alive || p.warping || Mathf.Abs(p.position.x - position.x) > scale.x * 0.8f + p.size)
					continue;
				if (flipped ? (p.position.y < position.y && p.position.y > beam_hit_pos) : (p.position.y > position.y && p.position.y < beam_hit_pos))
				{
					beam_hit_pos = p.position.y;
					p.Hit();
				}
			}
		}

		/// <summary>
		/// A player running into an enemy is hurt and blows up a small one; behind a shield the
		/// player takes nothing and any enemy blows up.
		/// </summary>
		public void CollideWithPlayers()
		{
			if (!alive || alpha < 1f)
				return;
			for (int i = 0; i < game.player_manager.num_players; i++)
			{
				Player p = game.player_manager.player[i];
				if (!p.alive || p.warping || (p.position - position).sqrMagnitude >= (size + p.size) * (size + p.size))
					continue;
				p.Hit();
				if (p.shield_timer > 0f || !mega)
				{
					Destroy(true);
					return;
				}
			}
		}

		/// <summary>
		/// A player's shot touching the enemy does damage and flashes it; true when the shot is
		/// spent. The blocker's bar (as drawn) catches shots for it, a shielded (super) enemy shrugs them
		/// off unless a player's power is active, and a reflector sends a shot at its face back as a
		/// reduced enemy shot. At no hit points left the enemy is destroyed.
		/// </summary>
		public bool Hit(Projectile shot, float damage)
		{
			if (!alive)
				return false;
			Vector2 d = shot.position - position;
			// Outside the body only the blocker's bar (as drawn) takes a shot, and the blocker takes its damage.
			if (d.sqrMagnitude >= (size + shot.size) * (size + shot.size) &&
				!(type == EnemyType.MEGABLOCKER && Mathf.Abs(d.x) < 45f + shot.size && Mathf.Abs(d.y) < 220f + fire_time * 80f))
				return false;
			if (super && !game.player_manager.player[0].power_active)
			{
				flash = 0.5f;
				if (game.sound_shield++ == 0)
					game.audio.PlayCue(SND_SHIELD, position);
				return true;
			}
			if (reflector && super_fade < 1f && (flipped ? d.y < 0f : d.y > 0f))
			{
				game.projectile_manager.CreateEnemyProjectile(shot.position, Mathf.Atan2(d.y, -d.x * 0.5f), true, 4f, c_hue, 0f, c_saturation, 0.1f);
				if (game.sound_deflect++ == 0)
					game.audio.PlayCue(SND_DEFLECT, position);
				return true;
			}
			hp -= damage;
			flash = 1f;
			if (game.sound_hit++ == 0)
				game.audio.PlayCue(SND_HIT, position);
			if (hp <= 0f)
				Destroy(true);
			return true;
		}

		/// <summary>
		/// Frees the slot. With explode it bursts into particles, shakes the camera and, while a
		/// player lives, scores (double with the DOUBLER unlock), drops gems and counts toward the
		/// enemy achievements: 4 all kills, 3 each kind, 5 kills under the player's power, 6 kills in
		/// one time-bomb slowdown.
		/// </summary>
		public void Destroy(bool explode)
		{
			if (!alive)
				return;
			alive = false;
			game.enemy_manager.num_enemies--;
			if (!explode)
				return;
			bool big = mega || row < 0;
			int n = mega ? EnemyManager.EXP_PARTICLES3 : (big || type == EnemyType.SUPERVISOR ? EnemyManager.EXP_PARTICLES2 : EnemyManager.EXP_PARTICLES1);
			int m = mega ? EnemyManager.EXT_PARTICLES3 : (big || type == EnemyType.SUPERVISOR ? EnemyManager.EXT_PARTICLES2 : EnemyManager.EXT_PARTICLES1);
			// Past three explosions in a frame each gets half the particles.
			if (game.enemy_manager.exp_count++ >= 3)
			{
				n /= 2;
				m /= 2;
			}
			game.particle_manager.CreateParticleStreaks(n, position, big ? 30f : 20f, 180, game.extra_gfx, 0f, scale * 0.4f, Vector2.one * -0.25f, 2, 9, c_hue - 0.05f, c_hue + 0.05f, 0.16f, 0.8f, c_saturation, 1f, 1.5f);
			if (game.extra_gfx > 0)
				game.particle_manager.CreateParticleStreaks(m, position, big ? 40f : 28f, 180, game.extra_gfx, 0f, scale * 0.25f, Vector2.one * -0.2f, 2, 9, 0.1f, 0.18f, 0.16f, 0.8f, 0.3f, 1f, 1.5f);
			game.camera.PlayShake(big ? CameraShakeType.BIG_EXPLOSION : CameraShakeType.ENEMY_DESTROY, mega ? 1f : 0.5f, true);
			if (game.sound_small_explode++ < 2)
				game.audio.PlayCue(big ? SND_BIG_EXPLODE : SND_EXPLODE, position);
			if (game.player_manager.Killed())
				return;
			game.AddScore(SCORE[(int)type] * (game.unlocks.unlock_complete[(int)Unlocks.UnlockID.DOUBLER] ? 2 : 1));
			for (int i = (row < 0 ? 5 : (mega ? 3 : 1)); i > 0; i--)
				Drop(ItemType.ORB);
			// A UFO raider leaves credits too, and a mega enemy a health item.
			if (row < 0 || mega)
				Drop(row < 0 ? ItemType.CREDITS : ItemType.IT_HEALTH);
			game.achievements.AchieveAdd(4);
			// Each type counts once, and once more in DARK as type + 10, where the two UFO raiders are one.
			game.achievements.AchieveVariety(3, Mathf.Min((int)type + (game.hyper_mode ? 10 : 0), TracerData.ENEMY_ID_NUM - 1));
			if (game.player_manager.player[0].power_active)
				game.achievements.AchieveAdd(5);
			if (game.time_bomb > 0f)
				game.achievements.AchieveMax(6, ++game.ach_slowdown_kills);
			else
				game.ach_slowdown_kills = 0;
		}

		/// <summary>
		/// An item about the enemy, heading for the side it faces.
		/// </summary>
		void Drop(ItemType it)
		{
			int n = game.item_manager.CreateItem(position + new Vector2(Random.Range(-size, size), Random.Range(-size, size)), it, row, column);
			if (n > -1)
				game.item_manager.item[n].flipped = flipped;
		}

		/// <summary>
		/// The rows have turned back: a megaspinner turns its spin with them.
		/// </summary>
		public void RowFlip()
		{
			spin = -spin;
		}

		/// <summary>
		/// A player warped: enemies within 150 pixels across of where it went flash and hold their
		/// next shot for at least 20 frames (burners are stopped by EnemyManager.WarpWipe instead).
		/// </summary>
		public void WarpReact(Player p)
		{
			if (Mathf.Abs(p.position.x - position.x) >= 150f)
				return;
			flash = 1f;
			if (type != EnemyType.BURNER && type != EnemyType.MEGABURNER)
				refire = Mathf.Max(20f, refire);
		}
	}
}
