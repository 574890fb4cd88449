/*
 * Builds enemy waves and runs spawning, UFO timing and row acceleration. SpawnNextWave clears
 * adjust_accel, sends the wave number to one wave method, then subtracts adjust_accel from
 * accel_start and sets the UFO flags. A wave method resets spawn_count, sets row speed and pattern
 * through game.row_manager, queues spawn groups with AddEnemy, and ends by setting accel_start and
 * num_spawns. Update then ticks spawn_groups 0 to num_spawns-1 and reports game.done_spawning. It
 * also rewrites row_manager.accelerator from the enemy count, any time bomb and the difficulty
 * tables, so a wave must be set up before Update relies on num_spawns.
 */
using UnityEngine;

namespace Crossfire
{
	public partial class SpawnManager
	{
		/// <summary>
		/// Lays out blasters on rows 0 to 5 at columns 1-4 and 7-10, with rows 2 and 3 keeping only
		/// columns 1, 4, 7 and 10, and columns 7-10 flipped. Rows 0 and 5 are turbo. Outside hyper
		/// mode those 16 entries are skipped, 24 groups are queued and adjust_accel rises by 16 ×
		/// 0.75 = 12. In hyper mode all 40 are queued.
		/// </summary>
		public void WaveOriginal70()
		{
			// spawn_count must restart at 0 before any AddEnemy call, because AddEnemy writes to
			// spawn_groups[spawn_count] and then increments it.
			this.spawn_count = 0;
			this.SetRowMovementSpeed(2f);
			this.accel_max = 2.5f;
			this.ufo_can_spawn = false;
			this.SetRowMovementPattern(false, false, false, false, false, false);
			this.AddEnemy(EnemyType.BLASTER, 0.1f, 0, 1, false, true);
			this.AddEnemy(EnemyType.BLASTER, 0.1f, 0, 2, false, true);
			this.AddEnemy(EnemyType.BLASTER, 0.1f, 0, 3, false, true);
			this.AddEnemy(EnemyType.BLASTER, 0.1f, 0, 4, false, true);
			this.AddEnemy(EnemyType.BLASTER, 0.1f, 0, 7, true, true);
			this.AddEnemy(EnemyType.BLASTER, 0.1f, 0, 8, true, true);
			this.AddEnemy(EnemyType.BLASTER, 0.1f, 0, 9, true, true);
			this.AddEnemy(EnemyType.BLASTER, 0.1f, 0, 10, true, true);
			this.AddEnemy(EnemyType.BLASTER, 0.1f, 1, 1, false, false);
			this.AddEnemy(EnemyType.BLASTER, 0.1f, 1, 2, false, false);
			this.AddEnemy(EnemyType.BLASTER, 0.1f, 1, 3, false, false);
			this.AddEnemy(EnemyType.BLASTER, 0.1f, 1, 4, false, false);
			this.AddEnemy(EnemyType.BLASTER, 0.1f, 1, 7, true, false);
			this.AddEnemy(EnemyType.BLASTER, 0.1f, 1, 8, true, false);
			this.AddEnemy(EnemyType.BLASTER, 0.1f, 1, 9, true, false);
			this.AddEnemy(EnemyType.BLASTER, 0.1f, 1, 10, true, false);
			this.AddEnemy(EnemyType.BLASTER, 0.1f, 2, 1, false, false);
			this.AddEnemy(EnemyType.BLASTER, 0.1f, 2, 4, false, false);
			this.AddEnemy(EnemyType.BLASTER, 0.1f, 2, 7, true, false);
			this.AddEnemy(EnemyType.BLASTER, 0.1f, 2, 10, true, false);
			this.AddEnemy(EnemyType.BLASTER, 0.1f, 3, 1, false, false);
			this.AddEnemy(EnemyType.BLASTER, 0.1f, 3, 4, false, false);
			this.AddEnemy(EnemyType.BLASTER, 0.1f, 3, 7, true, false);
			this.AddEnemy(EnemyType.BLASTER, 0.1f, 3, 10, true, false);
			this.AddEnemy(EnemyType.BLASTER, 0.1f, 4, 1, false, false);
			this.AddEnemy(EnemyType.BLASTER, 0.1f, 4, 2, false, false);
			this.AddEnemy(EnemyType.BLASTER, 0.1f, 4, 3, false, false);
			this.AddEnemy(EnemyType.BLASTER, 0.1f, 4, 4, false, false);
			this.AddEnemy(EnemyType.BLASTER, 0.1f, 4, 7, true, false);
			this.AddEnemy(EnemyType.BLASTER, 0.1f, 4, 8, true, false);
			this.AddEnemy(EnemyType.BLASTER, 0.1f, 4, 9, true, false);
			this.AddEnemy(EnemyType.BLASTER, 0.1f, 4, 10, true, false);
			this.AddEnemy(EnemyType.BLASTER, 0.1f, 5, 1, false, true);
			this.AddEnemy(EnemyType.BLASTER, 0.1f, 5, 2, false, true);
			this.AddEnemy(EnemyType.BLASTER, 0.1f, 5, 3, false, true);
			this.AddEnemy(EnemyType.BLASTER, 0.1f, 5, 4, false, true);
			this.AddEnemy(EnemyType.BLASTER, 0.1f, 5, 7, true, true);
			this.AddEnemy(EnemyType.BLASTER, 0.1f, 5, 8, true, true);
			this.AddEnemy(EnemyType.BLASTER, 0.1f, 5, 9, true, true);
			this.AddEnemy(EnemyType.BLASTER, 0.1f, 5, 10, true, true);
			// accel_start is assigned after the AddEnemy calls, and turbo skips are counted only
			// in adjust_accel. If adjust_accel is then subtracted, as SpawnNextWave does after its
			// wave methods, the non-hyper case gives 30 - 12 = 18, so Update's ramp starts once
			// fewer than 18 enemies remain.
			this.accel_start = 30f;
			// num_spawns is one more than the groups queued here, so Update also ticks slot
			// spawn_count: 25 slots outside hyper mode and 41 in it. done_spawning needs that slot
			// done as well.
			this.num_spawns = this.spawn_count + 1;
		}

