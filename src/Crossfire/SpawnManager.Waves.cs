/*
 * Builds every enemy formation from a fixed script of three steps that must run in this order.
 * BeginWave zeroes spawn_count, sets row speed, accel_max and the six row-movement flags, and
 * turns off ufo_can_spawn. Then Mirror or Megas calls add enemies through AddEnemy in left-right
 * pairs at columns c and 11 - c. EndWave stores accel_start and sets num_spawns from the
 * spawn_count that the adds left behind. Facing decides which copies in a pair are flipped. Row
 * speed rises by a step every five waves inside a chapter and starts lower again at the next
 * chapter.
 */
namespace Crossfire
{
	/// <summary>
	/// Wave builders reached from SpawnNextWave: Wave01..Wave100 for waves 1-100 and
	/// WaveOriginal01..WaveOriginal60 for waves 101-160. Each chapter (GetModeNum) gets harder
	/// wave by wave: faster rows, more and tougher enemies, busier row movement, and in DARK mode
	/// turbo rows on top. Waves on multiples of 5 plus 1 (upgrade and power-up waves) keep columns
	/// 5-6 empty, so the players respawned and the power-up dropped at ARENA_CENTER are clear of
	/// the formation. Bonus waves are blasters only; final waves bring the chapter's mega enemies.
	/// </summary>
	public partial class SpawnManager
	{
		/// <summary>
		/// How a block's enemies face: NORMAL none flipped, FLIPPED all, SPLIT the columns right of
		/// the gap (6-10) flipped as in WaveOriginal70, ROWS the odd rows flipped.
		/// </summary>
		enum Facing
		{
			/// <summary>
			/// Leaves both copies of every pair unflipped; only the first two waves use the
			/// whole-block choices NORMAL or FLIPPED.
			/// </summary>
			NORMAL,
			FLIPPED,
			/// <summary>
			/// Flips only the 11 - c copy. Every call here keeps c at 5 or less, so that copy
			/// always lands in columns 6-10 and the left half stays unflipped.
			/// </summary>
			SPLIT,
			/// <summary>
			/// Tested with r % 2 == 1, so rows 1, 3 and 5 flip on both sides and rows 0, 2 and 4 do
			/// not. The column plays no part in the test.
			/// </summary>
			ROWS
		}

		/// <summary>
		/// The first half of every wave, as in WaveOriginal70: clears the count, sets the row speed,
		/// accel_max and the row movement pattern.
		/// </summary>
		void BeginWave(float speed, float max, bool xmirror, bool xsplit, bool xalt, bool xhalf, bool ymirror, bool yhalf)
		{
			// Zeroed first because EndWave derives num_spawns from this counter. A wave that
			// skipped BeginWave would carry over the previous wave's count.
			this.spawn_count = 0;
			// Every wave passes a speed below the max on the next line. For example, Wave01 gives
			// 1 and 1.5, and Wave100 gives 2.75 and 3.15.
			this.SetRowMovementSpeed(speed);
			this.accel_max = max;
			// Reset at the start of every wave so a value set earlier does not carry into the new
			// formation. No builder in this file sets it back to true.
			this.ufo_can_spawn = false;
			// The call receives the flags in the same order as BeginWave's parameters. The
			// builders use only six combinations: all false; xalt alone; xmirror alone; xmirror
			// with xsplit; xalt with xhalf and yhalf; and xmirror with xsplit and ymirror.
			this.SetRowMovementPattern(xmirror, xsplit, xalt, xhalf, ymirror, yhalf);
		}

		/// <summary>
		/// Adds et at rows r1-r2, columns c1-c2 (every step-th) and their mirror columns 11 - c,
		/// with the spawn spacing WaveOriginal70 uses.
		/// </summary>
		void Mirror(EnemyType et, int r1, int r2, int c1, int c2, int step, Facing f, bool turbo)
		{
			// Rows run from r1 to r2 inclusive. A call with r1 greater than r2 adds nothing, and
			// every call here passes r1 no greater than r2.
			for (int r = r1; r <= r2; r++)
			{
				// The column loop steps by step from c1 and stops once c passes c2, so c2 need not
				// be reached. For example, c1 = 4, c2 = 5, step 2 visits only c = 4, giving
				// columns 4 and 7. Supervisor calls are the ones that pass step 2.
				for (int c = c1; c <= c2; c += step)
				{
					// The left copy flips only for FLIPPED, or for ROWS on an odd row; SPLIT
					// leaves it unflipped. The 0.1f is the same for every enemy in the file.
					this.AddEnemy(et, 0.1f, r, c, f == Facing.FLIPPED || (f == Facing.ROWS && r % 2 == 1), turbo);
					// Because c is at most 5, 11 - c is at least 6, so the pair never lands on the
					// same column. The calls go row by row, left copy then mirror: rows 2-3 with c
					// 3-4 add (2,3), (2,8), (2,4), (2,7), (3,3), (3,8), (3,4), (3,7).
					this.AddEnemy(et, 0.1f, r, 11 - c, f == Facing.FLIPPED || f == Facing.SPLIT || (f == Facing.ROWS && r % 2 == 1), turbo);
				}
			}
		}

		/// <summary>
		/// Two kinds of mega enemy in row r: a at column c, b two columns further out, and their
		/// mirrors, leaving a free column between the big ones.
		/// </summary>
		void Megas(EnemyType a, EnemyType b, int r, int c, Facing f)
		{
			// Puts the first kind at c and 11 - c. With c = 4 that is columns 4 and 7, the inner
			// pair.
			this.Mirror(a, r, r, c, c, 1, f, false);
			// Puts the second kind at c - 2 and 13 - c. With c = 4 that is columns 2 and 9,
			// leaving 3 and 8 free between the big ones and 5-6 free in the middle. With c = 3 the
			// pairs fall on 3, 8, 1 and 10. Mega enemies are never turbo.
			this.Mirror(b, r, r, c - 2, c - 2, 1, f, false);
		}

		/// <summary>
		/// The last half of every wave: accel_start, then num_spawns once every AddEnemy is done.
		/// </summary>
		void EndWave(float start)
		{
			// Each wave passes its own value, from 5 in the first waves up to 34 in Wave99. Bonus
			// and final waves usually pass larger values than the waves around them.
			this.accel_start = start;
			// Taken as one more than spawn_count after the last add. That makes this call the
			// final step: an AddEnemy placed after it would not be counted in num_spawns.
			this.num_spawns = this.spawn_count + 1;
		}

		// CHAPTER 1: waves 1-30

		/// <summary>
		/// First wave: two rows of blasters, all facing one way.
		/// </summary>
		public void Wave01()
		{
			// All six movement flags are false in waves 1-5, so these rows move only at the base
			// speed 1 with accel_max 1.5.
			this.BeginWave(1f, 1.5f, false, false, false, false, false, false);
			// Rows 2-3 at columns 3-4 and their mirrors 7-8: 2 rows × 2 columns × 2 sides = 8
			// blasters, none flipped.
			this.Mirror(EnemyType.BLASTER, 2, 3, 3, 4, 1, Facing.NORMAL, false);
			this.EndWave(5f);
		}

		/// <summary>
		/// All facing the other way, so the warp (tutorial on waves 1-2) pays.
		/// </summary>
		public void Wave02()
		{
			this.BeginWave(1f, 1.5f, false, false, false, false, false, false);
			// Columns 4-5 mirror to 7-6, so the two halves meet in the centre: 8 blasters in
			// columns 4-7, every one flipped.
			this.Mirror(EnemyType.BLASTER, 2, 3, 4, 5, 1, Facing.FLIPPED, false);
			this.EndWave(5f);
		}

		/// <summary>
		/// Both facings: the "WARP TO COLLECT GEMS" reminder of wave 3.
		/// </summary>
		public void Wave03()
		{
			this.BeginWave(1f, 1.5f, false, false, false, false, false, false);
			// SPLIT flips the copies at columns 6 and 7, so each row has two enemies facing one
			// way and two the other.
			this.Mirror(EnemyType.BLASTER, 2, 3, 4, 5, 1, Facing.SPLIT, false);
			// The first turbo row. It sits above the block and adds 4 blasters, for 12 in all.
			this.Mirror(EnemyType.BLASTER, 1, 1, 4, 5, 1, Facing.SPLIT, true);
			this.EndWave(8f);
		}

		/// <summary>
		/// The first spreads.
		/// </summary>
		public void Wave04()
		{
			this.BeginWave(1f, 1.5f, false, false, false, false, false, false);
			// Under ROWS, this spread row is even (row 2), so it faces normally while rows 1 and 3
			// below it both flip.
			this.Mirror(EnemyType.SPREAD, 2, 2, 4, 5, 1, Facing.ROWS, false);
			this.Mirror(EnemyType.BLASTER, 3, 3, 4, 5, 1, Facing.ROWS, false);
			// Row 1 is odd, so the turbo blasters flip on both sides. The total is 4 + 4 + 4 = 12.
			this.Mirror(EnemyType.BLASTER, 1, 1, 4, 5, 1, Facing.ROWS, true);
			this.EndWave(8f);
		}

		/// <summary>
		/// Three columns per side on rows 2-3 make 12 blasters, and the turbo row 1 adds 6, for 18.
		/// The accel_start of 11 is higher than the 8 used for waves 3-4.
		/// </summary>
		public void Wave05()
		{
			this.BeginWave(1f, 1.5f, false, false, false, false, false, false);
			this.Mirror(EnemyType.BLASTER, 2, 3, 3, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BLASTER, 1, 1, 3, 5, 1, Facing.SPLIT, true);
			this.EndWave(11f);
		}

		public void Wave06()
		{
			// The speed steps from 1 to 1.1 and the max from 1.5 to 1.6, and xalt is turned on;
			// waves 6-10 all share these values.
			this.BeginWave(1.1f, 1.6f, false, false, true, false, false, false);
			// Columns 2-4 mirror to 9-7, so columns 5 and 6 stay empty here. Three rows of 6 give
			// 18 enemies.
			this.Mirror(EnemyType.SPREAD, 2, 2, 2, 4, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BLASTER, 3, 3, 2, 4, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BLASTER, 1, 1, 2, 4, 1, Facing.SPLIT, true);
			this.EndWave(11f);
		}

		/// <summary>
		/// The first generator: supervisors shield their neighbours, which the "DESTROY THE
		/// GENERATOR" popup of wave 7 counts.
		/// </summary>
		public void Wave07()
		{
			this.BeginWave(1.1f, 1.6f, false, false, true, false, false, false);
			this.Mirror(EnemyType.BLASTER, 1, 1, 4, 5, 1, Facing.SPLIT, false);
			// c1 = c2 = 5 gives one pair, at columns 5 and 6. SPLIT flips column 6, so the two
			// supervisors face away from each other.
			this.Mirror(EnemyType.SUPERVISOR, 2, 2, 5, 5, 2, Facing.SPLIT, false);
			this.Mirror(EnemyType.BLASTER, 3, 3, 4, 5, 1, Facing.SPLIT, false);
			// Row 0 takes the turbo blasters. The wave totals 4 + 2 + 4 + 4 = 14, and accel_start
			// drops to 9.
			this.Mirror(EnemyType.BLASTER, 0, 0, 4, 5, 1, Facing.SPLIT, true);
			this.EndWave(9f);
		}

		public void Wave08()
		{
			this.BeginWave(1.1f, 1.6f, false, false, true, false, false, false);
			// ROWS again: spreads in row 2 face normally, and the blasters in rows 3 and 1 flip.
			this.Mirror(EnemyType.SPREAD, 2, 2, 3, 5, 1, Facing.ROWS, false);
			this.Mirror(EnemyType.BLASTER, 3, 3, 3, 5, 1, Facing.ROWS, false);
			this.Mirror(EnemyType.BLASTER, 1, 1, 3, 5, 1, Facing.ROWS, true);
			this.EndWave(11f);
		}

		public void Wave09()
		{
			this.BeginWave(1.1f, 1.6f, false, false, true, false, false, false);
			// Rows 2-3 over four columns per side give 16 blasters, and the turbo row adds 8, for
			// 24. The accel_start rises to 15.
			this.Mirror(EnemyType.BLASTER, 2, 3, 2, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BLASTER, 1, 1, 2, 5, 1, Facing.SPLIT, true);
			this.EndWave(15f);
		}

		/// <summary>
		/// Bonus wave: a wide block of blasters only, before the gem drop.
		/// </summary>
		public void Wave10()
		{
			this.BeginWave(1.1f, 1.6f, false, false, true, false, false, false);
			// Rows 2-4 at columns 2-5 and 6-9: 3 × 4 × 2 = 24 blasters. Only row 3 is flipped, and
			// there is no turbo row.
			this.Mirror(EnemyType.BLASTER, 2, 4, 2, 5, 1, Facing.ROWS, false);
			this.EndWave(15f);
		}

		public void Wave11()
		{
			// Speed 1.2 and max 1.7, and the flags switch from xalt to xmirror alone. Columns 1-4
			// mirror to 10-7, keeping 5-6 free.
			this.BeginWave(1.2f, 1.7f, true, false, false, false, false, false);
			this.Mirror(EnemyType.BLASTER, 2, 3, 1, 4, 1, Facing.SPLIT, false);
			// The turbo row now carries spreads rather than blasters. The total is 16 + 8 = 24.
			this.Mirror(EnemyType.SPREAD, 1, 1, 1, 4, 1, Facing.SPLIT, true);
			this.EndWave(15f);
		}

		/// <summary>
		/// The first burners.
		/// </summary>
		public void Wave12()
		{
			this.BeginWave(1.2f, 1.7f, true, false, false, false, false, false);
			// The burner row is even, so it faces normally; the blasters in row 3 and the turbo
			// spreads in row 1 flip.
			this.Mirror(EnemyType.BURNER, 2, 2, 2, 5, 1, Facing.ROWS, false);
			this.Mirror(EnemyType.BLASTER, 3, 3, 2, 5, 1, Facing.ROWS, false);
			this.Mirror(EnemyType.SPREAD, 1, 1, 2, 5, 1, Facing.ROWS, true);
			this.EndWave(15f);
		}

