/*
 * Keeps a fixed pool of 75 Enemy objects that are allocated once and reused by turning their alive
 * flag on and off. CreateEnemy and CreateEnemyFlipped fill the slot at next_enemy, bump
 * num_enemies and call FindNextEnemy to pick the next free slot. The destroy and wipe methods act
 * only on live slots. Each frame Update clears every super flag, lets each live SUPERVISOR and
 * MEGASHIELD mark its neighbours through MakeSuper, and only then updates live enemies and checks
 * them against the players. The particle counts are static, so every manager shares them.
 */
using System;
using UnityEngine;

namespace Crossfire
{
    //Keep track, draw and update all enemies
	public class EnemyManager
	{
        //Particles the enemies can spawn
        public static int EXP_PARTICLES1;
        /// <summary>
        /// Static counts shared by every EnemyManager; they are set only by UpdateParticlesAmount.
        /// </summary>
        public static int EXP_PARTICLES2;
        public static int EXP_PARTICLES3;
        public static int EXT_PARTICLES1;
        public static int EXT_PARTICLES2;
        public static int EXT_PARTICLES3;
        //Total number of enemies
        public static int MAX_ENEMIES = 75;

        //Count of enemies
        public int num_enemies;
        //Current next to spawn from
        public int next_enemy;
        //Number of explosions this frame
        public int exp_count;
        //Actual enemies
        public Enemy[] enemy;
        //Sorted enemies
        public int[] sorter;
        //Top level object
        public CrossfireGame game;
        //Final wave colours
        public float final_pulse;
        public float final_pulse_out;

		public EnemyManager(CrossfireGame g)
		{
            game = g;
            // This fills the static particle counts from game.extra_gfx; later changes to that
            // setting take effect only when this is called again.
            UpdateParticlesAmount();
			sorter = new int[MAX_ENEMIES];
            enemy = new Enemy[MAX_ENEMIES];

			// Every slot is built here, so no entry of enemy is ever null and later code needs no
			// null checks.
			for (int i = 0; i < MAX_ENEMIES; i++)
			{
                enemy[i] = new Enemy(game);
			}
		}

        public void UpdateParticlesAmount()
        {
            // With extra_gfx 0 the counts are 10/15/25 and 7/10/15. With 1 only the first three
            // rise, to 15/20/35. With 2 or more all six are raised.
            EXP_PARTICLES1 = (game.extra_gfx > 0) ? 15 : 10;
            EXP_PARTICLES2 = (game.extra_gfx > 0) ? 20 : 15;
            EXP_PARTICLES3 = (game.extra_gfx > 0) ? 35 : 25;
            EXT_PARTICLES1 = (game.extra_gfx > 1) ? 15 : 7;
            EXT_PARTICLES2 = (game.extra_gfx > 1) ? 20 : 10;
            EXT_PARTICLES3 = (game.extra_gfx > 1) ? 35 : 15;
        }

        //Sort enemies by alive status
        public void SortEnemies()
        {
            // The live indices are packed at the front of sorter; entries past the live ones keep
            // values from earlier calls.
            int count = 0;
            for (int i = 0; i < MAX_ENEMIES; i++)
            {
                if (enemy[i].alive)
                {
                    sorter[count] = i;
                    count++;
                }
            }
        }

        //Destroy all
        public void DestroyAll()
        {
            // This clears the flags directly instead of calling Destroy, so the enemies vanish
            // without the explosion that DestroyAllExplode gives.
            for (int i = 0; i < MAX_ENEMIES; i++)
            {
                enemy[i].alive = false;
            }
            num_enemies = 0;
            next_enemy = 0;
        }

        //Destroy all and spawn enemies
        public void DestroyAllExplode()
        {
            for (int i = 0; i < MAX_ENEMIES; i++)
            {
                if (enemy[i].alive)
                    enemy[i].Destroy(true);
            }
            // The counters are reset after the loop, whatever the Destroy calls did to them.
            num_enemies = 0;
            next_enemy = 0;
        }

        //Destroy all enemies within range
        public void DestroyRange(float x1, float x2)
        {
            for (int i = 0; i < MAX_ENEMIES; i++)
            {
                if (enemy[i].alive)
                {
                    // Both bounds are strict, so an enemy exactly at x1 or x2 survives; the
                    // counters are left as they are.
                    if (enemy[i].position.x > x1 && enemy[i].position.x < x2)
                        enemy[i].Destroy(true);
                }
            }
        }

        //Wipe out enemies on warp
        public void WarpWipe(float x, float range)
        {
            float dist;
            for (int i = 0; i < MAX_ENEMIES; i++)
            {
                if (enemy[i].alive)
                {
                    // Only BURNER and MEGABURNER react; other types inside the range are
                    // untouched.
                    if (enemy[i].type == EnemyType.BURNER || enemy[i].type == EnemyType.MEGABURNER)
                    {
                        dist = x - enemy[i].position.x;
                        // Example: x=100 and range=50 with a burner at 140 give dist -40, and 40 <
                        // 50, so its refire is raised to at least 30.
                        if (Mathf.Abs(dist) < range)
                        {
                            enemy[i].refire = Mathf.Max(30, enemy[i].refire);
                        }
                    }
                }
            }
        }