		/// <summary>
		/// Queues no enemies, so spawn_count stays 0, num_spawns is 1 and Update ticks only slot 0
		/// in whatever state it was left. With accel_start 0, Update's test num_enemies &lt; 0
		/// fails for any non-negative count. The accelerator then stays at 1 before scaling, and
		/// the division by accel_start is never reached.
		/// </summary>
		public void WaveOriginal71()
		{
			this.spawn_count = 0;
			// Row speed 1 here against 2 in WaveOriginal70, with the same two fixed leading
			// SetRowSettings values.
			this.SetRowMovementSpeed(1f);
			this.accel_max = 2f;
			this.ufo_can_spawn = false;
			this.SetRowMovementPattern(false, false, false, false, false, false);
			this.accel_start = 0f;
			this.num_spawns = this.spawn_count + 1;
		}

		/// <summary>
		/// Identical in every setting to WaveOriginal71, as are the methods through
		/// WaveOriginal100; each must be edited on its own to make it differ.
		/// </summary>
		public void WaveOriginal72()
		{
			this.spawn_count = 0;
			this.SetRowMovementSpeed(1f);
			this.accel_max = 2f;
			this.ufo_can_spawn = false;
			this.SetRowMovementPattern(false, false, false, false, false, false);
			this.accel_start = 0f;
			this.num_spawns = this.spawn_count + 1;
		}

		public void WaveOriginal73()
		{
			this.spawn_count = 0;
			this.SetRowMovementSpeed(1f);
			this.accel_max = 2f;
			this.ufo_can_spawn = false;
			this.SetRowMovementPattern(false, false, false, false, false, false);
			this.accel_start = 0f;
			this.num_spawns = this.spawn_count + 1;
		}

		public void WaveOriginal74()
		{
			this.spawn_count = 0;
			this.SetRowMovementSpeed(1f);
			this.accel_max = 2f;
			this.ufo_can_spawn = false;
			this.SetRowMovementPattern(false, false, false, false, false, false);
			this.accel_start = 0f;
			this.num_spawns = this.spawn_count + 1;
		}

		public void WaveOriginal75()
		{
			this.spawn_count = 0;
			this.SetRowMovementSpeed(1f);
			this.accel_max = 2f;
			this.ufo_can_spawn = false;
			this.SetRowMovementPattern(false, false, false, false, false, false);
			this.accel_start = 0f;
			this.num_spawns = this.spawn_count + 1;
		}

		public void WaveOriginal76()
		{
			this.spawn_count = 0;
			this.SetRowMovementSpeed(1f);
			this.accel_max = 2f;
			this.ufo_can_spawn = false;
			this.SetRowMovementPattern(false, false, false, false, false, false);
			this.accel_start = 0f;
			this.num_spawns = this.spawn_count + 1;
		}

		public void WaveOriginal77()
		{
			this.spawn_count = 0;
			this.SetRowMovementSpeed(1f);
			this.accel_max = 2f;
			this.ufo_can_spawn = false;
			this.SetRowMovementPattern(false, false, false, false, false, false);
			this.accel_start = 0f;
			this.num_spawns = this.spawn_count + 1;
		}