		public void Wave13()
		{
			this.BeginWave(1.2f, 1.7f, true, false, false, false, false, false);
			this.Mirror(EnemyType.SPREAD, 1, 1, 3, 5, 1, Facing.SPLIT, false);
			// The range 4..5 with step 2 takes only c = 4, so the supervisors sit at 4 and 7 and
			// leave columns 5-6 to the spreads. The wave has 20 enemies.
			this.Mirror(EnemyType.SUPERVISOR, 2, 2, 4, 5, 2, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 3, 3, 3, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 0, 0, 3, 5, 1, Facing.SPLIT, true);
			this.EndWave(12f);
		}

		public void Wave14()
		{
			this.BeginWave(1.2f, 1.7f, true, false, false, false, false, false);
			// Columns 1-5 fill both halves, 10 per row, so three rows give 30 enemies. The
			// accel_start goes up to 19.
			this.Mirror(EnemyType.BURNER, 2, 2, 1, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 3, 3, 1, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 1, 1, 1, 5, 1, Facing.SPLIT, true);
			this.EndWave(19f);
		}

		public void Wave15()
		{
			this.BeginWave(1.2f, 1.7f, true, false, false, false, false, false);
			// Two spread rows of 10 plus a turbo spread row of 10: 30 in all.
			this.Mirror(EnemyType.SPREAD, 2, 3, 1, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 1, 1, 1, 5, 1, Facing.SPLIT, true);
			this.EndWave(19f);
		}

		public void Wave16()
		{
			// Speed 1.3 and max 1.8, with xmirror and xsplit both set for waves 16-20.
			this.BeginWave(1.3f, 1.8f, true, true, false, false, false, false);
			this.Mirror(EnemyType.BURNER, 1, 1, 3, 4, 1, Facing.ROWS, false);
			this.Mirror(EnemyType.SPREAD, 2, 2, 3, 4, 1, Facing.ROWS, false);
			// The only column is 4, giving one pair at 4 and 7. Row 3 is odd, so both supervisors
			// flip.
			this.Mirror(EnemyType.SUPERVISOR, 3, 3, 4, 4, 2, Facing.ROWS, false);
			this.Mirror(EnemyType.SPREAD, 4, 4, 3, 4, 1, Facing.ROWS, false);
			this.Mirror(EnemyType.BURNER, 5, 5, 3, 4, 1, Facing.ROWS, false);
			// Row 0 holds the turbo spreads. Four rows of 4, the supervisor pair and this row give
			// 22 enemies, all outside columns 5-6.
			this.Mirror(EnemyType.SPREAD, 0, 0, 3, 4, 1, Facing.ROWS, true);
			this.EndWave(14f);
		}

		public void Wave17()
		{
			this.BeginWave(1.3f, 1.8f, true, true, false, false, false, false);
			// Rows 0-5 are all filled here, two columns per side each; the turbo spreads take row
			// 5.
			this.Mirror(EnemyType.SPREAD, 0, 1, 4, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BLASTER, 2, 2, 4, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 3, 4, 4, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 5, 5, 4, 5, 1, Facing.SPLIT, true);
			this.EndWave(15f);
		}

		public void Wave18()
		{
			this.BeginWave(1.3f, 1.8f, true, true, false, false, false, false);
			// Six rows of 4, with no turbo row: burners top and bottom, spreads next, blasters in
			// rows 2-3, for 24 in all.
			this.Mirror(EnemyType.BURNER, 0, 0, 4, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 1, 1, 4, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BLASTER, 2, 3, 4, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 4, 4, 4, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BURNER, 5, 5, 4, 5, 1, Facing.SPLIT, false);
			this.EndWave(15f);
		}

		public void Wave19()
		{
			this.BeginWave(1.3f, 1.8f, true, true, false, false, false, false);
			this.Mirror(EnemyType.BURNER, 0, 0, 4, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 1, 1, 4, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BLASTER, 2, 2, 4, 5, 1, Facing.SPLIT, false);
			// Row 3 holds a supervisor pair at 5 and 6 instead of blasters, so this wave has 22
			// enemies rather than Wave18's 24.
			this.Mirror(EnemyType.SUPERVISOR, 3, 3, 5, 5, 2, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 4, 4, 4, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BURNER, 5, 5, 4, 5, 1, Facing.SPLIT, false);
			this.EndWave(14f);
		}

		/// <summary>
		/// Bonus wave: a wide block of blasters only, before the gem drop.
		/// </summary>
		public void Wave20()
		{
			this.BeginWave(1.3f, 1.8f, true, true, false, false, false, false);
			// All six rows at columns 3-5 and 6-8: 6 × 3 × 2 = 36 blasters. The accel_start is 22.
			this.Mirror(EnemyType.BLASTER, 0, 5, 3, 5, 1, Facing.ROWS, false);
			this.EndWave(22f);
		}

		public void Wave21()
		{
			// Speed 1.4 and max 1.9, with xalt, xhalf and yhalf set together for waves 21-25.
			this.BeginWave(1.4f, 1.9f, false, false, true, true, false, true);
			// Columns 3-4 and 7-8 over all six rows give 24 enemies, with columns 5-6 clear.
			this.Mirror(EnemyType.BURNER, 0, 0, 3, 4, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 1, 1, 3, 4, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BLASTER, 2, 3, 3, 4, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 4, 4, 3, 4, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BURNER, 5, 5, 3, 4, 1, Facing.SPLIT, false);
			this.EndWave(15f);
		}

		public void Wave22()
		{
			this.BeginWave(1.4f, 1.9f, false, false, true, true, false, true);
			this.Mirror(EnemyType.BURNER, 0, 0, 4, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 1, 1, 4, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BLASTER, 2, 2, 4, 5, 1, Facing.SPLIT, false);
			// The only supervisor column is 5, so the pair fills the centre, 5 and 6. This has the
			// same layout as Wave19, at the faster speed.
			this.Mirror(EnemyType.SUPERVISOR, 3, 3, 5, 5, 2, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 4, 4, 4, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BURNER, 5, 5, 4, 5, 1, Facing.SPLIT, false);
			this.EndWave(14f);
		}

		public void Wave23()
		{
			this.BeginWave(1.4f, 1.9f, false, false, true, true, false, true);
			this.Mirror(EnemyType.BURNER, 0, 0, 4, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 1, 1, 4, 5, 1, Facing.SPLIT, false);
			// This has the same layout as Wave18, at speed 1.4.
			this.Mirror(EnemyType.BLASTER, 2, 3, 4, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 4, 4, 4, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BURNER, 5, 5, 4, 5, 1, Facing.SPLIT, false);
			this.EndWave(15f);
		}

		public void Wave24()
		{
			this.BeginWave(1.4f, 1.9f, false, false, true, true, false, true);
			// This has the same rows as Wave23, but ROWS flips rows 1, 3 and 5 on both sides
			// instead of the right half.
			this.Mirror(EnemyType.BURNER, 0, 0, 4, 5, 1, Facing.ROWS, false);
			this.Mirror(EnemyType.SPREAD, 1, 1, 4, 5, 1, Facing.ROWS, false);
			this.Mirror(EnemyType.BLASTER, 2, 3, 4, 5, 1, Facing.ROWS, false);
			this.Mirror(EnemyType.SPREAD, 4, 4, 4, 5, 1, Facing.ROWS, false);
			this.Mirror(EnemyType.BURNER, 5, 5, 4, 5, 1, Facing.ROWS, false);
			this.EndWave(15f);
		}

		public void Wave25()
		{
			this.BeginWave(1.4f, 1.9f, false, false, true, true, false, true);
			this.Mirror(EnemyType.BURNER, 0, 0, 3, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 1, 1, 3, 5, 1, Facing.SPLIT, false);
			// Step 2 from 4 stops at 4, giving one pair at 4 and 7. The five full rows of 6 and
			// this pair make 32 enemies.
			this.Mirror(EnemyType.SUPERVISOR, 2, 2, 4, 5, 2, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 3, 3, 3, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BURNER, 4, 4, 3, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 5, 5, 3, 5, 1, Facing.SPLIT, true);
			this.EndWave(20f);
		}

		public void Wave26()
		{
			// Speed 1.5 and max 2, with xmirror, xsplit and ymirror for waves 26-29.
			this.BeginWave(1.5f, 2f, true, true, false, false, true, false);
			// Columns 2-4 and 7-9 keep the centre open. Six rows of 6, the last one turbo, give
			// 36.
			this.Mirror(EnemyType.BURNER, 1, 1, 2, 4, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 2, 2, 2, 4, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BLASTER, 3, 3, 2, 4, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 4, 4, 2, 4, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BURNER, 5, 5, 2, 4, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 0, 0, 2, 4, 1, Facing.SPLIT, true);
			this.EndWave(22f);
		}

		public void Wave27()
		{
			this.BeginWave(1.5f, 2f, true, true, false, false, true, false);
			// Columns 3-5 reach the centre, so all six rows fill columns 3-8: 36 enemies.
			this.Mirror(EnemyType.BURNER, 0, 0, 3, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 1, 1, 3, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BLASTER, 2, 2, 3, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 3, 3, 3, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BURNER, 4, 4, 3, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 5, 5, 3, 5, 1, Facing.SPLIT, true);
			this.EndWave(22f);
		}

		public void Wave28()
		{
			this.BeginWave(1.5f, 2f, true, true, false, false, true, false);
			this.Mirror(EnemyType.BURNER, 1, 1, 3, 5, 1, Facing.ROWS, false);
			this.Mirror(EnemyType.SPREAD, 2, 2, 3, 5, 1, Facing.ROWS, false);
			// Columns 4 and 7 hold the supervisors. Rows 1, 3 and 5 flip, and the wave has 32
			// enemies.
			this.Mirror(EnemyType.SUPERVISOR, 3, 3, 4, 5, 2, Facing.ROWS, false);
			this.Mirror(EnemyType.SPREAD, 4, 4, 3, 5, 1, Facing.ROWS, false);
			this.Mirror(EnemyType.BURNER, 5, 5, 3, 5, 1, Facing.ROWS, false);
			this.Mirror(EnemyType.SPREAD, 0, 0, 3, 5, 1, Facing.ROWS, true);
			this.EndWave(20f);
		}

		public void Wave29()
		{
			this.BeginWave(1.5f, 2f, true, true, false, false, true, false);
			this.Mirror(EnemyType.BURNER, 0, 0, 3, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 1, 1, 3, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BLASTER, 2, 2, 3, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 3, 3, 3, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BURNER, 4, 4, 3, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 5, 5, 3, 5, 1, Facing.SPLIT, true);
			this.EndWave(22f);
		}

		/// <summary>
		/// Final wave of CHAPTER 1: the fastest rows of the chapter, and the MEGASPINNER.
		/// </summary>
		public void Wave30()
		{
			// Speed 1.6 and max 2.25 are the highest values in waves 1-30.
			this.BeginWave(1.6f, 2.25f, true, true, false, false, true, false);
			this.Mirror(EnemyType.BURNER, 1, 1, 2, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 2, 3, 2, 5, 1, Facing.SPLIT, false);
			// Step 2 from 2 to 4 places megaspinners at columns 2, 4, 7 and 9.
			this.Mirror(EnemyType.MEGASPINNER, 4, 4, 2, 4, 2, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 0, 0, 2, 5, 1, Facing.SPLIT, true);
			// A second turbo row at the bottom, added after row 0. The wave totals 8 + 16 + 4 + 8
			// + 8 = 44.
			this.Mirror(EnemyType.SPREAD, 5, 5, 2, 5, 1, Facing.SPLIT, true);
			this.EndWave(28f);
		}

		// CHAPTER 2: waves 101-130

		public void WaveOriginal01()
		{
			// The chapter starts at speed 1.25, below Wave30's 1.6, and uses xalt alone. Columns
			// 3-4 keep 5-6 free.
			this.BeginWave(1.25f, 1.7f, false, false, true, false, false, false);
			this.Mirror(EnemyType.BURNER, 1, 1, 3, 4, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BLASTER, 2, 2, 3, 4, 1, Facing.SPLIT, false);
			// One pair at 4 and 7 between burner rows. Together with rows 0, 1, 2 and 4 that makes
			// 18 enemies.
			this.Mirror(EnemyType.SUPERVISOR, 3, 3, 4, 4, 2, Facing.SPLIT, false);
			this.Mirror(EnemyType.BURNER, 4, 4, 3, 4, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BLASTER, 0, 0, 3, 4, 1, Facing.SPLIT, true);
			this.EndWave(11f);
		}

		public void WaveOriginal02()
		{
			this.BeginWave(1.25f, 1.7f, false, false, true, false, false, false);
			// Three rows of 6 plus a turbo row of 6 give 24.
			this.Mirror(EnemyType.BURNER, 2, 2, 3, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BLASTER, 3, 3, 3, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BURNER, 4, 4, 3, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BLASTER, 1, 1, 3, 5, 1, Facing.SPLIT, true);
			this.EndWave(15f);
		}

		public void WaveOriginal03()
		{
			this.BeginWave(1.25f, 1.7f, false, false, true, false, false, false);
			this.Mirror(EnemyType.BURNER, 1, 1, 3, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BLASTER, 2, 2, 3, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BURNER, 3, 3, 3, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BLASTER, 0, 0, 3, 5, 1, Facing.SPLIT, true);
			this.EndWave(15f);
		}

