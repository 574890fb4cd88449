/*
 * Defines ten unlockable features, each with a VP cost, a name and a description held in parallel
 * arrays indexed in UnlockID order. NewUnlock applies the in-game effect for one type; only types
 * 0 and 7 change game state, and every other case does nothing.
 */
namespace Crossfire {
public class Unlocks {

	/// <summary>
	/// Member order gives DARKNESS 0 through SUPER_BLAST 9, matching the array indices used below.
	/// </summary>
	public enum UnlockID
	{
		DARKNESS,
		ACE_DIFFICULTY,
		MUSICIAN,
		PERFECTION,
		DOUBLER,
		LOOT_DROP,
		WARP_WIPE,
		BOOSTED,
		EXTRA_SHOT,
		SUPER_BLAST
	}

	public CrossfireGame game;
	public bool[] unlock_complete = new bool[10];
	public bool[] unlock_coming_soon = new bool[10];
	public int[] unlock_vp = new int[10];
	public string[] unlock_name = new string[10];
	public string[] unlock_desc = new string[10];

	public Unlocks(CrossfireGame gm) {
		game = gm;

		for (int i=0;i<10;i++) {
			unlock_complete[i] = false;
			unlock_coming_soon[i] = false;
		}
		
		// unlock texts
		unlock_coming_soon[0] = true;

		unlock_vp[0] = 500;
		unlock_name[0] = "DARKNESS";
		unlock_desc[0] = "DARK CHAPTER 1";

		unlock_vp[1] = 2500;
		unlock_name[1] = "ACE";
		unlock_desc[1] = "ACE DIFFICULTY LEVEL";

		unlock_vp[2] = 1000;
		unlock_name[2] = "MUSICIAN";
		unlock_desc[2] = "MUSIC PLAYER WITH FILTERS";

		unlock_vp[3] = 25000;
		unlock_name[3] = "PERFECTION";
		unlock_desc[3] = "EXTRA VICTORY POINTS FOR PERFECT WAVES";

		unlock_vp[4] = 1200;
		unlock_name[4] = "DOUBLER";
		unlock_desc[4] = "ENEMIES AND GEMS ARE WORTH DOUBLE POINTS";

		unlock_vp[5] = 3000;
		unlock_name[5] = "LOOT DROP";
		unlock_desc[5] = "10 GEMS DROP AFTER EVERY WAVE";

		unlock_vp[6] = 7500;
		unlock_name[6] = "WARP WIPE";
		unlock_desc[6] = "WARPING WIPES OUT ENEMY PROJECTILES";

		unlock_vp[7] = 18000;
		unlock_name[7] = "BOOSTED";
		unlock_desc[7] = "+10 PERMANENT BOOST POINTS";

		unlock_vp[8] = 7500;
		unlock_name[8] = "EXTRA SHOT";
		unlock_desc[8] = "FIRE AN EXTRA SHOT";

		unlock_vp[9] = 12000;
		unlock_name[9] = "SUPER BLAST";
		unlock_desc[9] = "WIDE BLAST OF SHOTS ON SUPER ATTACK";
	}

	/// <summary>
	/// Applies effects only: it neither sets unlock_complete nor deducts unlock_vp. Type 0 sets
	/// chapter 0's hyper high wave to 1 and opens the upgrade screen. Type 7 adds the 10 boost
	/// points named in its description to player 0.
	/// </summary>
	public void NewUnlock(int type) {
		switch(type) {
			case 0:    // darkness unlock
				game.stats[0].high_wave_hyper=1;
				game.upgrade_screen_unlocked = true;
				break;
			case 8:   // extra shot
				break;
			case 1:   // ace unlock
				break;
			case 2:   // unlock music
				break;
			case 4:
				break;			
			case 5:
				break;
			case 3:   // perfection
				break;
			case 6:   // warp wipe
				break;	
			case 7:
				game.player_manager.player[0].upgrade_points += 10;
				break;
			case 9:		
				break;

			default:
				break;
				
		}
		
		
	}


}
}
