/*
 * Tracks progress toward a fixed set of achievements. Each achievement is an index shared by
 * parallel arrays holding its name, goal, current value, completion flag and two ID strings.
 * Counters rise through AchieveAdd, AchieveAddValue or AchieveMax. Collection-style achievements
 * go through AchieveVariety, which sets a flag and recounts the whole set. Any path that finds the
 * achievement still incomplete ends in AchieveCompare, which unlocks it once value reaches goal,
 * notifies the game, saves stats and calls the play-services unlock. The constructor must run
 * before any other call, because it allocates the per-achievement arrays and sets every goal.
 */
using UnityEngine;

namespace Crossfire {
public class Achievements {


	/// <summary>
	/// Parallel arrays indexed by achievement type; they stay null until the constructor allocates
	/// them.
	/// </summary>
	public string[] achieve_names;
	/// <summary>
	/// Victory points passed to the game with each unlock; the constructor sets every entry to 0
	/// and nothing in this class changes them.
	/// </summary>
	public int[] achieve_vp;
	public long[] achieve_goal;
	public long[] achieve_value;
	public bool[] achieve_complete;
	public bool[] achieve_coming_soon;
	private CrossfireGame game;

    
	public const int VARIETY_POWERUP_NUM = 3;
	/// <summary>
	/// Flags behind the collection achievements. Each is set by its Ach method and then recounted,
	/// so reporting the same index twice never raises the count.
	/// </summary>
	public bool[] items_collected = new bool[VARIETY_POWERUP_NUM];
	public bool[] enemy_type_killed = new bool[TracerData.ENEMY_ID_NUM];
	public bool[] normal_defeated = new bool[6];
	public bool[] dark_defeated = new bool[6];
	/// <summary>
	/// Twelve entries; the constructor clears indices 0-5 and 6-11 in one loop by writing i and
	/// i+6.
	/// </summary>
	public bool[] ace_defeated = new bool[12];
	public bool[] million_scored = new bool[12];
	
	/// <summary>
	/// Maps an achievement type to the ID passed to the play-services unlock and increment calls;
	/// it has 19 entries, so a type above 18 throws here.
	/// </summary>
	public string[] achieve_gms_id = {
		"GPGS_ACHIEVEMENT_ID_00",
		"GPGS_ACHIEVEMENT_ID_01",
		"GPGS_ACHIEVEMENT_ID_02",
		"GPGS_ACHIEVEMENT_ID_03",
		"GPGS_ACHIEVEMENT_ID_04",	
		"GPGS_ACHIEVEMENT_ID_05",
		"GPGS_ACHIEVEMENT_ID_06",
		"GPGS_ACHIEVEMENT_ID_07",
		"GPGS_ACHIEVEMENT_ID_08",
		"GPGS_ACHIEVEMENT_ID_09",
		"GPGS_ACHIEVEMENT_ID_10",
		"GPGS_ACHIEVEMENT_ID_11",
		"GPGS_ACHIEVEMENT_ID_12",
		"GPGS_ACHIEVEMENT_ID_13",
		"GPGS_ACHIEVEMENT_ID_14",
		"GPGS_ACHIEVEMENT_ID_15",
		"GPGS_ACHIEVEMENT_ID_16",
		"GPGS_ACHIEVEMENT_ID_17",
		"GPGS_ACHIEVEMENT_ID_18"
	};
	