        //Create an enemy and make it next, return index
        public int CreateEnemy(Vector2 p, EnemyType et, int r, int c)
        {
            // Creation is refused and -1 returned once num_enemies reaches 74, so after the
            // increment the count stays at most 74.
            if (num_enemies < MAX_ENEMIES - 1)
            {
                enemy[next_enemy].Create(p, next_enemy, et, r, c);
                num_enemies++;
                int index = next_enemy;
                // The index is saved before FindNextEnemy moves next_enemy, so the caller gets the
                // slot that was just filled.
                FindNextEnemy();
                return index;
            }
            return -1;
        }

        //Create an enemy pointing up and make it next, return index
        public int CreateEnemyFlipped(Vector2 p, EnemyType et, int r, int c)
        {
            if (num_enemies < MAX_ENEMIES - 1)
            {
                enemy[next_enemy].Create(p, next_enemy, et, r, c);
                enemy[next_enemy].flipped = true;
                // Create sets the starting rotation, and a flipped MEGASPINNER then gets an extra
                // quarter turn on top of it.
                if (et == EnemyType.MEGASPINNER)
                    enemy[next_enemy].rotation += (float)(Math.PI/2f);
                num_enemies++;
                int index = next_enemy;
                FindNextEnemy();
                return index;
            }
            return -1;
        }

        //Counting down, find next available enemy object and set it
        public void FindNextEnemy()
        {
            if (num_enemies < MAX_ENEMIES)
            {
                // The scan starts at slot 0 and takes the first dead slot, so low indices are
                // reused first.
                for (int i = 0; i < MAX_ENEMIES; i++)
                {
                    if (!enemy[i].alive)
                    {
                        next_enemy = i;
                        break;
                    }
                }
            }
            else
            {
                // -1 marks a full pool; CreateEnemy's own count check keeps it from indexing with
                // this value.
                next_enemy = -1;
            }
        }

        //Kill everything in existance
        public void KillAll()
        {
            for (int i = 0; i < MAX_ENEMIES; i++)
            {
                if (enemy[i].alive)
                    enemy[i].Destroy(true);
            }
        }

        //Keep track of all enemies, update and check for collision
        public void Update()
        {
            // The flags are cleared first so that an enemy whose supervisor died or moved away
            // stops being super this frame.
            for (int i = 0; i < MAX_ENEMIES; i++)
            {
                enemy[i].super = false;
            }

            //Make supervisors super
            for (int i = 0; i < MAX_ENEMIES; i++)
            {
                if (enemy[i].alive)
                {
                    //Get supervisor locations
                    if (enemy[i].type == EnemyType.SUPERVISOR || enemy[i].type == EnemyType.MEGASHIELD)
                        MakeSuper(enemy[i].row, enemy[i].column, enemy[i].position, (enemy[i].type==EnemyType.MEGASHIELD)?2.0f:1.5f);
                }
            }

            //Update enemies
            for (int i = 0; i < MAX_ENEMIES; i++)
            {
                if (enemy[i].alive)
                {
                    enemy[i].Update();
                    enemy[i].CollideWithPlayers();
                }
            }

            if (game.FinalWave())
            {
                SetFinalWaveColors();
            }

            // exp_count is reset after all updates, so it counts the explosions from one frame
            // only.
            exp_count = 0;
        }

        //Final wave colours
        public void SetFinalWaveColors()
        {
        }

        public void RowFlip()
        {
            for (int i = 0; i < MAX_ENEMIES; i++)
            {
                if (enemy[i].alive)
                {
                    enemy[i].RowFlip();
                }
            }
        }

        //Send a warp pulse to enemies
        public void PlayerWarp(Player p)
        {
            for (int i = 0; i < MAX_ENEMIES; i++)
            {
                if (enemy[i].alive)
                {
                    enemy[i].WarpReact(p);
                }
            }
        }

        //There is a supervisor at this grid position, so make this unit super
        public void MakeSuper(int r, int c, Vector2 pos, float range)
        {
            for (int i = 0; i < MAX_ENEMIES; i++)
            {
                if (enemy[i].alive)
                {
                    // The first filter passes if either the column or the row is within 2.
                    if (Math.Abs(enemy[i].column - c) <= 2 || Math.Abs(enemy[i].row - r) <= 2)
                    {
                        // The box grows with range. For 1.5 it is 58*1.5+15 = 102 wide and
                        // 56*1.5+15 = 99 high; for 2.0 it is 131 by 127.
                        if (Math.Abs(enemy[i].position.x - pos.x) < (58.0f * range) + 15.0f &&
                            Math.Abs(enemy[i].position.y - pos.y) < (56.0f * range) + 15.0f)
                        {
                            // Supervisors, megashields and UFOs never become super, even when they
                            // are inside another supervisor's area.
                            if (enemy[i].type != EnemyType.SUPERVISOR &&
                                enemy[i].type != EnemyType.MEGASHIELD &&
                                enemy[i].type != EnemyType.UFO1 &&
                                enemy[i].type != EnemyType.UFO2)
                            {
                                enemy[i].super = true;
                            }
                        }
                    }
                }
            }
        }
    }
}