		public void WaveOriginal04()
		{
			this.BeginWave(1.25f, 1.7f, false, false, true, false, false, false);
			this.Mirror(EnemyType.BURNER, 2, 2, 3, 5, 1, Facing.ROWS, false);
			// Step 2 from 4 stops at 4, giving the pair 4 and 7. Row 3 is odd, so both flip.
			this.Mirror(EnemyType.SUPERVISOR, 3, 3, 4, 5, 2, Facing.ROWS, false);
			this.Mirror(EnemyType.BURNER, 4, 4, 3, 5, 1, Facing.ROWS, false);
			this.Mirror(EnemyType.BLASTER, 1, 1, 3, 5, 1, Facing.ROWS, true);
			this.EndWave(12f);
		}

		public void WaveOriginal05()
		{
			this.BeginWave(1.25f, 1.7f, false, false, true, false, false, false);
			this.Mirror(EnemyType.BURNER, 1, 1, 3, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BLASTER, 2, 2, 3, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BURNER, 3, 3, 3, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BLASTER, 0, 0, 3, 5, 1, Facing.SPLIT, true);
			this.EndWave(15f);
		}

		public void WaveOriginal06()
		{
			// Speed 1.35 and xmirror alone for WaveOriginal06-10. Columns 3-4 per side keep the
			// centre free.
			this.BeginWave(1.35f, 1.8f, true, false, false, false, false, false);
			this.Mirror(EnemyType.BURNER, 1, 1, 3, 4, 1, Facing.SPLIT, false);
			// Three blaster rows fill rows 2-4 between the burner rows 1 and 5. The total is 24
			// with the turbo row 0.
			this.Mirror(EnemyType.BLASTER, 2, 4, 3, 4, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BURNER, 5, 5, 3, 4, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BLASTER, 0, 0, 3, 4, 1, Facing.SPLIT, true);
			this.EndWave(15f);
		}

		public void WaveOriginal07()
		{
			this.BeginWave(1.35f, 1.8f, true, false, false, false, false, false);
			this.Mirror(EnemyType.BURNER, 0, 0, 4, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BLASTER, 1, 1, 4, 5, 1, Facing.SPLIT, false);
			// c = 5 gives a centre pair at 5 and 6. The wave has 22 enemies across all six rows.
			this.Mirror(EnemyType.SUPERVISOR, 2, 2, 5, 5, 2, Facing.SPLIT, false);
			this.Mirror(EnemyType.BLASTER, 3, 3, 4, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BURNER, 4, 4, 4, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BLASTER, 5, 5, 4, 5, 1, Facing.SPLIT, true);
			this.EndWave(14f);
		}

		public void WaveOriginal08()
		{
			this.BeginWave(1.35f, 1.8f, true, false, false, false, false, false);
			// Rows 1, 3 and 5 flip. Burners frame blasters in rows 2-4, for 24 enemies.
			this.Mirror(EnemyType.BURNER, 1, 1, 4, 5, 1, Facing.ROWS, false);
			this.Mirror(EnemyType.BLASTER, 2, 4, 4, 5, 1, Facing.ROWS, false);
			this.Mirror(EnemyType.BURNER, 5, 5, 4, 5, 1, Facing.ROWS, false);
			this.Mirror(EnemyType.BLASTER, 0, 0, 4, 5, 1, Facing.ROWS, true);
			this.EndWave(15f);
		}

		public void WaveOriginal09()
		{
			this.BeginWave(1.35f, 1.8f, true, false, false, false, false, false);
			// Four columns per side, three rows plus turbo, give 32. The accel_start rises to 20.
			this.Mirror(EnemyType.BURNER, 1, 1, 2, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BLASTER, 2, 2, 2, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BURNER, 3, 3, 2, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BLASTER, 0, 0, 2, 5, 1, Facing.SPLIT, true);
			this.EndWave(20f);
		}

		/// <summary>
		/// Bonus wave: a wide block of blasters only, before the gem drop.
		/// </summary>
		public void WaveOriginal10()
		{
			this.BeginWave(1.35f, 1.8f, true, false, false, false, false, false);
			// Rows 1-4 at columns 2-9 give 32 blasters; rows 1 and 3 flip.
			this.Mirror(EnemyType.BLASTER, 1, 4, 2, 5, 1, Facing.ROWS, false);
			this.EndWave(20f);
		}

		public void WaveOriginal11()
		{
			// Speed 1.45 and max 1.9 with xmirror and xsplit for WaveOriginal11-15.
			this.BeginWave(1.45f, 1.9f, true, true, false, false, false, false);
			// Step 2 from 1 to 3 puts megaspinners at 1, 3, 8 and 10, the outer columns of each
			// half.
			this.Mirror(EnemyType.MEGASPINNER, 1, 1, 1, 3, 2, Facing.SPLIT, false);
			this.Mirror(EnemyType.BLASTER, 2, 2, 1, 4, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BURNER, 3, 3, 1, 4, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 0, 0, 1, 4, 1, Facing.SPLIT, true);
			this.EndWave(18f);
		}

		public void WaveOriginal12()
		{
			this.BeginWave(1.45f, 1.9f, true, true, false, false, false, false);
			this.Mirror(EnemyType.BURNER, 2, 2, 2, 5, 1, Facing.ROWS, false);
			this.Mirror(EnemyType.BLASTER, 3, 3, 2, 5, 1, Facing.ROWS, false);
			// Megaspinners at 2, 4, 7 and 9 in row 4. Row 4 is even, so they face normally.
			this.Mirror(EnemyType.MEGASPINNER, 4, 4, 2, 4, 2, Facing.ROWS, false);
			this.Mirror(EnemyType.SPREAD, 1, 1, 2, 5, 1, Facing.ROWS, true);
			this.EndWave(18f);
		}

		public void WaveOriginal13()
		{
			this.BeginWave(1.45f, 1.9f, true, true, false, false, false, false);
			this.Mirror(EnemyType.MEGASPINNER, 1, 1, 2, 4, 2, Facing.SPLIT, false);
			// Step 2 from 3 to 5 gives columns 3, 5, 6 and 8; SPLIT flips 6 and 8.
			this.Mirror(EnemyType.SUPERVISOR, 2, 2, 3, 5, 2, Facing.SPLIT, false);
			this.Mirror(EnemyType.BURNER, 3, 3, 2, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 0, 0, 2, 5, 1, Facing.SPLIT, true);
			this.EndWave(15f);
		}

		public void WaveOriginal14()
		{
			this.BeginWave(1.45f, 1.9f, true, true, false, false, false, false);
			this.Mirror(EnemyType.BURNER, 2, 2, 2, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 3, 3, 2, 5, 1, Facing.SPLIT, false);
			// This is the same megaspinner row as WaveOriginal12 but under SPLIT. The 28 enemies
			// match WaveOriginal12's count.
			this.Mirror(EnemyType.MEGASPINNER, 4, 4, 2, 4, 2, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 1, 1, 2, 5, 1, Facing.SPLIT, true);
			this.EndWave(18f);
		}

		public void WaveOriginal15()
		{
			this.BeginWave(1.45f, 1.9f, true, true, false, false, false, false);
			this.Mirror(EnemyType.MEGASPINNER, 1, 1, 2, 4, 2, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 2, 2, 2, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BURNER, 3, 3, 2, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 0, 0, 2, 5, 1, Facing.SPLIT, true);
			this.EndWave(18f);
		}

		public void WaveOriginal16()
		{
			// Speed 1.55 and max 2, with xalt, xhalf and yhalf. Every column range stops at 4,
			// keeping 5-6 free.
			this.BeginWave(1.55f, 2f, false, false, true, true, false, true);
			this.Mirror(EnemyType.BURNER, 0, 0, 3, 4, 1, Facing.ROWS, false);
			this.Mirror(EnemyType.SPREAD, 1, 1, 3, 4, 1, Facing.ROWS, false);
			this.Mirror(EnemyType.BLASTER, 2, 2, 3, 4, 1, Facing.ROWS, false);
			this.Mirror(EnemyType.SUPERVISOR, 3, 3, 4, 4, 2, Facing.ROWS, false);
			this.Mirror(EnemyType.SPREAD, 4, 4, 3, 4, 1, Facing.ROWS, false);
			// With c = 3 alone, the megaspinners sit at 3 and 8. Row 5 is odd, so both flip. This
			// wave has no turbo row, 20 enemies.
			this.Mirror(EnemyType.MEGASPINNER, 5, 5, 3, 3, 1, Facing.ROWS, false);
			this.EndWave(12f);
		}

		public void WaveOriginal17()
		{
			this.BeginWave(1.55f, 2f, false, false, true, true, false, true);
			// The megaspinner pair at 4 and 7 caps row 0, above four rows of 6 and the turbo row
			// 5: 32 enemies.
			this.Mirror(EnemyType.MEGASPINNER, 0, 0, 4, 4, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 1, 1, 3, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BLASTER, 2, 2, 3, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 3, 3, 3, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BURNER, 4, 4, 3, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 5, 5, 3, 5, 1, Facing.SPLIT, true);
			this.EndWave(20f);
		}

		public void WaveOriginal18()
		{
			this.BeginWave(1.55f, 2f, false, false, true, true, false, true);
			this.Mirror(EnemyType.BURNER, 1, 1, 3, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 2, 2, 3, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BLASTER, 3, 3, 3, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 4, 4, 3, 5, 1, Facing.SPLIT, false);
			// The megaspinners sit at 4 and 7 in row 5, and row 0 becomes the turbo row instead.
			this.Mirror(EnemyType.MEGASPINNER, 5, 5, 4, 4, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 0, 0, 3, 5, 1, Facing.SPLIT, true);
			this.EndWave(20f);
		}

		public void WaveOriginal19()
		{
			this.BeginWave(1.55f, 2f, false, false, true, true, false, true);
			this.Mirror(EnemyType.MEGASPINNER, 0, 0, 4, 4, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 1, 1, 3, 5, 1, Facing.SPLIT, false);
			// Step 2 from 4 stops at 4, giving the pair 4 and 7. The total is 28.
			this.Mirror(EnemyType.SUPERVISOR, 2, 2, 4, 5, 2, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 3, 3, 3, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BURNER, 4, 4, 3, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 5, 5, 3, 5, 1, Facing.SPLIT, true);
			this.EndWave(18f);
		}

		/// <summary>
		/// Bonus wave: a wide block of blasters only, before the gem drop.
		/// </summary>
		public void WaveOriginal20()
		{
			this.BeginWave(1.55f, 2f, false, false, true, true, false, true);
			// Rows 1-5 over columns 2-9: 5 × 4 × 2 = 40 blasters, the largest bonus wave so far.
			// The accel_start is 25.
			this.Mirror(EnemyType.BLASTER, 1, 5, 2, 5, 1, Facing.ROWS, false);
			this.EndWave(25f);
		}

		public void WaveOriginal21()
		{
			// Speed 1.65 and max 2.1 with xmirror, xsplit and ymirror for WaveOriginal21-25. The
			// centre stays clear.
			this.BeginWave(1.65f, 2.1f, true, true, false, false, true, false);
			// With c = 3 alone, the megaspinners are at 3 and 8 on top, over rows of 6 at columns
			// 2-4 and 7-9.
			this.Mirror(EnemyType.MEGASPINNER, 0, 0, 3, 3, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 1, 1, 2, 4, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BLASTER, 2, 2, 2, 4, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 3, 3, 2, 4, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BURNER, 4, 4, 2, 4, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 5, 5, 2, 4, 1, Facing.SPLIT, true);
			this.EndWave(20f);
		}

		public void WaveOriginal22()
		{
			this.BeginWave(1.65f, 2.1f, true, true, false, false, true, false);
			this.Mirror(EnemyType.BURNER, 1, 1, 2, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 2, 2, 2, 5, 1, Facing.SPLIT, false);
			// Supervisors at 3, 5, 6 and 8.
			this.Mirror(EnemyType.SUPERVISOR, 3, 3, 3, 5, 2, Facing.SPLIT, false);
			// Megaspinners at 2, 4, 7 and 9 sit below the supervisors.
			this.Mirror(EnemyType.MEGASPINNER, 4, 4, 2, 4, 2, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 0, 0, 2, 5, 1, Facing.SPLIT, true);
			// Two turbo rows, top and bottom. The wave has 40 enemies.
			this.Mirror(EnemyType.SPREAD, 5, 5, 2, 5, 1, Facing.SPLIT, true);
			this.EndWave(25f);
		}

		public void WaveOriginal23()
		{
			this.BeginWave(1.65f, 2.1f, true, true, false, false, true, false);
			this.Mirror(EnemyType.MEGASPINNER, 1, 1, 2, 4, 2, Facing.SPLIT, false);
			// Rows 2-3 take spreads at columns 2-9. With the megaspinners and both turbo rows, 44
			// enemies.
			this.Mirror(EnemyType.SPREAD, 2, 3, 2, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BURNER, 4, 4, 2, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 0, 0, 2, 5, 1, Facing.SPLIT, true);
			this.Mirror(EnemyType.SPREAD, 5, 5, 2, 5, 1, Facing.SPLIT, true);
			this.EndWave(28f);
		}

		public void WaveOriginal24()
		{
			this.BeginWave(1.65f, 2.1f, true, true, false, false, true, false);
			this.Mirror(EnemyType.BURNER, 1, 1, 2, 5, 1, Facing.ROWS, false);
			this.Mirror(EnemyType.SPREAD, 2, 3, 2, 5, 1, Facing.ROWS, false);
			// Row 4 is even, so these megaspinners face normally, while rows 1, 3 and 5 flip.
			this.Mirror(EnemyType.MEGASPINNER, 4, 4, 2, 4, 2, Facing.ROWS, false);
			this.Mirror(EnemyType.SPREAD, 0, 0, 2, 5, 1, Facing.ROWS, true);
			this.Mirror(EnemyType.SPREAD, 5, 5, 2, 5, 1, Facing.ROWS, true);
			this.EndWave(28f);
		}