	/// <summary>
	/// A second ID list in the same order; nothing in this class reads it.
	/// </summary>
	public string[] achieve_crystal_id = {
		"CRYSTAL_ACHIEVEMENT_ID_00",
		"CRYSTAL_ACHIEVEMENT_ID_01",
		"CRYSTAL_ACHIEVEMENT_ID_02",
		"CRYSTAL_ACHIEVEMENT_ID_03",
		"CRYSTAL_ACHIEVEMENT_ID_04",
		"CRYSTAL_ACHIEVEMENT_ID_05",
		"CRYSTAL_ACHIEVEMENT_ID_06",
		"CRYSTAL_ACHIEVEMENT_ID_07",
		"CRYSTAL_ACHIEVEMENT_ID_08",
		"CRYSTAL_ACHIEVEMENT_ID_09",
		"CRYSTAL_ACHIEVEMENT_ID_10",
		"CRYSTAL_ACHIEVEMENT_ID_11",
		"CRYSTAL_ACHIEVEMENT_ID_12",
		"CRYSTAL_ACHIEVEMENT_ID_13",
		"CRYSTAL_ACHIEVEMENT_ID_14",
		"CRYSTAL_ACHIEVEMENT_ID_15",
		"CRYSTAL_ACHIEVEMENT_ID_16",
		"CRYSTAL_ACHIEVEMENT_ID_17",
		"CRYSTAL_ACHIEVEMENT_ID_18"
	};


	public Achievements(CrossfireGame gm) {

		for (int i=0;i<VARIETY_POWERUP_NUM;i++) {
			items_collected[i] = false;
		}
		for (int i=0;i<TracerData.ENEMY_ID_NUM;i++) {
			enemy_type_killed[i] = false;
		}
		for (int i=0;i<6;i++) {
			normal_defeated[i] = false;
			dark_defeated[i] = false;
			ace_defeated[i] = false;
			ace_defeated[i+6] = false;
			million_scored[i] = false;
			million_scored[i+6] = false;
		}

		game = gm;

		// Goals are written below at indices 0 to 18, so ACHIEVE_NUM must be at least 19 or the
		// constructor throws.
		achieve_names = new string[CrossfireGame.ACHIEVE_NUM];
		achieve_vp = new int[CrossfireGame.ACHIEVE_NUM];
		achieve_goal = new long[CrossfireGame.ACHIEVE_NUM];
		achieve_value = new long[CrossfireGame.ACHIEVE_NUM];
		achieve_complete = new bool[CrossfireGame.ACHIEVE_NUM];
		achieve_coming_soon = new bool[CrossfireGame.ACHIEVE_NUM];
	
		for (int i=0;i<CrossfireGame.ACHIEVE_NUM;i++) {
			achieve_value[i] = 0;
			achieve_complete[i] = false;
			achieve_coming_soon[i] = false;
			achieve_vp[i] = 0;
		}

		// level
		achieve_names[18] = "ACQUIRE 5,000 VICTORY POINTS";
		achieve_goal[18] = 5000;

		// chapters
		achieve_names[13] = "FINISH ALL CHAPTERS - ACE";
		// The goal counts all 12 ace flags set by AchChaptersAceAll; entries 12-14 are marked
		// coming soon, but this class never reads that flag.
		achieve_goal[13] = 12;
		achieve_coming_soon[13] = true;

		achieve_names[12] = "FINISH ALL DARK CHAPTERS";
		achieve_goal[12] = 6;
		achieve_coming_soon[12] = true;

		achieve_names[11] = "FINISH ALL NORMAL CHAPTERS";
		achieve_goal[11] = 6;

		// enemies
		achieve_names[4] = "DESTROY 1,000 ENEMIES";
		achieve_goal[4] = 1000;

		achieve_names[6] = "DESTROY 50 ENEMIES - 1 SLOWDOWN";
		achieve_goal[6] = 50;

		achieve_names[3] = "DESTROY EVERY ENEMY TYPE";
		achieve_goal[3] = 19;

		// powerups
		achieve_names[2] = "COLLECT EVERY POWERUP TYPE";
		achieve_goal[2] = 3;

		// score
		achieve_names[14] = "SCORE 1,000,000 - ALL CHAPTERS";
		// This goal is a count of chapter-and-mode high scores, not a score; AchMillionAll
		// produces values from 0 to 12.
		achieve_goal[14] = 12;
		achieve_coming_soon[14] = true;

		achieve_names[16] = "SCORE 10,000,000 - COMPOSITE";
		achieve_goal[16] = 10000000;

		achieve_names[15] = "SCORE 5,000,000 - 1-LIFE";
		achieve_goal[15] = 5000000;

		achieve_names[17] = "SCORE 100,000,000 - TOTAL";
		achieve_goal[17] = 100000000;

		// misc
		achieve_names[1] = "COLLECT 10,000 GEMS";
		achieve_goal[1] = 10000;

		achieve_names[5] = "DESTROY 1,000 ENEMIES - SUPER";
		achieve_goal[5] = 1000;

		achieve_names[0] = "WARP 100 TIMES";
		achieve_goal[0] = 100;

		achieve_names[7] = "COMPLETE 10 WAVES - NO SUPER";
		achieve_goal[7] = 10;

		// wave
		achieve_names[10] = "COMPLETE 1,000 WAVES";
		achieve_goal[10] = 1000;

		achieve_names[9] = "COMPLETE ALL WAVES - 1-LIFE";
		achieve_goal[9] = 160;

		achieve_names[8] = "COMPLETE 20 WAVES - PERFECT";
		achieve_goal[8] = 20;
	}