		public void WaveOriginal78()
		{
			this.spawn_count = 0;
			this.SetRowMovementSpeed(1f);
			this.accel_max = 2f;
			this.ufo_can_spawn = false;
			this.SetRowMovementPattern(false, false, false, false, false, false);
			this.accel_start = 0f;
			this.num_spawns = this.spawn_count + 1;
		}

		public void WaveOriginal79()
		{
			this.spawn_count = 0;
			this.SetRowMovementSpeed(1f);
			this.accel_max = 2f;
			this.ufo_can_spawn = false;
			this.SetRowMovementPattern(false, false, false, false, false, false);
			this.accel_start = 0f;
			this.num_spawns = this.spawn_count + 1;
		}

		public void WaveOriginal80()
		{
			this.spawn_count = 0;
			this.SetRowMovementSpeed(1f);
			this.accel_max = 2f;
			this.ufo_can_spawn = false;
			this.SetRowMovementPattern(false, false, false, false, false, false);
			this.accel_start = 0f;
			this.num_spawns = this.spawn_count + 1;
		}

		public void WaveOriginal81()
		{
			this.spawn_count = 0;
			this.SetRowMovementSpeed(1f);
			this.accel_max = 2f;
			this.ufo_can_spawn = false;
			this.SetRowMovementPattern(false, false, false, false, false, false);
			this.accel_start = 0f;
			this.num_spawns = this.spawn_count + 1;
		}

		public void WaveOriginal82()
		{
			this.spawn_count = 0;
			this.SetRowMovementSpeed(1f);
			this.accel_max = 2f;
			this.ufo_can_spawn = false;
			this.SetRowMovementPattern(false, false, false, false, false, false);
			this.accel_start = 0f;
			this.num_spawns = this.spawn_count + 1;
		}

		public void WaveOriginal83()
		{
			this.spawn_count = 0;
			this.SetRowMovementSpeed(1f);
			this.accel_max = 2f;
			this.ufo_can_spawn = false;
			this.SetRowMovementPattern(false, false, false, false, false, false);
			this.accel_start = 0f;
			this.num_spawns = this.spawn_count + 1;
		}

		public void WaveOriginal84()
		{
			this.spawn_count = 0;
			this.SetRowMovementSpeed(1f);
			this.accel_max = 2f;
			this.ufo_can_spawn = false;
			this.SetRowMovementPattern(false, false, false, false, false, false);
			this.accel_start = 0f;
			this.num_spawns = this.spawn_count + 1;
		}

		public void WaveOriginal85()
		{
			this.spawn_count = 0;
			this.SetRowMovementSpeed(1f);
			this.accel_max = 2f;
			this.ufo_can_spawn = false;
			this.SetRowMovementPattern(false, false, false, false, false, false);
			this.accel_start = 0f;
			this.num_spawns = this.spawn_count + 1;
		}

		public void WaveOriginal86()
		{
			this.spawn_count = 0;
			this.SetRowMovementSpeed(1f);
			this.accel_max = 2f;
			this.ufo_can_spawn = false;
			this.SetRowMovementPattern(false, false, false, false, false, false);
			this.accel_start = 0f;
			this.num_spawns = this.spawn_count + 1;
		}

		public void WaveOriginal87()
		{
			this.spawn_count = 0;
			this.SetRowMovementSpeed(1f);
			this.accel_max = 2f;
			this.ufo_can_spawn = false;
			this.SetRowMovementPattern(false, false, false, false, false, false);
			this.accel_start = 0f;
			this.num_spawns = this.spawn_count + 1;
		}

		public void WaveOriginal88()
		{
			this.spawn_count = 0;
			this.SetRowMovementSpeed(1f);
			this.accel_max = 2f;
			this.ufo_can_spawn = false;
			this.SetRowMovementPattern(false, false, false, false, false, false);
			this.accel_start = 0f;
			this.num_spawns = this.spawn_count + 1;
		}

		public void WaveOriginal89()
		{
			this.spawn_count = 0;
			this.SetRowMovementSpeed(1f);
			this.accel_max = 2f;
			this.ufo_can_spawn = false;
			this.SetRowMovementPattern(false, false, false, false, false, false);
			this.accel_start = 0f;
			this.num_spawns = this.spawn_count + 1;
		}

		public void WaveOriginal90()
		{
			this.spawn_count = 0;
			this.SetRowMovementSpeed(1f);
			this.accel_max = 2f;
			this.ufo_can_spawn = false;
			this.SetRowMovementPattern(false, false, false, false, false, false);
			this.accel_start = 0f;
			this.num_spawns = this.spawn_count + 1;
		}