		public void WaveOriginal25()
		{
			this.BeginWave(1.65f, 2.1f, true, true, false, false, true, false);
			// Supervisors at 4 and 7 in row 3 sit between a megaspinner pair on top and a burner
			// row at the bottom. There is no turbo row, and 28 enemies.
			this.Mirror(EnemyType.MEGASPINNER, 0, 0, 4, 4, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 1, 1, 3, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BLASTER, 2, 2, 3, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SUPERVISOR, 3, 3, 4, 5, 2, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 4, 4, 3, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BURNER, 5, 5, 3, 5, 1, Facing.SPLIT, false);
			this.EndWave(18f);
		}

		public void WaveOriginal26()
		{
			// Speed 1.75 and max 2.2 for WaveOriginal26-29, with the same flags as the five
			// before.
			this.BeginWave(1.75f, 2.2f, true, true, false, false, true, false);
			this.Mirror(EnemyType.BURNER, 0, 0, 2, 4, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 1, 1, 2, 4, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BLASTER, 2, 3, 2, 4, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 4, 4, 2, 4, 1, Facing.SPLIT, false);
			// With c = 3 alone, the megaspinners sit at 3 and 8 in the bottom row.
			this.Mirror(EnemyType.MEGASPINNER, 5, 5, 3, 3, 1, Facing.SPLIT, false);
			this.EndWave(20f);
		}

		public void WaveOriginal27()
		{
			this.BeginWave(1.75f, 2.2f, true, true, false, false, true, false);
			this.Mirror(EnemyType.MEGASPINNER, 0, 0, 4, 4, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 1, 1, 3, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BLASTER, 2, 3, 3, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 4, 4, 3, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BURNER, 5, 5, 3, 5, 1, Facing.SPLIT, false);
			this.EndWave(20f);
		}

		public void WaveOriginal28()
		{
			this.BeginWave(1.75f, 2.2f, true, true, false, false, true, false);
			this.Mirror(EnemyType.BURNER, 0, 0, 3, 5, 1, Facing.ROWS, false);
			this.Mirror(EnemyType.SPREAD, 1, 1, 3, 5, 1, Facing.ROWS, false);
			this.Mirror(EnemyType.BLASTER, 2, 2, 3, 5, 1, Facing.ROWS, false);
			// Supervisors at 4 and 7. Row 3 flips, as does the megaspinner pair in row 5.
			this.Mirror(EnemyType.SUPERVISOR, 3, 3, 4, 5, 2, Facing.ROWS, false);
			this.Mirror(EnemyType.SPREAD, 4, 4, 3, 5, 1, Facing.ROWS, false);
			this.Mirror(EnemyType.MEGASPINNER, 5, 5, 4, 4, 1, Facing.ROWS, false);
			this.EndWave(18f);
		}

		public void WaveOriginal29()
		{
			this.BeginWave(1.75f, 2.2f, true, true, false, false, true, false);
			this.Mirror(EnemyType.MEGASPINNER, 0, 0, 4, 4, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 1, 1, 3, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BLASTER, 2, 3, 3, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 4, 4, 3, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BURNER, 5, 5, 3, 5, 1, Facing.SPLIT, false);
			this.EndWave(20f);
		}

		/// <summary>
		/// Final wave of CHAPTER 2: the fastest rows of the chapter, and the MEGABURNER.
		/// </summary>
		public void WaveOriginal30()
		{
			// Speed 1.85 and max 2.45 top WaveOriginal01-30.
			this.BeginWave(1.85f, 2.45f, true, true, false, false, true, false);
			this.Mirror(EnemyType.BURNER, 0, 0, 3, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 1, 1, 3, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BLASTER, 2, 3, 3, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 4, 4, 3, 5, 1, Facing.SPLIT, false);
			// A single megaburner pair, at 4 and 7, closes the bottom row. There is no turbo row,
			// and 32 enemies.
			this.Mirror(EnemyType.MEGABURNER, 5, 5, 4, 4, 1, Facing.SPLIT, false);
			this.EndWave(20f);
		}

		// CHAPTER 3: waves 31-60

		public void Wave31()
		{
			// Waves 31-35 open at speed 1.5, lower than WaveOriginal30, with xalt alone.
			this.BeginWave(1.5f, 1.9f, false, false, true, false, false, false);
			this.Mirror(EnemyType.BURNER, 0, 0, 3, 4, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 1, 1, 3, 4, 1, Facing.SPLIT, false);
			// c = 4 alone gives the pair 4 and 7. The turbo blasters go last, to row 5, for 22
			// enemies.
			this.Mirror(EnemyType.SUPERVISOR, 2, 2, 4, 4, 2, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 3, 3, 3, 4, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BURNER, 4, 4, 3, 4, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BLASTER, 5, 5, 3, 4, 1, Facing.SPLIT, true);
			this.EndWave(14f);
		}

		public void Wave32()
		{
			this.BeginWave(1.5f, 1.9f, false, false, true, false, false, false);
			// Rows 1-5 at columns 4-7 give 20, and turbo row 0 adds 4, for 24.
			this.Mirror(EnemyType.BURNER, 1, 1, 4, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 2, 2, 4, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BLASTER, 3, 3, 4, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 4, 4, 4, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BURNER, 5, 5, 4, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BLASTER, 0, 0, 4, 5, 1, Facing.SPLIT, true);
			this.EndWave(15f);
		}

		public void Wave33()
		{
			this.BeginWave(1.5f, 1.9f, false, false, true, false, false, false);
			// Four columns per side, three rows plus turbo: 32 enemies.
			this.Mirror(EnemyType.BURNER, 1, 1, 2, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 2, 2, 2, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BURNER, 3, 3, 2, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BLASTER, 0, 0, 2, 5, 1, Facing.SPLIT, true);
			this.EndWave(20f);
		}

		public void Wave34()
		{
			this.BeginWave(1.5f, 1.9f, false, false, true, false, false, false);
			this.Mirror(EnemyType.BURNER, 2, 2, 2, 5, 1, Facing.ROWS, false);
			// Step 2 from 3 to 5 gives supervisors at 3, 5, 6 and 8. Row 3 is odd, so all four
			// flip.
			this.Mirror(EnemyType.SUPERVISOR, 3, 3, 3, 5, 2, Facing.ROWS, false);
			this.Mirror(EnemyType.BURNER, 4, 4, 2, 5, 1, Facing.ROWS, false);
			this.Mirror(EnemyType.BLASTER, 1, 1, 2, 5, 1, Facing.ROWS, true);
			this.EndWave(18f);
		}

		public void Wave35()
		{
			this.BeginWave(1.5f, 1.9f, false, false, true, false, false, false);
			this.Mirror(EnemyType.BURNER, 1, 1, 2, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 2, 2, 2, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BURNER, 3, 3, 2, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BLASTER, 0, 0, 2, 5, 1, Facing.SPLIT, true);
			this.EndWave(20f);
		}

		public void Wave36()
		{
			// Speed 1.6 and max 2 with xmirror alone. Columns 1-4 and 7-10 keep the centre free.
			this.BeginWave(1.6f, 2f, true, false, false, false, false, false);
			this.Mirror(EnemyType.BURNER, 2, 2, 1, 4, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 3, 3, 1, 4, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BURNER, 4, 4, 1, 4, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BLASTER, 1, 1, 1, 4, 1, Facing.SPLIT, true);
			this.EndWave(20f);
		}

		public void Wave37()
		{
			this.BeginWave(1.6f, 2f, true, false, false, false, false, false);
			this.Mirror(EnemyType.BURNER, 1, 1, 2, 5, 1, Facing.SPLIT, false);
			// Supervisors at 3, 5, 6 and 8; SPLIT flips the two right of centre. The total is 28.
			this.Mirror(EnemyType.SUPERVISOR, 2, 2, 3, 5, 2, Facing.SPLIT, false);
			this.Mirror(EnemyType.BURNER, 3, 3, 2, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BLASTER, 0, 0, 2, 5, 1, Facing.SPLIT, true);
			this.EndWave(18f);
		}

		public void Wave38()
		{
			this.BeginWave(1.6f, 2f, true, false, false, false, false, false);
			// Rows 2 and 4 face normally, and row 3 and turbo row 1 flip: 32 enemies.
			this.Mirror(EnemyType.BURNER, 2, 2, 2, 5, 1, Facing.ROWS, false);
			this.Mirror(EnemyType.SPREAD, 3, 3, 2, 5, 1, Facing.ROWS, false);
			this.Mirror(EnemyType.BURNER, 4, 4, 2, 5, 1, Facing.ROWS, false);
			this.Mirror(EnemyType.BLASTER, 1, 1, 2, 5, 1, Facing.ROWS, true);
			this.EndWave(20f);
		}

		public void Wave39()
		{
			this.BeginWave(1.6f, 2f, true, false, false, false, false, false);
			this.Mirror(EnemyType.BURNER, 1, 1, 2, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 2, 2, 2, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BURNER, 3, 3, 2, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BLASTER, 0, 0, 2, 5, 1, Facing.SPLIT, true);
			this.EndWave(20f);
		}

		/// <summary>
		/// Bonus wave: a wide block of blasters only, before the gem drop.
		/// </summary>
		public void Wave40()
		{
			this.BeginWave(1.6f, 2f, true, false, false, false, false, false);
			// All six rows at columns 3-8 give 36 blasters.
			this.Mirror(EnemyType.BLASTER, 0, 5, 3, 5, 1, Facing.ROWS, false);
			this.EndWave(22f);
		}

		public void Wave41()
		{
			// Speed 1.7 and max 2.1 with xmirror and xsplit for waves 41-45.
			this.BeginWave(1.7f, 2.1f, true, true, false, false, false, false);
			// With c = 3 alone, the megaspinners sit at 3 and 8, leaving 5-6 free across the wave.
			this.Mirror(EnemyType.MEGASPINNER, 0, 0, 3, 3, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 1, 1, 2, 4, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BLASTER, 2, 2, 2, 4, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 3, 3, 2, 4, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BURNER, 4, 4, 2, 4, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 5, 5, 2, 4, 1, Facing.SPLIT, true);
			this.EndWave(20f);
		}

		public void Wave42()
		{
			this.BeginWave(1.7f, 2.1f, true, true, false, false, false, false);
			this.Mirror(EnemyType.BURNER, 2, 2, 1, 5, 1, Facing.ROWS, false);
			this.Mirror(EnemyType.SPREAD, 3, 3, 1, 5, 1, Facing.ROWS, false);
			// Megas at c = 4 puts megaburners at 4 and 7 and megaspinners at 2 and 9, the first
			// row to mix two mega kinds.
			this.Megas(EnemyType.MEGABURNER, EnemyType.MEGASPINNER, 4, 4, Facing.ROWS);
			// The full-width turbo row of 10 brings the wave to 10 + 10 + 4 + 10 = 34.
			this.Mirror(EnemyType.SPREAD, 1, 1, 1, 5, 1, Facing.ROWS, true);
			this.EndWave(21f);
		}

		public void Wave43()
		{
			this.BeginWave(1.7f, 2.1f, true, true, false, false, false, false);
			// Megaspinners at 4 and 7, megaburners at 2 and 9.
			this.Megas(EnemyType.MEGASPINNER, EnemyType.MEGABURNER, 1, 4, Facing.SPLIT);
			// Step 2 from 2 to 5 takes 2 and 4, so the supervisors fill columns 2, 4, 7 and 9
			// directly under the megas.
			this.Mirror(EnemyType.SUPERVISOR, 2, 2, 2, 5, 2, Facing.SPLIT, false);
			this.Mirror(EnemyType.BURNER, 3, 3, 1, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 0, 0, 1, 5, 1, Facing.SPLIT, true);
			this.EndWave(18f);
		}

		public void Wave44()
		{
			this.BeginWave(1.7f, 2.1f, true, true, false, false, false, false);
			this.Mirror(EnemyType.BURNER, 2, 2, 1, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 3, 3, 1, 5, 1, Facing.SPLIT, false);
			// This is the same mega row as Wave42 but under SPLIT, so only the copies at 7 and 9
			// flip.
			this.Megas(EnemyType.MEGABURNER, EnemyType.MEGASPINNER, 4, 4, Facing.SPLIT);
			this.Mirror(EnemyType.SPREAD, 1, 1, 1, 5, 1, Facing.SPLIT, true);
			this.EndWave(21f);
		}

		public void Wave45()
		{
			this.BeginWave(1.7f, 2.1f, true, true, false, false, false, false);
			// The megas open the wave; three full-width rows follow, the last one turbo: 34
			// enemies.
			this.Megas(EnemyType.MEGASPINNER, EnemyType.MEGABURNER, 1, 4, Facing.SPLIT);
			this.Mirror(EnemyType.SPREAD, 2, 2, 1, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BURNER, 3, 3, 1, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 0, 0, 1, 5, 1, Facing.SPLIT, true);
			this.EndWave(21f);
		}

		public void Wave46()
		{
			// Speed 1.8 and max 2.2 with xalt, xhalf and yhalf. The columns stop at 4, keeping 5-6
			// clear.
			this.BeginWave(1.8f, 2.2f, false, false, true, true, false, true);
			this.Mirror(EnemyType.BURNER, 1, 1, 2, 4, 1, Facing.ROWS, false);
			this.Mirror(EnemyType.SPREAD, 2, 2, 2, 4, 1, Facing.ROWS, false);
			// c = 3 alone gives the pair 3 and 8.
			this.Mirror(EnemyType.SUPERVISOR, 3, 3, 3, 4, 2, Facing.ROWS, false);
			this.Mirror(EnemyType.SPREAD, 4, 4, 2, 4, 1, Facing.ROWS, false);
			// A single megaburner pair at 3 and 8. Row 5 is odd, so both flip.
			this.Mirror(EnemyType.MEGABURNER, 5, 5, 3, 3, 1, Facing.ROWS, false);
			this.Mirror(EnemyType.SPREAD, 0, 0, 2, 4, 1, Facing.ROWS, true);
			this.EndWave(18f);
		}