	/// <summary>
	/// Counts only the completion flags; goals and values are not consulted.
	/// </summary>
	public int GetAchievementCount() {
		int achievement_count = 0;
		for (int i=0;i<CrossfireGame.ACHIEVE_NUM;i++) {
			if (achieve_complete[i]) {
				achievement_count +=1;
			}
		}
		return achievement_count;
	}

	/// <summary>
	/// Lowers every goal except 18, which stays 5000, and leaves the names unchanged. Completion is
	/// not rechecked here, so an achievement already past its new goal unlocks only on its next
	/// update.
	/// </summary>
	public void AchieveCheat() {
		achieve_goal[14] = 2;
		achieve_goal[18] = 5000;
		achieve_goal[13] = 1;
		achieve_goal[12] = 1;
		achieve_goal[11] = 1;
		achieve_goal[4] = 50;
		achieve_goal[6] = 10;
		achieve_goal[3] = 10;
		achieve_goal[2] = 2;
		achieve_goal[17] = 200000;
		achieve_goal[16] = 500000;
		achieve_goal[15] = 100000;
		achieve_goal[1] = 100;
		achieve_goal[5] = 50;
		achieve_goal[0] = 10;
		achieve_goal[7] = 1;
		achieve_goal[10] = 10;
		achieve_goal[9] = 5;
		achieve_goal[8] = 2;
	}


    // compare to see if current value has reached the goal, unlock if so
	public bool AchieveCompare(int type) {
		// This method does not check achieve_complete itself, so callers must. Each call that
		// meets the goal repeats the notification, the save and the platform unlock.
		if (achieve_value[type] >= achieve_goal[type]) {
			achieve_complete[type] = true;
			game.NewAchievement(achieve_names[type],achieve_vp[type],type);
			game.SaveStats();
			Debug.Log("Unlocking achievement type: " + type);
			PlayGameServices.unlockAchievement(achieve_gms_id[type],true);

			return true;
		}
		return false;
	}	

    // increment count and compare
	public bool AchieveAdd(int type) {
		// The value and the remote increment advance even after completion; only the compare is
		// skipped. Example: type 0 with value 99 and goal 100 reaches 100, unlocks and returns
		// true.
		achieve_value[type] +=1;
		PlayGameServicesConnect.incrementAchievement(achieve_gms_id[type],1);
		if (!achieve_complete[type]) {
			return AchieveCompare(type);
		}
		return false;
	}
	
	public bool AchieveAddValue(int type,long new_value) {
		achieve_value[type] +=new_value;
		// Type 17 accumulates locally but is never sent as an increment. Other amounts are cast to
		// int for the remote call, so the local long total and the remote count can differ.
		if (type != 17) {
			PlayGameServicesConnect.incrementAchievement(achieve_gms_id[type],(int)new_value);
		}
		if (!achieve_complete[type]) {
			return AchieveCompare(type);
		}
		return false;
	}