		public void WaveOriginal91()
		{
			this.spawn_count = 0;
			this.SetRowMovementSpeed(1f);
			this.accel_max = 2f;
			this.ufo_can_spawn = false;
			this.SetRowMovementPattern(false, false, false, false, false, false);
			this.accel_start = 0f;
			this.num_spawns = this.spawn_count + 1;
		}

		public void WaveOriginal92()
		{
			this.spawn_count = 0;
			this.SetRowMovementSpeed(1f);
			this.accel_max = 2f;
			this.ufo_can_spawn = false;
			this.SetRowMovementPattern(false, false, false, false, false, false);
			this.accel_start = 0f;
			this.num_spawns = this.spawn_count + 1;
		}

		public void WaveOriginal93()
		{
			this.spawn_count = 0;
			this.SetRowMovementSpeed(1f);
			this.accel_max = 2f;
			this.ufo_can_spawn = false;
			this.SetRowMovementPattern(false, false, false, false, false, false);
			this.accel_start = 0f;
			this.num_spawns = this.spawn_count + 1;
		}

		public void WaveOriginal94()
		{
			this.spawn_count = 0;
			this.SetRowMovementSpeed(1f);
			this.accel_max = 2f;
			this.ufo_can_spawn = false;
			this.SetRowMovementPattern(false, false, false, false, false, false);
			this.accel_start = 0f;
			this.num_spawns = this.spawn_count + 1;
		}

		public void WaveOriginal95()
		{
			this.spawn_count = 0;
			this.SetRowMovementSpeed(1f);
			this.accel_max = 2f;
			this.ufo_can_spawn = false;
			this.SetRowMovementPattern(false, false, false, false, false, false);
			this.accel_start = 0f;
			this.num_spawns = this.spawn_count + 1;
		}

		public void WaveOriginal96()
		{
			this.spawn_count = 0;
			this.SetRowMovementSpeed(1f);
			this.accel_max = 2f;
			this.ufo_can_spawn = false;
			this.SetRowMovementPattern(false, false, false, false, false, false);
			this.accel_start = 0f;
			this.num_spawns = this.spawn_count + 1;
		}

		public void WaveOriginal97()
		{
			this.spawn_count = 0;
			this.SetRowMovementSpeed(1f);
			this.accel_max = 2f;
			this.ufo_can_spawn = false;
			this.SetRowMovementPattern(false, false, false, false, false, false);
			this.accel_start = 0f;
			this.num_spawns = this.spawn_count + 1;
		}

		public void WaveOriginal98()
		{
			this.spawn_count = 0;
			this.SetRowMovementSpeed(1f);
			this.accel_max = 2f;
			this.ufo_can_spawn = false;
			this.SetRowMovementPattern(false, false, false, false, false, false);
			this.accel_start = 0f;
			this.num_spawns = this.spawn_count + 1;
		}

		public void WaveOriginal99()
		{
			this.spawn_count = 0;
			this.SetRowMovementSpeed(1f);
			this.accel_max = 2f;
			this.ufo_can_spawn = false;
			this.SetRowMovementPattern(false, false, false, false, false, false);
			this.accel_start = 0f;
			this.num_spawns = this.spawn_count + 1;
		}

		public void WaveOriginal100()
		{
			this.spawn_count = 0;
			this.SetRowMovementSpeed(1f);
			this.accel_max = 2f;
			this.ufo_can_spawn = false;
			this.SetRowMovementPattern(false, false, false, false, false, false);
			this.accel_start = 0f;
			this.num_spawns = this.spawn_count + 1;
		}

		/// <summary>
		/// Passes spd as both the third and fourth arguments of row_manager.SetRowSettings; the
		/// first two are fixed at 20 and 60 for every caller of this helper.
		/// </summary>
		public void SetRowMovementSpeed(float spd)
		{
			this.game.row_manager.SetRowSettings(20f, 60f, spd, spd);
		}

		/// <summary>
		/// Forwards the six flags unchanged to row_manager.SetRowMovement; the wave methods here
		/// pass false for all of them.
		/// </summary>
		public void SetRowMovementPattern(bool xmirror, bool xsplit, bool xalt, bool xhalf, bool ymirror, bool yhalf)
		{
			this.game.row_manager.SetRowMovement(xmirror, xsplit, xalt, xhalf, ymirror, yhalf);
		}