		public void Wave47()
		{
			this.BeginWave(1.8f, 2.2f, false, false, true, true, false, true);
			// Megaspinners at 4 and 7, megaburners at 2 and 9, over rows of 8 and two turbo rows:
			// 44.
			this.Megas(EnemyType.MEGASPINNER, EnemyType.MEGABURNER, 1, 4, Facing.SPLIT);
			this.Mirror(EnemyType.SPREAD, 2, 3, 2, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BURNER, 4, 4, 2, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 0, 0, 2, 5, 1, Facing.SPLIT, true);
			this.Mirror(EnemyType.SPREAD, 5, 5, 2, 5, 1, Facing.SPLIT, true);
			this.EndWave(28f);
		}

		public void Wave48()
		{
			this.BeginWave(1.8f, 2.2f, false, false, true, true, false, true);
			this.Mirror(EnemyType.BURNER, 1, 1, 2, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 2, 3, 2, 5, 1, Facing.SPLIT, false);
			// This is the mirror image of Wave47 from top to bottom, with the megas in row 4 and
			// burners in row 1.
			this.Megas(EnemyType.MEGABURNER, EnemyType.MEGASPINNER, 4, 4, Facing.SPLIT);
			this.Mirror(EnemyType.SPREAD, 0, 0, 2, 5, 1, Facing.SPLIT, true);
			this.Mirror(EnemyType.SPREAD, 5, 5, 2, 5, 1, Facing.SPLIT, true);
			this.EndWave(28f);
		}

		public void Wave49()
		{
			this.BeginWave(1.8f, 2.2f, false, false, true, true, false, true);
			// This has the same layout as WaveOriginal19, at speed 1.8.
			this.Mirror(EnemyType.MEGASPINNER, 0, 0, 4, 4, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 1, 1, 3, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BLASTER, 2, 2, 3, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SUPERVISOR, 3, 3, 4, 5, 2, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 4, 4, 3, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BURNER, 5, 5, 3, 5, 1, Facing.SPLIT, false);
			this.EndWave(18f);
		}

		/// <summary>
		/// Bonus wave: a wide block of blasters only, before the gem drop.
		/// </summary>
		public void Wave50()
		{
			this.BeginWave(1.8f, 2.2f, false, false, true, true, false, true);
			// All six rows at columns 2-9: 6 × 4 × 2 = 48 blasters, with accel_start 30.
			this.Mirror(EnemyType.BLASTER, 0, 5, 2, 5, 1, Facing.ROWS, false);
			this.EndWave(30f);
		}

		public void Wave51()
		{
			// Speed 1.9 and max 2.3 with xmirror, xsplit and ymirror for waves 51-55.
			this.BeginWave(1.9f, 2.3f, true, true, false, false, true, false);
			// With c = 3 alone, the megaspinners are at 3 and 8. The columns 2-4 that follow keep
			// the centre free: 32 enemies.
			this.Mirror(EnemyType.MEGASPINNER, 0, 0, 3, 3, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 1, 1, 2, 4, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BLASTER, 2, 3, 2, 4, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 4, 4, 2, 4, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BURNER, 5, 5, 2, 4, 1, Facing.SPLIT, false);
			this.EndWave(20f);
		}

		public void Wave52()
		{
			this.BeginWave(1.9f, 2.3f, true, true, false, false, true, false);
			this.Mirror(EnemyType.BURNER, 0, 0, 3, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 1, 1, 3, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BLASTER, 2, 2, 3, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SUPERVISOR, 3, 3, 4, 5, 2, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 4, 4, 3, 5, 1, Facing.SPLIT, false);
			// A single megaburner pair at 4 and 7 closes the wave. There is no turbo row, and 28
			// enemies.
			this.Mirror(EnemyType.MEGABURNER, 5, 5, 4, 4, 1, Facing.SPLIT, false);
			this.EndWave(18f);
		}

		public void Wave53()
		{
			this.BeginWave(1.9f, 2.3f, true, true, false, false, true, false);
			this.Mirror(EnemyType.MEGASPINNER, 0, 0, 4, 4, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 1, 1, 3, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BLASTER, 2, 3, 3, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 4, 4, 3, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BURNER, 5, 5, 3, 5, 1, Facing.SPLIT, false);
			this.EndWave(20f);
		}

		public void Wave54()
		{
			this.BeginWave(1.9f, 2.3f, true, true, false, false, true, false);
			this.Mirror(EnemyType.BURNER, 0, 0, 3, 5, 1, Facing.ROWS, false);
			this.Mirror(EnemyType.SPREAD, 1, 1, 3, 5, 1, Facing.ROWS, false);
			this.Mirror(EnemyType.BLASTER, 2, 3, 3, 5, 1, Facing.ROWS, false);
			this.Mirror(EnemyType.SPREAD, 4, 4, 3, 5, 1, Facing.ROWS, false);
			// The megaburner pair sits in row 5, which is odd, so both flip along with rows 1 and
			// 3.
			this.Mirror(EnemyType.MEGABURNER, 5, 5, 4, 4, 1, Facing.ROWS, false);
			this.EndWave(20f);
		}

		public void Wave55()
		{
			this.BeginWave(1.9f, 2.3f, true, true, false, false, true, false);
			this.Mirror(EnemyType.MEGASPINNER, 0, 0, 4, 4, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 1, 1, 3, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BLASTER, 2, 2, 3, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SUPERVISOR, 3, 3, 4, 5, 2, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 4, 4, 3, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BURNER, 5, 5, 3, 5, 1, Facing.SPLIT, false);
			this.EndWave(18f);
		}

		public void Wave56()
		{
			// Speed 2 and max 2.4 for waves 56-59.
			this.BeginWave(2f, 2.4f, true, true, false, false, true, false);
			// Columns 1-4 and 7-10 leave 5-6 empty in every row.
			this.Mirror(EnemyType.BURNER, 1, 1, 1, 4, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 2, 2, 1, 4, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BLASTER, 3, 3, 1, 4, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 4, 4, 1, 4, 1, Facing.SPLIT, false);
			// With c = 3, megaburners go to 3 and 8 and megaspinners to 1 and 10, keeping clear of
			// 5-6. The total is 44.
			this.Megas(EnemyType.MEGABURNER, EnemyType.MEGASPINNER, 5, 3, Facing.SPLIT);
			this.Mirror(EnemyType.SPREAD, 0, 0, 1, 4, 1, Facing.SPLIT, true);
			this.EndWave(28f);
		}

		public void Wave57()
		{
			this.BeginWave(2f, 2.4f, true, true, false, false, true, false);
			// Megaspinners at 4 and 7, megaburners at 2 and 9 in row 0.
			this.Megas(EnemyType.MEGASPINNER, EnemyType.MEGABURNER, 0, 4, Facing.SPLIT);
			this.Mirror(EnemyType.SPREAD, 1, 1, 2, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BLASTER, 2, 2, 2, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 3, 3, 2, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BURNER, 4, 4, 2, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 5, 5, 2, 5, 1, Facing.SPLIT, true);
			this.EndWave(28f);
		}

		public void Wave58()
		{
			this.BeginWave(2f, 2.4f, true, true, false, false, true, false);
			this.Mirror(EnemyType.BURNER, 1, 1, 2, 5, 1, Facing.ROWS, false);
			this.Mirror(EnemyType.SPREAD, 2, 2, 2, 5, 1, Facing.ROWS, false);
			// Supervisors at 3, 5, 6 and 8, all flipped in the odd row.
			this.Mirror(EnemyType.SUPERVISOR, 3, 3, 3, 5, 2, Facing.ROWS, false);
			this.Mirror(EnemyType.SPREAD, 4, 4, 2, 5, 1, Facing.ROWS, false);
			// The megas sit in row 5, which is odd, so all four flip. The wave has 40 enemies.
			this.Megas(EnemyType.MEGABURNER, EnemyType.MEGASPINNER, 5, 4, Facing.ROWS);
			this.Mirror(EnemyType.SPREAD, 0, 0, 2, 5, 1, Facing.ROWS, true);
			this.EndWave(25f);
		}

		public void Wave59()
		{
			this.BeginWave(2f, 2.4f, true, true, false, false, true, false);
			this.Megas(EnemyType.MEGASPINNER, EnemyType.MEGABURNER, 0, 4, Facing.SPLIT);
			this.Mirror(EnemyType.SPREAD, 1, 1, 2, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BLASTER, 2, 2, 2, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 3, 3, 2, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BURNER, 4, 4, 2, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 5, 5, 2, 5, 1, Facing.SPLIT, true);
			this.EndWave(28f);
		}

		/// <summary>
		/// Final wave of CHAPTER 3: the fastest rows of the chapter, and the MEGASHIELD.
		/// </summary>
		public void Wave60()
		{
			// Speed 2.1 and max 2.65 top waves 31-60.
			this.BeginWave(2.1f, 2.65f, true, true, false, false, true, false);
			this.Mirror(EnemyType.BURNER, 1, 1, 2, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 2, 2, 2, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BLASTER, 3, 3, 2, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 4, 4, 2, 5, 1, Facing.SPLIT, false);
			// The MEGASHIELD pair goes inside, at 4 and 7, and the megaburners outside at 2 and 9.
			// The total is 44.
			this.Megas(EnemyType.MEGASHIELD, EnemyType.MEGABURNER, 5, 4, Facing.SPLIT);
			this.Mirror(EnemyType.SPREAD, 0, 0, 2, 5, 1, Facing.SPLIT, true);
			this.EndWave(28f);
		}

		// CHAPTER 4: waves 131-160

		public void WaveOriginal31()
		{
			// Speed 1.75, lower than Wave60, with xmirror alone. Columns 1-4 keep the centre
			// clear.
			this.BeginWave(1.75f, 2.1f, true, false, false, false, false, false);
			this.Mirror(EnemyType.BURNER, 1, 1, 1, 4, 1, Facing.SPLIT, false);
			// Step 2 from 2 to 4 gives supervisors at 2, 4, 7 and 9. The total is 28.
			this.Mirror(EnemyType.SUPERVISOR, 2, 2, 2, 4, 2, Facing.SPLIT, false);
			this.Mirror(EnemyType.BURNER, 3, 3, 1, 4, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BLASTER, 0, 0, 1, 4, 1, Facing.SPLIT, true);
			this.EndWave(18f);
		}

		public void WaveOriginal32()
		{
			this.BeginWave(1.75f, 2.1f, true, false, false, false, false, false);
			// Three rows of 8 plus a turbo row of 8 give 32 enemies.
			this.Mirror(EnemyType.BURNER, 2, 2, 2, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 3, 3, 2, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BURNER, 4, 4, 2, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BLASTER, 1, 1, 2, 5, 1, Facing.SPLIT, true);
			this.EndWave(20f);
		}

		public void WaveOriginal33()
		{
			this.BeginWave(1.75f, 2.1f, true, false, false, false, false, false);
			this.Mirror(EnemyType.BURNER, 1, 1, 2, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 2, 2, 2, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BURNER, 3, 3, 2, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BLASTER, 0, 0, 2, 5, 1, Facing.SPLIT, true);
			this.EndWave(20f);
		}

		public void WaveOriginal34()
		{
			this.BeginWave(1.75f, 2.1f, true, false, false, false, false, false);
			this.Mirror(EnemyType.BURNER, 2, 2, 2, 5, 1, Facing.ROWS, false);
			// Supervisors at 3, 5, 6 and 8; row 3 flips all of them.
			this.Mirror(EnemyType.SUPERVISOR, 3, 3, 3, 5, 2, Facing.ROWS, false);
			this.Mirror(EnemyType.BURNER, 4, 4, 2, 5, 1, Facing.ROWS, false);
			this.Mirror(EnemyType.BLASTER, 1, 1, 2, 5, 1, Facing.ROWS, true);
			this.EndWave(18f);
		}

		public void WaveOriginal35()
		{
			this.BeginWave(1.75f, 2.1f, true, false, false, false, false, false);
			this.Mirror(EnemyType.BURNER, 1, 1, 2, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 2, 2, 2, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BURNER, 3, 3, 2, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BLASTER, 0, 0, 2, 5, 1, Facing.SPLIT, true);
			this.EndWave(20f);
		}

		public void WaveOriginal36()
		{
			// Speed 1.85 and max 2.2 with xmirror and xsplit for WaveOriginal36-40.
			this.BeginWave(1.85f, 2.2f, true, true, false, false, false, false);
			this.Mirror(EnemyType.BURNER, 2, 2, 1, 4, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 3, 3, 1, 4, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BURNER, 4, 4, 1, 4, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BLASTER, 1, 1, 1, 4, 1, Facing.SPLIT, true);
			this.EndWave(20f);
		}

		public void WaveOriginal37()
		{
			this.BeginWave(1.85f, 2.2f, true, true, false, false, false, false);
			this.Mirror(EnemyType.BURNER, 1, 1, 1, 5, 1, Facing.SPLIT, false);
			// Step 2 from 2 to 5 takes 2 and 4, so the supervisors sit at 2, 4, 7 and 9 between
			// full-width burner rows: 34.
			this.Mirror(EnemyType.SUPERVISOR, 2, 2, 2, 5, 2, Facing.SPLIT, false);
			this.Mirror(EnemyType.BURNER, 3, 3, 1, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BLASTER, 0, 0, 1, 5, 1, Facing.SPLIT, true);
			this.EndWave(21f);
		}

		public void WaveOriginal38()
		{
			this.BeginWave(1.85f, 2.2f, true, true, false, false, false, false);
			// Three full-width rows plus a full-width turbo row give 40 enemies. The accel_start
			// is 25.
			this.Mirror(EnemyType.BURNER, 2, 2, 1, 5, 1, Facing.ROWS, false);
			this.Mirror(EnemyType.SPREAD, 3, 3, 1, 5, 1, Facing.ROWS, false);
			this.Mirror(EnemyType.BURNER, 4, 4, 1, 5, 1, Facing.ROWS, false);
			this.Mirror(EnemyType.BLASTER, 1, 1, 1, 5, 1, Facing.ROWS, true);
			this.EndWave(25f);
		}