    // set new value if greater than old value, and compare
	public bool AchieveMax(int type,long new_value) {
		// Keeps the larger value, so a lower result never reduces progress. Example: stored
		// 4,000,000 and new 5,200,000 for type 15 stores 5,200,000 and meets the 5,000,000 goal.
		// No remote increment is sent.
		achieve_value[type] = new_value > achieve_value[type] ? new_value : achieve_value[type];
		if (!achieve_complete[type]) {
			return AchieveCompare(type);
		}
		return false;
	}

	public bool AchieveVariety(int type,int variety) {
		// Dispatches the collection-style types; any other type returns false and changes nothing.
		// Type 14 ignores variety.
		switch (type) {
			case 13:
				return AchChaptersAceAll(type,variety);
			case 12:
				return AchChaptersDark(type,variety);
			case 11:
				return AchChaptersNormal(type,variety);
			case 3:
				return AchEveryEnemy(type,variety);
			case 2:
				return AchEveryPowerup(type,variety);
			case 14:
				return AchMillionAll(type);
			default:
				return false;
		}
	}

	public bool AchMillionAll(int type) {
		if (!achieve_complete[type]) {
			achieve_value[type] = 0;
			// Recounted from the saved high scores on every call. Chapters 0 to 5 in both modes
			// give up to 12 matches. A score of exactly 1,000,000 counts.
			for (int i=0;i<6;i++) {
				if (game.stats[i].high_score >= 1000000) {
					achieve_value[type] +=1;
				}
				if (game.stats[i].high_score_hyper >= 1000000) {
					achieve_value[type] +=1;
				}
			}
			return AchieveCompare(type);
		}
		return false;
	}


    // find chapter completed
	public bool AchChaptersAceAll(int type, int variety) {
		// The flag is set even when the achievement is already complete; variety must be 0 to 11
		// or the array access throws.
		ace_defeated[variety] = true;

			if (!achieve_complete[type]) {
					// The value is rebuilt from the flags on each call rather than incremented, so
					// a repeated report of the same chapter counts once.
					achieve_value[type] = 0;
					for (int i=0;i<12;i++) {
						if (ace_defeated[i]) {
							achieve_value[type] +=1;
						}		
					}
				return AchieveCompare(type);
			}
		return false;
	}

	public bool AchChaptersDark(int type, int variety) {
		// variety must be 0 to 5; the same range applies to AchChaptersNormal.
		dark_defeated[variety] = true;

			if (!achieve_complete[type]) {
					achieve_value[type] = 0;
					for (int i=0;i<6;i++) {
						if (dark_defeated[i]) {
							achieve_value[type] +=1;
						}		
					}
				return AchieveCompare(type);
			}
		return false;
	}

	public bool AchChaptersNormal(int type, int variety) {
		normal_defeated[variety] = true;

			if (!achieve_complete[type]) {
					achieve_value[type] = 0;
					for (int i=0;i<6;i++) {
						if (normal_defeated[i]) {
							achieve_value[type] +=1;
						}		
					}
				return AchieveCompare(type);
			}
		return false;
	}

	public bool AchEveryEnemy(int type, int variety) {
		// variety must be below ENEMY_ID_NUM, the size of enemy_type_killed.
		enemy_type_killed[variety] = true;

			if (!achieve_complete[type]) {
					achieve_value[type] = 0;
					for (int i=0;i<TracerData.ENEMY_ID_NUM;i++) {
						if (enemy_type_killed[i]) {
							achieve_value[type] +=1;
						}		
					}
				return AchieveCompare(type);
			}
		return false;
	}

	public bool AchEveryPowerup(int type, int variety) {
			// Example: collecting types 0 and 2 gives a value of 2 against a goal of 3, so nothing
			// unlocks; collecting type 0 again still yields 2.
			items_collected[variety] = true;

			if (!achieve_complete[type]) {
					achieve_value[type] = 0;
					for (int i=0;i<VARIETY_POWERUP_NUM;i++) {
						if (items_collected[i]) {
							achieve_value[type] +=1;
						}		
					}
				return AchieveCompare(type);
			}
		return false;
	}



}
}