		/// <summary>
		/// Queues one spawn group at row r, column c, or skips it. Turbo entries are placed only in
		/// hyper mode, and each skipped one adds 0.75 to adjust_accel, so four skips lower a later
		/// accel_start by 3. Nothing checks spawn_count against the length of spawn_groups, so a
		/// wave must not queue more entries than the array holds.
		/// </summary>
		public void AddEnemy(EnemyType et, float inc, int r, int c, bool flipped, bool turbo)
		{
			if (!turbo || this.game.hyper_mode)
			{
				// Odd wave numbers use IN_CYCLONE and even ones IN_SPIRAL, so wave 7 gets cyclone
				// and wave 8 spiral; every group in one wave shares the pattern.
				SpawnPattern pattern = (this.game.wave_num % 2 != 0) ? SpawnPattern.IN_CYCLONE : SpawnPattern.IN_SPIRAL;
				// The fifth argument is 0.5 when game.UpgradeWave(wave_num) returns true and 0
				// otherwise; r and c are passed twice, filling both pairs of row and column
				// arguments.
				this.spawn_groups[this.spawn_count].Initialize(this.game, et, pattern, SpawnSwoop.SIDE, (!this.game.UpgradeWave(this.game.wave_num)) ? 0f : 0.5f, inc, r, c, r, c);
				// flipped is applied after Initialize, so only a true argument changes the group;
				// false leaves whatever Initialize set.
				if (flipped)
				{
					this.spawn_groups[this.spawn_count].flipped = true;
				}
				this.spawn_count++;
			}
			else if (turbo && !this.game.hyper_mode)
			{
				// Reached only for turbo entries outside hyper mode, because the else-if test is
				// the exact negation of the first; the sum feeds SpawnNextWave's reduction of
				// accel_start.
				this.adjust_accel += 0.75f;
			}
		}

		/// <summary>
		/// Marks all MAX_SPAWN_GROUPS slots done, so slots a later wave does not fill count as
		/// finished when Update ticks them.
		/// </summary>
		public void Reset()
		{
			for (int i = 0; i < SpawnManager.MAX_SPAWN_GROUPS; i++)
			{
				this.spawn_groups[i].done = true;
			}
		}

		/// <summary>
		/// Each call advances one CrossfireGame.FRAMETIME_ACTUAL step, as the time bomb and UFO
		/// timers show. Spawning counts as finished only when every ticked group reports done; with
		/// num_spawns 0 both counts are 0 and done_spawning is set at once. The accelerator is
		/// assigned afresh on every path, so scaling does not compound across calls.
		/// </summary>
		public void Update()
		{
			int done_count = 0;
			for (int i = 0; i < this.num_spawns; i++)
			{
				this.spawn_groups[i].Update();
				if (this.spawn_groups[i].done)
				{
					done_count++;
				}
			}
			if (done_count == this.num_spawns)
			{
				this.game.done_spawning = true;
			}
			else
			{
				this.game.done_spawning = false;
			}
			// UFOs are considered only while game.sub_state is 3; in any other sub-state the UFO
			// countdown does not move.
			if (this.game.sub_state == 3)
			{
				this.MaybeSpawnUFO();
			}
			// A negative dead_acc selects normal play. A value of 0 or more replaces the
			// accelerator outright, skipping the time bomb, the ramp and the difficulty scaling.
			if (this.game.dead_acc < 0f)
			{
				float speed_factor = 1f;
				// The time bomb counts down one frame time per call, clamped at 0. It slows rows
				// to a factor of 0.2 while more than 2 remains, then ramps linearly: 0.2 + 0.4 × 1
				// = 0.6 at 1 left, 0.8 at 0.5, and 1.0 when it reaches 0.
				if (this.game.time_bomb > 0f)
				{
					this.game.time_bomb = Mathf.Max(0f, this.game.time_bomb - CrossfireGame.FRAMETIME_ACTUAL);
					if (this.game.time_bomb > 2f)
					{
						speed_factor = 0.2f;
					}
					else
					{
						speed_factor = 0.2f + 0.4f * (2f - this.game.time_bomb);
					}
					// The filter amount is 1 - 1.25 × factor, giving 0.75 at factor 0.2 and 0.25
					// at factor 0.6; with no time bomb it is set to 0.
					this.game.audio.AdjustMusicFilter(1f - speed_factor * 1.25f, this.game.hyper_mode);
				}
				else
				{
					this.game.audio.AdjustMusicFilter(0f, this.game.hyper_mode);
				}
				if (this.game.done_spawning)
				{
					// The ramp applies only once all groups are done and fewer than accel_start
					// enemies remain, and the (int) cast truncates accel_start, so 18.5 becomes
					// 18. The boost grows as enemies fall: with accel_start 30, accel_max 2.5 and
					// 15 left, the result is 1 + 2.5 × d × 0.5, where d is
					// d_accel_max[difficulty]. An accel_start of 0 or less never passes for a
					// non-negative count, so the division never sees zero.
					if (this.game.enemy_manager.num_enemies < (int)this.accel_start)
					{
						this.game.row_manager.accelerator = 1f + this.accel_max * this.game.d_accel_max[this.game.difficulty] * ((this.accel_start - (float)this.game.enemy_manager.num_enemies) / this.accel_start);
					}
					else
					{
						this.game.row_manager.accelerator = 1f;
					}
				}
				else
				{
					this.game.row_manager.accelerator = 1f;
				}
				// Multiplies the value assigned just above by the time bomb factor and
				// d_accelerator[difficulty]; a ramp of 2.25 with factor 0.2 and a table value of 1
				// gives 0.45.
				this.game.row_manager.accelerator *= speed_factor * this.game.d_accelerator[this.game.difficulty];
			}
			else
			{
				this.game.row_manager.accelerator = this.game.dead_acc;
			}
		}