		public void WaveOriginal39()
		{
			this.BeginWave(1.85f, 2.2f, true, true, false, false, false, false);
			this.Mirror(EnemyType.BURNER, 1, 1, 1, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 2, 2, 1, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BURNER, 3, 3, 1, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BLASTER, 0, 0, 1, 5, 1, Facing.SPLIT, true);
			this.EndWave(25f);
		}

		/// <summary>
		/// Bonus wave: a wide block of blasters only, before the gem drop.
		/// </summary>
		public void WaveOriginal40()
		{
			this.BeginWave(1.85f, 2.2f, true, true, false, false, false, false);
			// Rows 1-4 at columns 1-10 give 40 blasters, the same count as WaveOriginal39 but with
			// no turbo row.
			this.Mirror(EnemyType.BLASTER, 1, 4, 1, 5, 1, Facing.ROWS, false);
			this.EndWave(25f);
		}

		public void WaveOriginal41()
		{
			// Speed 1.95 and max 2.3 with xalt, xhalf and yhalf for WaveOriginal41-45.
			this.BeginWave(1.95f, 2.3f, false, false, true, true, false, true);
			// With c = 3, megaspinners go to 3 and 8 and megashields to 1 and 10; every other row
			// stops at column 4, keeping 5-6 empty.
			this.Megas(EnemyType.MEGASPINNER, EnemyType.MEGASHIELD, 1, 3, Facing.SPLIT);
			this.Mirror(EnemyType.SPREAD, 2, 3, 1, 4, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BURNER, 4, 4, 1, 4, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 0, 0, 1, 4, 1, Facing.SPLIT, true);
			this.EndWave(22f);
		}

		public void WaveOriginal42()
		{
			this.BeginWave(1.95f, 2.3f, false, false, true, true, false, true);
			this.Mirror(EnemyType.BURNER, 1, 1, 2, 5, 1, Facing.ROWS, false);
			this.Mirror(EnemyType.SPREAD, 2, 3, 2, 5, 1, Facing.ROWS, false);
			// Megashields at 4 and 7, megaburners at 2 and 9. Row 4 is even, so none flip.
			this.Megas(EnemyType.MEGASHIELD, EnemyType.MEGABURNER, 4, 4, Facing.ROWS);
			this.Mirror(EnemyType.SPREAD, 0, 0, 2, 5, 1, Facing.ROWS, true);
			this.EndWave(22f);
		}

		public void WaveOriginal43()
		{
			this.BeginWave(1.95f, 2.3f, false, false, true, true, false, true);
			this.Megas(EnemyType.MEGABURNER, EnemyType.MEGASPINNER, 1, 4, Facing.SPLIT);
			this.Mirror(EnemyType.SPREAD, 2, 2, 2, 5, 1, Facing.SPLIT, false);
			// Supervisors at 3, 5, 6 and 8 under a row of megas. The total is 32.
			this.Mirror(EnemyType.SUPERVISOR, 3, 3, 3, 5, 2, Facing.SPLIT, false);
			this.Mirror(EnemyType.BURNER, 4, 4, 2, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 0, 0, 2, 5, 1, Facing.SPLIT, true);
			this.EndWave(20f);
		}

		public void WaveOriginal44()
		{
			this.BeginWave(1.95f, 2.3f, false, false, true, true, false, true);
			this.Mirror(EnemyType.BURNER, 1, 1, 2, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 2, 3, 2, 5, 1, Facing.SPLIT, false);
			this.Megas(EnemyType.MEGASPINNER, EnemyType.MEGASHIELD, 4, 4, Facing.SPLIT);
			this.Mirror(EnemyType.SPREAD, 0, 0, 2, 5, 1, Facing.SPLIT, true);
			this.EndWave(22f);
		}

		public void WaveOriginal45()
		{
			this.BeginWave(1.95f, 2.3f, false, false, true, true, false, true);
			// The megas lead the wave, then spreads, burners and turbo spreads: 36 enemies.
			this.Megas(EnemyType.MEGASHIELD, EnemyType.MEGABURNER, 1, 4, Facing.SPLIT);
			this.Mirror(EnemyType.SPREAD, 2, 3, 2, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BURNER, 4, 4, 2, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 0, 0, 2, 5, 1, Facing.SPLIT, true);
			this.EndWave(22f);
		}

		public void WaveOriginal46()
		{
			// Speed 2.05 and max 2.4 with xmirror, xsplit and ymirror. The columns stop at 4, so
			// the centre stays clear.
			this.BeginWave(2.05f, 2.4f, true, true, false, false, true, false);
			this.Mirror(EnemyType.BURNER, 0, 0, 2, 4, 1, Facing.ROWS, false);
			this.Mirror(EnemyType.SPREAD, 1, 1, 2, 4, 1, Facing.ROWS, false);
			this.Mirror(EnemyType.BLASTER, 2, 2, 2, 4, 1, Facing.ROWS, false);
			this.Mirror(EnemyType.SUPERVISOR, 3, 3, 3, 4, 2, Facing.ROWS, false);
			this.Mirror(EnemyType.SPREAD, 4, 4, 2, 4, 1, Facing.ROWS, false);
			// The megaburner pair at 3 and 8 ends the wave. There is no turbo row, and 28 enemies.
			this.Mirror(EnemyType.MEGABURNER, 5, 5, 3, 3, 1, Facing.ROWS, false);
			this.EndWave(18f);
		}

		public void WaveOriginal47()
		{
			this.BeginWave(2.05f, 2.4f, true, true, false, false, true, false);
			this.Mirror(EnemyType.MEGASPINNER, 0, 0, 4, 4, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 1, 1, 3, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BLASTER, 2, 3, 3, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 4, 4, 3, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BURNER, 5, 5, 3, 5, 1, Facing.SPLIT, false);
			this.EndWave(20f);
		}

		public void WaveOriginal48()
		{
			this.BeginWave(2.05f, 2.4f, true, true, false, false, true, false);
			this.Mirror(EnemyType.BURNER, 0, 0, 3, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 1, 1, 3, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BLASTER, 2, 3, 3, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 4, 4, 3, 5, 1, Facing.SPLIT, false);
			// A single MEGASHIELD pair at 4 and 7, with no turbo row: 32 enemies.
			this.Mirror(EnemyType.MEGASHIELD, 5, 5, 4, 4, 1, Facing.SPLIT, false);
			this.EndWave(20f);
		}

		public void WaveOriginal49()
		{
			this.BeginWave(2.05f, 2.4f, true, true, false, false, true, false);
			this.Mirror(EnemyType.MEGABURNER, 0, 0, 4, 4, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 1, 1, 3, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BLASTER, 2, 2, 3, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SUPERVISOR, 3, 3, 4, 5, 2, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 4, 4, 3, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BURNER, 5, 5, 3, 5, 1, Facing.SPLIT, false);
			this.EndWave(18f);
		}

		/// <summary>
		/// Bonus wave: a wide block of blasters only, before the gem drop.
		/// </summary>
		public void WaveOriginal50()
		{
			this.BeginWave(2.05f, 2.4f, true, true, false, false, true, false);
			// Six rows at columns 2-9 give 48 blasters, matching Wave50.
			this.Mirror(EnemyType.BLASTER, 0, 5, 2, 5, 1, Facing.ROWS, false);
			this.EndWave(30f);
		}

		public void WaveOriginal51()
		{
			// Speed 2.15 and max 2.5 for WaveOriginal51-55.
			this.BeginWave(2.15f, 2.5f, true, true, false, false, true, false);
			// With c = 3 alone, the megashields sit at 3 and 8, and the columns 2-4 that follow
			// keep 5-6 empty.
			this.Mirror(EnemyType.MEGASHIELD, 0, 0, 3, 3, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 1, 1, 2, 4, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BLASTER, 2, 3, 2, 4, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 4, 4, 2, 4, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BURNER, 5, 5, 2, 4, 1, Facing.SPLIT, false);
			this.EndWave(20f);
		}

		public void WaveOriginal52()
		{
			this.BeginWave(2.15f, 2.5f, true, true, false, false, true, false);
			this.Mirror(EnemyType.BURNER, 0, 0, 3, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 1, 1, 3, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BLASTER, 2, 2, 3, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SUPERVISOR, 3, 3, 4, 5, 2, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 4, 4, 3, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.MEGABURNER, 5, 5, 4, 4, 1, Facing.SPLIT, false);
			this.EndWave(18f);
		}

		public void WaveOriginal53()
		{
			this.BeginWave(2.15f, 2.5f, true, true, false, false, true, false);
			// Megaspinners at 4 and 7, megashields at 2 and 9. Four rows of 8 and a turbo row give
			// 44.
			this.Megas(EnemyType.MEGASPINNER, EnemyType.MEGASHIELD, 0, 4, Facing.SPLIT);
			this.Mirror(EnemyType.SPREAD, 1, 1, 2, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BLASTER, 2, 2, 2, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 3, 3, 2, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BURNER, 4, 4, 2, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 5, 5, 2, 5, 1, Facing.SPLIT, true);
			this.EndWave(28f);
		}

		public void WaveOriginal54()
		{
			this.BeginWave(2.15f, 2.5f, true, true, false, false, true, false);
			this.Mirror(EnemyType.BURNER, 1, 1, 2, 5, 1, Facing.ROWS, false);
			this.Mirror(EnemyType.SPREAD, 2, 2, 2, 5, 1, Facing.ROWS, false);
			this.Mirror(EnemyType.BLASTER, 3, 3, 2, 5, 1, Facing.ROWS, false);
			this.Mirror(EnemyType.SPREAD, 4, 4, 2, 5, 1, Facing.ROWS, false);
			// Row 5 is odd, so the megashields at 4 and 7 and the megaburners at 2 and 9 all flip.
			this.Megas(EnemyType.MEGASHIELD, EnemyType.MEGABURNER, 5, 4, Facing.ROWS);
			this.Mirror(EnemyType.SPREAD, 0, 0, 2, 5, 1, Facing.ROWS, true);
			this.EndWave(28f);
		}

		public void WaveOriginal55()
		{
			this.BeginWave(2.15f, 2.5f, true, true, false, false, true, false);
			this.Megas(EnemyType.MEGABURNER, EnemyType.MEGASPINNER, 0, 4, Facing.SPLIT);
			this.Mirror(EnemyType.SPREAD, 1, 1, 2, 5, 1, Facing.SPLIT, false);
			// Supervisors at 3, 5, 6 and 8. The total is 40.
			this.Mirror(EnemyType.SUPERVISOR, 2, 2, 3, 5, 2, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 3, 3, 2, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BURNER, 4, 4, 2, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 5, 5, 2, 5, 1, Facing.SPLIT, true);
			this.EndWave(25f);
		}

		public void WaveOriginal56()
		{
			// Speed 2.25 and max 2.6 for WaveOriginal56-59.
			this.BeginWave(2.25f, 2.6f, true, true, false, false, true, false);
			this.Mirror(EnemyType.BURNER, 1, 1, 1, 4, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 2, 2, 1, 4, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BURNER, 3, 3, 1, 4, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 4, 4, 1, 4, 1, Facing.SPLIT, false);
			// With c = 3, megaspinners go to 3 and 8 and megashields to 1 and 10. No row reaches
			// 5-6. The total is 44.
			this.Megas(EnemyType.MEGASPINNER, EnemyType.MEGASHIELD, 5, 3, Facing.SPLIT);
			this.Mirror(EnemyType.SPREAD, 0, 0, 1, 4, 1, Facing.SPLIT, true);
			this.EndWave(28f);
		}

		public void WaveOriginal57()
		{
			this.BeginWave(2.25f, 2.6f, true, true, false, false, true, false);
			// Megashields at 4 and 7 and megaburners at 2 and 9 lead rows of spreads and burners.
			this.Megas(EnemyType.MEGASHIELD, EnemyType.MEGABURNER, 0, 4, Facing.SPLIT);
			this.Mirror(EnemyType.SPREAD, 1, 1, 2, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BURNER, 2, 2, 2, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 3, 3, 2, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BURNER, 4, 4, 2, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 5, 5, 2, 5, 1, Facing.SPLIT, true);
			this.EndWave(28f);
		}

		public void WaveOriginal58()
		{
			this.BeginWave(2.25f, 2.6f, true, true, false, false, true, false);
			this.Mirror(EnemyType.BURNER, 1, 1, 2, 5, 1, Facing.ROWS, false);
			this.Mirror(EnemyType.SPREAD, 2, 2, 2, 5, 1, Facing.ROWS, false);
			this.Mirror(EnemyType.SUPERVISOR, 3, 3, 3, 5, 2, Facing.ROWS, false);
			this.Mirror(EnemyType.SPREAD, 4, 4, 2, 5, 1, Facing.ROWS, false);
			// All four megas flip with odd row 5. The wave has 40 enemies.
			this.Megas(EnemyType.MEGABURNER, EnemyType.MEGASPINNER, 5, 4, Facing.ROWS);
			this.Mirror(EnemyType.SPREAD, 0, 0, 2, 5, 1, Facing.ROWS, true);
			this.EndWave(25f);
		}

		public void WaveOriginal59()
		{
			this.BeginWave(2.25f, 2.6f, true, true, false, false, true, false);
			this.Megas(EnemyType.MEGASPINNER, EnemyType.MEGASHIELD, 0, 4, Facing.SPLIT);
			this.Mirror(EnemyType.SPREAD, 1, 1, 2, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BURNER, 2, 2, 2, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 3, 3, 2, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BURNER, 4, 4, 2, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 5, 5, 2, 5, 1, Facing.SPLIT, true);
			this.EndWave(28f);
		}