		/// <summary>
		/// Rearms the UFO countdown with a random value from 20 to 40. Passing true also restores
		/// ufo2_chance to an even 0.5, while false keeps the bias built up by MaybeSpawnUFO.
		/// </summary>
		public void ResetUFO(bool reset_type)
		{
			if (reset_type)
			{
				this.ufo2_chance = 0.5f;
			}
			this.ufo_timer = UnityEngine.Random.Range(20f, 40f);
		}

		public void MaybeSpawnUFO()
		{
			// Nothing happens unless ufo_can_spawn is true and ufo_spawn_wave is false;
			// SpawnNextWave sets both after each wave.
			if (this.ufo_can_spawn && !this.ufo_spawn_wave)
			{
				// The countdown drains at most one frame per call, so an accelerator above 1 does
				// not hurry it. Below 1 it slows in step: an accelerator of 0.5 halves the drain
				// and 0 stops it.
				this.ufo_timer -= CrossfireGame.FRAMETIME_ACTUAL * Mathf.Min(1f, this.game.row_manager.accelerator);
				if (this.ufo_timer <= 0f)
				{
					// Each UFO1 raises ufo2_chance by 0.1 and each UFO2 lowers it by 0.1, clamped to 0-1,
					// so the two kinds tend to alternate.
					if (UnityEngine.Random.Range(0f, 1f) > this.ufo2_chance)
					{
						this.SpawnUFO1();
						this.ufo2_chance = Mathf.Min(this.ufo2_chance + 0.1f, 1f);
					}
					else
					{
						this.SpawnUFO2();
						this.ufo2_chance = Mathf.Max(this.ufo2_chance - 0.1f, 0f);
					}
					// Rearms the timer without resetting ufo2_chance, so the bias carries over to
					// the next UFO.
					this.ResetUFO(false);
				}
			}
		}

		/// <summary>
		/// Picks the side from the player furthest from SCREEN_CENTER. If that player's y exceeds
		/// the centre's y, UFO1 enters unflipped at ARENA_LEFT with y 135; otherwise it enters at
		/// ARENA_RIGHT with y 585 through CreateEnemyFlipped.
		/// </summary>
		public void SpawnUFO1()
		{
			Vector2 v = Vector2.zero;
			if (this.game.FurthestPlayer(CrossfireGame.SCREEN_CENTER).position.y > CrossfireGame.SCREEN_CENTER.y)
			{
				v.y = 135f;
				v.x = CrossfireGame.ARENA_LEFT;
				this.game.enemy_manager.CreateEnemy(v, EnemyType.UFO1, -1, -1);
			}
			else
			{
				v.y = 585f;
				v.x = CrossfireGame.ARENA_RIGHT;
				this.game.enemy_manager.CreateEnemyFlipped(v, EnemyType.UFO1, -1, -1);
			}
		}

		/// <summary>
		/// Mirrors SpawnUFO1 on the x axis: for the same player position UFO2 starts on the
		/// opposite side, at ARENA_RIGHT with y 135 or flipped at ARENA_LEFT with y 585.
		/// </summary>
		public void SpawnUFO2()
		{
			Vector2 v = Vector2.zero;
			if (this.game.FurthestPlayer(CrossfireGame.SCREEN_CENTER).position.y > CrossfireGame.SCREEN_CENTER.y)
			{
				v.y = 135f;
				v.x = CrossfireGame.ARENA_RIGHT;
				this.game.enemy_manager.CreateEnemy(v, EnemyType.UFO2, -1, -1);
			}
			else
			{
				v.y = 585f;
				v.x = CrossfireGame.ARENA_LEFT;
				this.game.enemy_manager.CreateEnemyFlipped(v, EnemyType.UFO2, -1, -1);
			}
		}