		/// <summary>
		/// Final wave of CHAPTER 4: the fastest rows of the chapter, and the MEGABLOCKER.
		/// </summary>
		public void WaveOriginal60()
		{
			// Speed 2.35 and max 2.85 top WaveOriginal31-60.
			this.BeginWave(2.35f, 2.85f, true, true, false, false, true, false);
			// MEGABLOCKERs at 4 and 7, megashields at 2 and 9.
			this.Megas(EnemyType.MEGABLOCKER, EnemyType.MEGASHIELD, 0, 4, Facing.SPLIT);
			this.Mirror(EnemyType.SPREAD, 1, 1, 2, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BURNER, 2, 3, 2, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 4, 4, 2, 5, 1, Facing.SPLIT, false);
			// A second mega row at the bottom, so all four mega kinds appear, two of each. There
			// is no turbo row, and 40 enemies.
			this.Megas(EnemyType.MEGABURNER, EnemyType.MEGASPINNER, 5, 4, Facing.SPLIT);
			this.EndWave(25f);
		}

		// CHAPTER 5: waves 61-90

		public void Wave61()
		{
			// Speed 2 and max 2.3 with xmirror alone. Columns 2-4 keep 5-6 empty.
			this.BeginWave(2f, 2.3f, true, false, false, false, false, false);
			this.Mirror(EnemyType.BURNER, 0, 0, 2, 4, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 1, 1, 2, 4, 1, Facing.SPLIT, false);
			// c = 3 is the only step-2 column within range, giving the pair 3 and 8. The total is
			// 32.
			this.Mirror(EnemyType.SUPERVISOR, 2, 2, 3, 4, 2, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 3, 3, 2, 4, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BURNER, 4, 4, 2, 4, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BLASTER, 5, 5, 2, 4, 1, Facing.SPLIT, true);
			this.EndWave(20f);
		}

		public void Wave62()
		{
			this.BeginWave(2f, 2.3f, true, false, false, false, false, false);
			// Full-width rows 2-4 plus a full-width turbo row give 40.
			this.Mirror(EnemyType.BURNER, 2, 2, 1, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 3, 3, 1, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BURNER, 4, 4, 1, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BLASTER, 1, 1, 1, 5, 1, Facing.SPLIT, true);
			this.EndWave(25f);
		}

		public void Wave63()
		{
			this.BeginWave(2f, 2.3f, true, false, false, false, false, false);
			this.Mirror(EnemyType.BURNER, 1, 1, 1, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 2, 2, 1, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BURNER, 3, 3, 1, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BLASTER, 0, 0, 1, 5, 1, Facing.SPLIT, true);
			this.EndWave(25f);
		}

		public void Wave64()
		{
			this.BeginWave(2f, 2.3f, true, false, false, false, false, false);
			this.Mirror(EnemyType.BURNER, 2, 2, 1, 5, 1, Facing.ROWS, false);
			// Step 2 from 2 to 5 takes 2 and 4, giving supervisors at 2, 4, 7 and 9, all flipped
			// in row 3.
			this.Mirror(EnemyType.SUPERVISOR, 3, 3, 2, 5, 2, Facing.ROWS, false);
			this.Mirror(EnemyType.BURNER, 4, 4, 1, 5, 1, Facing.ROWS, false);
			this.Mirror(EnemyType.BLASTER, 1, 1, 1, 5, 1, Facing.ROWS, true);
			this.EndWave(21f);
		}

		public void Wave65()
		{
			this.BeginWave(2f, 2.3f, true, false, false, false, false, false);
			this.Mirror(EnemyType.BURNER, 1, 1, 1, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 2, 2, 1, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BURNER, 3, 3, 1, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BLASTER, 0, 0, 1, 5, 1, Facing.SPLIT, true);
			this.EndWave(25f);
		}

		public void Wave66()
		{
			// Speed 2.1 and max 2.4 with xmirror and xsplit. Columns 1-4 keep 5-6 empty.
			this.BeginWave(2.1f, 2.4f, true, true, false, false, false, false);
			this.Mirror(EnemyType.BURNER, 1, 1, 1, 4, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 2, 3, 1, 4, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BURNER, 4, 4, 1, 4, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BLASTER, 0, 0, 1, 4, 1, Facing.SPLIT, true);
			this.EndWave(25f);
		}

		public void Wave67()
		{
			this.BeginWave(2.1f, 2.4f, true, true, false, false, false, false);
			this.Mirror(EnemyType.BURNER, 1, 1, 2, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 2, 2, 2, 5, 1, Facing.SPLIT, false);
			// Supervisors at 3, 5, 6 and 8. The total is 36.
			this.Mirror(EnemyType.SUPERVISOR, 3, 3, 3, 5, 2, Facing.SPLIT, false);
			this.Mirror(EnemyType.BURNER, 4, 4, 2, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BLASTER, 0, 0, 2, 5, 1, Facing.SPLIT, true);
			this.EndWave(22f);
		}

		public void Wave68()
		{
			this.BeginWave(2.1f, 2.4f, true, true, false, false, false, false);
			this.Mirror(EnemyType.BURNER, 1, 1, 2, 5, 1, Facing.ROWS, false);
			this.Mirror(EnemyType.SPREAD, 2, 3, 2, 5, 1, Facing.ROWS, false);
			this.Mirror(EnemyType.BURNER, 4, 4, 2, 5, 1, Facing.ROWS, false);
			this.Mirror(EnemyType.BLASTER, 0, 0, 2, 5, 1, Facing.ROWS, true);
			this.EndWave(25f);
		}

		public void Wave69()
		{
			this.BeginWave(2.1f, 2.4f, true, true, false, false, false, false);
			this.Mirror(EnemyType.BURNER, 1, 1, 2, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 2, 3, 2, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BURNER, 4, 4, 2, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BLASTER, 0, 0, 2, 5, 1, Facing.SPLIT, true);
			this.EndWave(25f);
		}

		/// <summary>
		/// Bonus wave: a wide block of blasters only, before the gem drop.
		/// </summary>
		public void Wave70()
		{
			this.BeginWave(2.1f, 2.4f, true, true, false, false, false, false);
			// Rows 1-4 across all ten columns: 40 blasters.
			this.Mirror(EnemyType.BLASTER, 1, 4, 1, 5, 1, Facing.ROWS, false);
			this.EndWave(25f);
		}

		public void Wave71()
		{
			// Speed 2.2 and max 2.5 with xalt, xhalf and yhalf. The megaspinners at 3 and 8 and
			// the columns 2-4 keep 5-6 clear.
			this.BeginWave(2.2f, 2.5f, false, false, true, true, false, true);
			this.Mirror(EnemyType.MEGASPINNER, 0, 0, 3, 3, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 1, 1, 2, 4, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BLASTER, 2, 3, 2, 4, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 4, 4, 2, 4, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BURNER, 5, 5, 2, 4, 1, Facing.SPLIT, false);
			this.EndWave(20f);
		}

		public void Wave72()
		{
			this.BeginWave(2.2f, 2.5f, false, false, true, true, false, true);
			this.Mirror(EnemyType.BURNER, 0, 0, 3, 5, 1, Facing.ROWS, false);
			this.Mirror(EnemyType.SPREAD, 1, 1, 3, 5, 1, Facing.ROWS, false);
			this.Mirror(EnemyType.BLASTER, 2, 3, 3, 5, 1, Facing.ROWS, false);
			this.Mirror(EnemyType.SPREAD, 4, 4, 3, 5, 1, Facing.ROWS, false);
			// A single MEGABLOCKER pair at 4 and 7, flipped in odd row 5. There is no turbo row.
			this.Mirror(EnemyType.MEGABLOCKER, 5, 5, 4, 4, 1, Facing.ROWS, false);
			this.EndWave(20f);
		}

		public void Wave73()
		{
			this.BeginWave(2.2f, 2.5f, false, false, true, true, false, true);
			// Megashields at 4 and 7 on top, and supervisors at 4 and 7 in row 3. The total is 28.
			this.Mirror(EnemyType.MEGASHIELD, 0, 0, 4, 4, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 1, 1, 3, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BLASTER, 2, 2, 3, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SUPERVISOR, 3, 3, 4, 5, 2, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 4, 4, 3, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BURNER, 5, 5, 3, 5, 1, Facing.SPLIT, false);
			this.EndWave(18f);
		}

		public void Wave74()
		{
			this.BeginWave(2.2f, 2.5f, false, false, true, true, false, true);
			this.Mirror(EnemyType.BURNER, 0, 0, 3, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 1, 1, 3, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BLASTER, 2, 3, 3, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 4, 4, 3, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.MEGABURNER, 5, 5, 4, 4, 1, Facing.SPLIT, false);
			this.EndWave(20f);
		}

		public void Wave75()
		{
			this.BeginWave(2.2f, 2.5f, false, false, true, true, false, true);
			// Megaspinners at 4 and 7, megablockers at 2 and 9. Three full-width rows and a turbo
			// row give 44.
			this.Megas(EnemyType.MEGASPINNER, EnemyType.MEGABLOCKER, 1, 4, Facing.SPLIT);
			this.Mirror(EnemyType.SPREAD, 2, 3, 1, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BURNER, 4, 4, 1, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 0, 0, 1, 5, 1, Facing.SPLIT, true);
			this.EndWave(28f);
		}

		public void Wave76()
		{
			// Speed 2.3 and max 2.6. Every range stops at column 4, so the centre stays clear.
			this.BeginWave(2.3f, 2.6f, true, true, false, false, true, false);
			this.Mirror(EnemyType.BURNER, 0, 0, 2, 4, 1, Facing.ROWS, false);
			this.Mirror(EnemyType.SPREAD, 1, 1, 2, 4, 1, Facing.ROWS, false);
			this.Mirror(EnemyType.BLASTER, 2, 2, 2, 4, 1, Facing.ROWS, false);
			this.Mirror(EnemyType.SUPERVISOR, 3, 3, 3, 4, 2, Facing.ROWS, false);
			this.Mirror(EnemyType.SPREAD, 4, 4, 2, 4, 1, Facing.ROWS, false);
			// With c = 3 alone, the megablockers sit at 3 and 8, flipped in row 5.
			this.Mirror(EnemyType.MEGABLOCKER, 5, 5, 3, 3, 1, Facing.ROWS, false);
			this.EndWave(18f);
		}

		public void Wave77()
		{
			this.BeginWave(2.3f, 2.6f, true, true, false, false, true, false);
			// Megashields at 4 and 7, megaburners at 2 and 9.
			this.Megas(EnemyType.MEGASHIELD, EnemyType.MEGABURNER, 0, 4, Facing.SPLIT);
			this.Mirror(EnemyType.SPREAD, 1, 1, 2, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BLASTER, 2, 2, 2, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 3, 3, 2, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BURNER, 4, 4, 2, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 5, 5, 2, 5, 1, Facing.SPLIT, true);
			this.EndWave(28f);
		}

		public void Wave78()
		{
			this.BeginWave(2.3f, 2.6f, true, true, false, false, true, false);
			this.Mirror(EnemyType.BURNER, 1, 1, 2, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 2, 2, 2, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BLASTER, 3, 3, 2, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 4, 4, 2, 5, 1, Facing.SPLIT, false);
			this.Megas(EnemyType.MEGABURNER, EnemyType.MEGASPINNER, 5, 4, Facing.SPLIT);
			this.Mirror(EnemyType.SPREAD, 0, 0, 2, 5, 1, Facing.SPLIT, true);
			this.EndWave(28f);
		}

		public void Wave79()
		{
			this.BeginWave(2.3f, 2.6f, true, true, false, false, true, false);
			// Megaspinners at 4 and 7, megablockers at 2 and 9, over supervisors at 3, 5, 6 and 8
			// in the next row: 40 enemies.
			this.Megas(EnemyType.MEGASPINNER, EnemyType.MEGABLOCKER, 0, 4, Facing.SPLIT);
			this.Mirror(EnemyType.SPREAD, 1, 1, 2, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SUPERVISOR, 2, 2, 3, 5, 2, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 3, 3, 2, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BURNER, 4, 4, 2, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 5, 5, 2, 5, 1, Facing.SPLIT, true);
			this.EndWave(25f);
		}

		/// <summary>
		/// Bonus wave: a wide block of blasters only, before the gem drop.
		/// </summary>
		public void Wave80()
		{
			this.BeginWave(2.3f, 2.6f, true, true, false, false, true, false);
			// Rows 1-5 across all ten columns: 50 blasters, the largest bonus wave, with
			// accel_start 31.
			this.Mirror(EnemyType.BLASTER, 1, 5, 1, 5, 1, Facing.ROWS, false);
			this.EndWave(31f);
		}

		public void Wave81()
		{
			// Speed 2.4 and max 2.7 for waves 81-85.
			this.BeginWave(2.4f, 2.7f, true, true, false, false, true, false);
			// With c = 3, megashields go to 3 and 8 and megaburners to 1 and 10. The remaining
			// rows use columns 1-4, so 5-6 stay empty.
			this.Megas(EnemyType.MEGASHIELD, EnemyType.MEGABURNER, 0, 3, Facing.SPLIT);
			this.Mirror(EnemyType.SPREAD, 1, 1, 1, 4, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BLASTER, 2, 2, 1, 4, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 3, 3, 1, 4, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BURNER, 4, 4, 1, 4, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 5, 5, 1, 4, 1, Facing.SPLIT, true);
			this.EndWave(28f);
		}

		public void Wave82()
		{
			this.BeginWave(2.4f, 2.7f, true, true, false, false, true, false);
			this.Mirror(EnemyType.BURNER, 1, 1, 2, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 2, 2, 2, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SUPERVISOR, 3, 3, 3, 5, 2, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 4, 4, 2, 5, 1, Facing.SPLIT, false);
			this.Megas(EnemyType.MEGABURNER, EnemyType.MEGASPINNER, 5, 4, Facing.SPLIT);
			this.Mirror(EnemyType.SPREAD, 0, 0, 2, 5, 1, Facing.SPLIT, true);
			this.EndWave(25f);
		}