		/// <summary>
		/// Prepares the given wave; adjust_accel is cleared first so only this wave's skipped turbo
		/// entries count toward it.
		/// </summary>
		public void SpawnNextWave(int wave)
		{
			this.adjust_accel = 0f;
			// Waves 1-100 call Wave01 to Wave100, and 101-160 call WaveOriginal01 to
			// WaveOriginal60 (wave minus 100). Any other number runs no wave method, leaving
			// spawn_count, num_spawns and accel_start as the previous wave set them.
			switch (wave)
			{
			case 1:
				this.Wave01();
				break;
			case 2:
				this.Wave02();
				break;
			case 3:
				this.Wave03();
				break;
			case 4:
				this.Wave04();
				break;
			case 5:
				this.Wave05();
				break;
			case 6:
				this.Wave06();
				break;
			case 7:
				this.Wave07();
				break;
			case 8:
				this.Wave08();
				break;
			case 9:
				this.Wave09();
				break;
			case 10:
				this.Wave10();
				break;
			case 11:
				this.Wave11();
				break;
			case 12:
				this.Wave12();
				break;
			case 13:
				this.Wave13();
				break;
			case 14:
				this.Wave14();
				break;
			case 15:
				this.Wave15();
				break;
			case 16:
				this.Wave16();
				break;
			case 17:
				this.Wave17();
				break;
			case 18:
				this.Wave18();
				break;
			case 19:
				this.Wave19();
				break;
			case 20:
				this.Wave20();
				break;
			case 21:
				this.Wave21();
				break;
			case 22:
				this.Wave22();
				break;
			case 23:
				this.Wave23();
				break;
			case 24:
				this.Wave24();
				break;
			case 25:
				this.Wave25();
				break;
			case 26:
				this.Wave26();
				break;
			case 27:
				this.Wave27();
				break;
			case 28:
				this.Wave28();
				break;
			case 29:
				this.Wave29();
				break;
			case 30:
				this.Wave30();
				break;
			case 31:
				this.Wave31();
				break;
			case 32:
				this.Wave32();
				break;
			case 33:
				this.Wave33();
				break;
			case 34:
				this.Wave34();
				break;
			case 35:
				this.Wave35();
				break;
			case 36:
				this.Wave36();
				break;
			case 37:
				this.Wave37();
				break;
			case 38:
				this.Wave38();
				break;
			case 39:
				this.Wave39();
				break;
			case 40:
				this.Wave40();
				break;
			case 41:
				this.Wave41();
				break;
			case 42:
				this.Wave42();
				break;
			case 43:
				this.Wave43();
				break;
			case 44:
				this.Wave44();
				break;
			case 45:
				this.Wave45();
				break;
			case 46:
				this.Wave46();
				break;
			case 47:
				this.Wave47();
				break;
			case 48:
				this.Wave48();
				break;
			case 49:
				this.Wave49();
				break;
			case 50:
				this.Wave50();
				break;
			case 51:
				this.Wave51();
				break;
			case 52:
				this.Wave52();
				break;
			case 53:
				this.Wave53();
				break;
			case 54:
				this.Wave54();
				break;
			case 55:
				this.Wave55();
				break;
			case 56:
				this.Wave56();
				break;
			case 57:
				this.Wave57();
				break;
			case 58:
				this.Wave58();
				break;
			case 59:
				this.Wave59();
				break;
			case 60:
				this.Wave60();
				break;
			case 61:
				this.Wave61();
				break;
			case 62:
				this.Wave62();
				break;
			case 63:
				this.Wave63();
				break;
			case 64:
				this.Wave64();
				break;
			case 65:
				this.Wave65();
				break;
			case 66:
				this.Wave66();
				break;
			case 67:
				this.Wave67();
				break;
			case 68:
				this.Wave68();
				break;
			case 69:
				this.Wave69();
				break;
			case 70:
				this.Wave70();
				break;
			case 71:
				this.Wave71();
				break;
			case 72:
				this.Wave72();
				break;
			case 73:
				this.Wave73();
				break;
			case 74:
				this.Wave74();
				break;
			case 75:
				this.Wave75();
				break;
			case 76:
				this.Wave76();
				break;
			case 77:
				this.Wave77();
				break;
			case 78:
				this.Wave78();
				break;
			case 79:
				this.Wave79();
				break;
			case 80:
				this.Wave80();
				break;
			case 81:
				this.Wave81();
				break;
			case 82:
				this.Wave82();
				break;
			case 83:
				this.Wave83();
				break;
			case 84:
				this.Wave84();
				break;
			case 85:
				this.Wave85();
				break;
			case 86:
				this.Wave86();
				break;
			case 87:
				this.Wave87();
				break;
			case 88:
				this.Wave88();
				break;
			case 89:
				this.Wave89();
				break;
			case 90:
				this.Wave90();
				break;
			case 91:
				this.Wave91();
				break;
			case 92:
				this.Wave92();
				break;
			case 93:
				this.Wave93();
				break;
			case 94:
				this.Wave94();
				break;
			case 95:
				this.Wave95();
				break;
			case 96:
				this.Wave96();
				break;
			case 97:
				this.Wave97();
				break;
			case 98:
				this.Wave98();
				break;
			case 99:
				this.Wave99();
				break;
			case 100:
				this.Wave100();
				break;
			case 101:
				this.WaveOriginal01();
				break;
			case 102:
				this.WaveOriginal02();
				break;
			case 103:
				this.WaveOriginal03();
				break;
			case 104:
				this.WaveOriginal04();
				break;
			case 105:
				this.WaveOriginal05();
				break;
			case 106:
				this.WaveOriginal06();
				break;
			case 107:
				this.WaveOriginal07();
				break;
			case 108:
				this.WaveOriginal08();
				break;
			case 109:
				this.WaveOriginal09();
				break;
			case 110:
				this.WaveOriginal10();
				break;
			case 111:
				this.WaveOriginal11();
				break;
			case 112:
				this.WaveOriginal12();
				break;
			case 113:
				this.WaveOriginal13();
				break;
			case 114:
				this.WaveOriginal14();
				break;
			case 115:
				this.WaveOriginal15();
				break;
			case 116:
				this.WaveOriginal16();
				break;
			case 117:
				this.WaveOriginal17();
				break;
			case 118:
				this.WaveOriginal18();
				break;
			case 119:
				this.WaveOriginal19();
				break;
			case 120:
				this.WaveOriginal20();
				break;
			case 121:
				this.WaveOriginal21();
				break;
			case 122:
				this.WaveOriginal22();
				break;
			case 123:
				this.WaveOriginal23();
				break;
			case 124:
				this.WaveOriginal24();
				break;
			case 125:
				this.WaveOriginal25();
				break;
			case 126:
				this.WaveOriginal26();
				break;
			case 127:
				this.WaveOriginal27();
				break;
			case 128:
				this.WaveOriginal28();
				break;
			case 129:
				this.WaveOriginal29();
				break;
			case 130:
				this.WaveOriginal30();
				break;
			case 131:
				this.WaveOriginal31();
				break;
			case 132:
				this.WaveOriginal32();
				break;
			case 133:
				this.WaveOriginal33();
				break;
			case 134:
				this.WaveOriginal34();
				break;
			case 135:
				this.WaveOriginal35();
				break;
			case 136:
				this.WaveOriginal36();
				break;
			case 137:
				this.WaveOriginal37();
				break;
			case 138:
				this.WaveOriginal38();
				break;
			case 139:
				this.WaveOriginal39();
				break;
			case 140:
				this.WaveOriginal40();
				break;
			case 141:
				this.WaveOriginal41();
				break;
			case 142:
				this.WaveOriginal42();
				break;
			case 143:
				this.WaveOriginal43();
				break;
			case 144:
				this.WaveOriginal44();
				break;
			case 145:
				this.WaveOriginal45();
				break;
			case 146:
				this.WaveOriginal46();
				break;
			case 147:
				this.WaveOriginal47();
				break;
			case 148:
				this.WaveOriginal48();
				break;
			case 149:
				this.WaveOriginal49();
				break;
			case 150:
				this.WaveOriginal50();
				break;
			case 151:
				this.WaveOriginal51();
				break;
			case 152:
				this.WaveOriginal52();
				break;
			case 153:
				this.WaveOriginal53();
				break;
			case 154:
				this.WaveOriginal54();
				break;
			case 155:
				this.WaveOriginal55();
				break;
			case 156:
				this.WaveOriginal56();
				break;
			case 157:
				this.WaveOriginal57();
				break;
			case 158:
				this.WaveOriginal58();
				break;
			case 159:
				this.WaveOriginal59();
				break;
			case 160:
				this.WaveOriginal60();
				break;
			}
			// Must follow the wave method, because wave methods assign accel_start outright near
			// their end and would overwrite an earlier reduction.
			this.accel_start -= this.adjust_accel;
			// Runs after the wave method, so it replaces any ufo_can_spawn value the wave
			// assigned: UFOs are allowed outside hyper mode and barred in it.
			if (!this.game.hyper_mode)
			{
				this.ufo_can_spawn = true;
			}
			else
			{
				this.ufo_can_spawn = false;
			}
			// The UFO countdown itself is not rearmed here; it keeps counting from where it stood.
			this.ufo_spawn_wave = false;
		}
	}
}