		public void Wave83()
		{
			this.BeginWave(2.4f, 2.7f, true, true, false, false, true, false);
			this.Megas(EnemyType.MEGASPINNER, EnemyType.MEGABLOCKER, 0, 4, Facing.SPLIT);
			this.Mirror(EnemyType.SPREAD, 1, 1, 2, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BLASTER, 2, 2, 2, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 3, 3, 2, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BURNER, 4, 4, 2, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 5, 5, 2, 5, 1, Facing.SPLIT, true);
			this.EndWave(28f);
		}

		public void Wave84()
		{
			this.BeginWave(2.4f, 2.7f, true, true, false, false, true, false);
			this.Mirror(EnemyType.BURNER, 0, 0, 2, 5, 1, Facing.ROWS, false);
			this.Mirror(EnemyType.SPREAD, 1, 1, 2, 5, 1, Facing.ROWS, false);
			this.Mirror(EnemyType.BLASTER, 2, 3, 2, 5, 1, Facing.ROWS, false);
			this.Mirror(EnemyType.SPREAD, 4, 4, 2, 5, 1, Facing.ROWS, false);
			// Megablockers at 4 and 7, megashields at 2 and 9; all flip in odd row 5. There is no
			// turbo row, and 44 enemies.
			this.Megas(EnemyType.MEGABLOCKER, EnemyType.MEGASHIELD, 5, 4, Facing.ROWS);
			this.EndWave(28f);
		}

		public void Wave85()
		{
			this.BeginWave(2.4f, 2.7f, true, true, false, false, true, false);
			// Megashields at 4 and 7, megaburners at 2 and 9. The supervisors in row 3 take 3, 5,
			// 6 and 8: 40 enemies.
			this.Megas(EnemyType.MEGASHIELD, EnemyType.MEGABURNER, 0, 4, Facing.SPLIT);
			this.Mirror(EnemyType.SPREAD, 1, 1, 2, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BURNER, 2, 2, 2, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SUPERVISOR, 3, 3, 3, 5, 2, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 4, 4, 2, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BURNER, 5, 5, 2, 5, 1, Facing.SPLIT, false);
			this.EndWave(25f);
		}

		public void Wave86()
		{
			// Speed 2.5 and max 2.8. Columns 1-4 and the Megas at c = 3 keep 5-6 empty.
			this.BeginWave(2.5f, 2.8f, true, true, false, false, true, false);
			this.Mirror(EnemyType.BURNER, 0, 0, 1, 4, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 1, 1, 1, 4, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BURNER, 2, 3, 1, 4, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 4, 4, 1, 4, 1, Facing.SPLIT, false);
			// Megaburners at 3 and 8, megaspinners at 1 and 10. There is no turbo row, and 44
			// enemies.
			this.Megas(EnemyType.MEGABURNER, EnemyType.MEGASPINNER, 5, 3, Facing.SPLIT);
			this.EndWave(28f);
		}

		public void Wave87()
		{
			this.BeginWave(2.5f, 2.8f, true, true, false, false, true, false);
			this.Megas(EnemyType.MEGASPINNER, EnemyType.MEGABLOCKER, 0, 4, Facing.SPLIT);
			this.Mirror(EnemyType.SPREAD, 1, 1, 2, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BURNER, 2, 3, 2, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 4, 4, 2, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BURNER, 5, 5, 2, 5, 1, Facing.SPLIT, false);
			this.EndWave(28f);
		}

		public void Wave88()
		{
			this.BeginWave(2.5f, 2.8f, true, true, false, false, true, false);
			this.Mirror(EnemyType.BURNER, 0, 0, 2, 5, 1, Facing.ROWS, false);
			this.Mirror(EnemyType.SPREAD, 1, 1, 2, 5, 1, Facing.ROWS, false);
			this.Mirror(EnemyType.BURNER, 2, 2, 2, 5, 1, Facing.ROWS, false);
			this.Mirror(EnemyType.SUPERVISOR, 3, 3, 3, 5, 2, Facing.ROWS, false);
			this.Mirror(EnemyType.SPREAD, 4, 4, 2, 5, 1, Facing.ROWS, false);
			// Megablockers at 4 and 7, megashields at 2 and 9, flipped in row 5.
			this.Megas(EnemyType.MEGABLOCKER, EnemyType.MEGASHIELD, 5, 4, Facing.ROWS);
			this.EndWave(25f);
		}

		public void Wave89()
		{
			this.BeginWave(2.5f, 2.8f, true, true, false, false, true, false);
			this.Megas(EnemyType.MEGASHIELD, EnemyType.MEGABURNER, 0, 4, Facing.SPLIT);
			this.Mirror(EnemyType.SPREAD, 1, 1, 2, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BURNER, 2, 3, 2, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 4, 4, 2, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BURNER, 5, 5, 2, 5, 1, Facing.SPLIT, false);
			this.EndWave(28f);
		}

		/// <summary>
		/// Final wave of CHAPTER 5: the fastest rows of the chapter, and the four megas.
		/// </summary>
		public void Wave90()
		{
			// Speed 2.6 and max 3.05 top waves 61-90.
			this.BeginWave(2.6f, 3.05f, true, true, false, false, true, false);
			// Megablockers at 4 and 7, megashields at 2 and 9 in the top row.
			this.Megas(EnemyType.MEGABLOCKER, EnemyType.MEGASHIELD, 0, 4, Facing.SPLIT);
			this.Mirror(EnemyType.SPREAD, 1, 1, 2, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BURNER, 2, 3, 2, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 4, 4, 2, 5, 1, Facing.SPLIT, false);
			// Megaburners at 4 and 7, megaspinners at 2 and 9 in the bottom row. There is no turbo
			// row, and 40 enemies.
			this.Megas(EnemyType.MEGABURNER, EnemyType.MEGASPINNER, 5, 4, Facing.SPLIT);
			this.EndWave(25f);
		}

		// EPILOGUE: waves 91-100

		public void Wave91()
		{
			// Speed 2.25 and max 2.5 with xmirror and xsplit but not ymirror. Columns 1-4 keep 5-6
			// clear.
			this.BeginWave(2.25f, 2.5f, true, true, false, false, false, false);
			this.Mirror(EnemyType.BURNER, 1, 1, 1, 4, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 2, 2, 1, 4, 1, Facing.SPLIT, false);
			// Step 2 from 2 to 4 gives supervisors at 2, 4, 7 and 9. The total is 36.
			this.Mirror(EnemyType.SUPERVISOR, 3, 3, 2, 4, 2, Facing.SPLIT, false);
			this.Mirror(EnemyType.BURNER, 4, 4, 1, 4, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BLASTER, 0, 0, 1, 4, 1, Facing.SPLIT, true);
			this.EndWave(22f);
		}

		public void Wave92()
		{
			this.BeginWave(2.25f, 2.5f, true, true, false, false, false, false);
			// Six rows of 6 at columns 3-8, with no turbo row: 36 enemies.
			this.Mirror(EnemyType.BURNER, 0, 0, 3, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 1, 1, 3, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BLASTER, 2, 3, 3, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 4, 4, 3, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BURNER, 5, 5, 3, 5, 1, Facing.SPLIT, false);
			this.EndWave(22f);
		}

		public void Wave93()
		{
			// Speed 2.35 and max 2.6 with xalt, xhalf and yhalf.
			this.BeginWave(2.35f, 2.6f, false, false, true, true, false, true);
			// Full-width rows 1-4 plus a full-width turbo row give 50 enemies, and accel_start is
			// 31.
			this.Mirror(EnemyType.BURNER, 1, 1, 1, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 2, 3, 1, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BURNER, 4, 4, 1, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BLASTER, 0, 0, 1, 5, 1, Facing.SPLIT, true);
			this.EndWave(31f);
		}

		public void Wave94()
		{
			this.BeginWave(2.35f, 2.6f, false, false, true, true, false, true);
			this.Mirror(EnemyType.BURNER, 1, 1, 1, 5, 1, Facing.ROWS, false);
			this.Mirror(EnemyType.SPREAD, 2, 2, 1, 5, 1, Facing.ROWS, false);
			// Supervisors at 2, 4, 7 and 9, directly above the megas of row 4.
			this.Mirror(EnemyType.SUPERVISOR, 3, 3, 2, 5, 2, Facing.ROWS, false);
			// Megablockers at 4 and 7, megashields at 2 and 9; row 4 is even, so they face
			// normally. The total is 38.
			this.Megas(EnemyType.MEGABLOCKER, EnemyType.MEGASHIELD, 4, 4, Facing.ROWS);
			this.Mirror(EnemyType.SPREAD, 0, 0, 1, 5, 1, Facing.ROWS, true);
			this.EndWave(24f);
		}

		public void Wave95()
		{
			// Speed 2.45 and max 2.7 with xmirror, xsplit and ymirror.
			this.BeginWave(2.45f, 2.7f, true, true, false, false, true, false);
			// Megashields at 4 and 7, megaburners at 2 and 9. The rows below are full width: 44
			// enemies.
			this.Megas(EnemyType.MEGASHIELD, EnemyType.MEGABURNER, 1, 4, Facing.SPLIT);
			this.Mirror(EnemyType.SPREAD, 2, 3, 1, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BURNER, 4, 4, 1, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 0, 0, 1, 5, 1, Facing.SPLIT, true);
			this.EndWave(28f);
		}

		public void Wave96()
		{
			this.BeginWave(2.45f, 2.7f, true, true, false, false, true, false);
			this.Mirror(EnemyType.BURNER, 0, 0, 1, 4, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 1, 1, 1, 4, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BLASTER, 2, 3, 1, 4, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 4, 4, 1, 4, 1, Facing.SPLIT, false);
			// With c = 3, megaburners go to 3 and 8 and megaspinners to 1 and 10. Every row stops
			// at column 4, so 5-6 stay empty.
			this.Megas(EnemyType.MEGABURNER, EnemyType.MEGASPINNER, 5, 3, Facing.SPLIT);
			this.EndWave(28f);
		}

		public void Wave97()
		{
			// Speed 2.55 and max 2.8.
			this.BeginWave(2.55f, 2.8f, true, true, false, false, true, false);
			// Megaspinners at 4 and 7, megablockers at 2 and 9, above supervisors at 3, 5, 6 and
			// 8.
			this.Megas(EnemyType.MEGASPINNER, EnemyType.MEGABLOCKER, 0, 4, Facing.SPLIT);
			this.Mirror(EnemyType.SPREAD, 1, 1, 2, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BLASTER, 2, 2, 2, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SUPERVISOR, 3, 3, 3, 5, 2, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 4, 4, 2, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BURNER, 5, 5, 2, 5, 1, Facing.SPLIT, false);
			this.EndWave(25f);
		}

		public void Wave98()
		{
			this.BeginWave(2.55f, 2.8f, true, true, false, false, true, false);
			this.Mirror(EnemyType.BURNER, 0, 0, 2, 5, 1, Facing.ROWS, false);
			this.Mirror(EnemyType.SPREAD, 1, 1, 2, 5, 1, Facing.ROWS, false);
			this.Mirror(EnemyType.BLASTER, 2, 3, 2, 5, 1, Facing.ROWS, false);
			this.Mirror(EnemyType.SPREAD, 4, 4, 2, 5, 1, Facing.ROWS, false);
			// Megablockers at 4 and 7, megashields at 2 and 9, all flipped in row 5. There is no
			// turbo row, and 44 enemies.
			this.Megas(EnemyType.MEGABLOCKER, EnemyType.MEGASHIELD, 5, 4, Facing.ROWS);
			this.EndWave(28f);
		}

		public void Wave99()
		{
			// Speed 2.65 and max 2.9.
			this.BeginWave(2.65f, 2.9f, true, true, false, false, true, false);
			// Megashields at 4 and 7 and megaburners at 2 and 9 head four full-width rows and a
			// full-width turbo row: 54 enemies, the most in the file.
			this.Megas(EnemyType.MEGASHIELD, EnemyType.MEGABURNER, 0, 4, Facing.SPLIT);
			this.Mirror(EnemyType.SPREAD, 1, 1, 1, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BURNER, 2, 2, 1, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 3, 3, 1, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BURNER, 4, 4, 1, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 5, 5, 1, 5, 1, Facing.SPLIT, true);
			// 34 is the largest accel_start passed anywhere here.
			this.EndWave(34f);
		}

		/// <summary>
		/// Final wave of EPILOGUE: the fastest rows of the chapter, and the four megas.
		/// </summary>
		public void Wave100()
		{
			// Speed 2.75 and max 3.15 are the highest in the file.
			this.BeginWave(2.75f, 3.15f, true, true, false, false, true, false);
			// Megablockers at 4 and 7, megashields at 2 and 9 in row 1.
			this.Megas(EnemyType.MEGABLOCKER, EnemyType.MEGASHIELD, 1, 4, Facing.SPLIT);
			this.Mirror(EnemyType.SPREAD, 2, 2, 1, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.BURNER, 3, 3, 1, 5, 1, Facing.SPLIT, false);
			this.Mirror(EnemyType.SPREAD, 4, 4, 1, 5, 1, Facing.SPLIT, false);
			// Megaburners at 4 and 7, megaspinners at 2 and 9 in row 5.
			this.Megas(EnemyType.MEGABURNER, EnemyType.MEGASPINNER, 5, 4, Facing.SPLIT);
			// The full-width turbo row 0 is added last. The wave totals 4 + 10 + 10 + 10 + 4 + 10
			// = 48.
			this.Mirror(EnemyType.SPREAD, 0, 0, 1, 5, 1, Facing.SPLIT, true);
			this.EndWave(30f);
		}
	}
}
