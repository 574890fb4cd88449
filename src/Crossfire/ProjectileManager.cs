/*
 * Runs a fixed pool of projectiles, and Init must be called before anything else because the
 * constructor only stores the game and the arrays stay null until then. Creation fills the slot at
 * next_projectile, then searches for the lowest dead slot for the next call, so callers get back a
 * slot index or -1. Update moves and collides each live projectile. The splash, wipe and destroy
 * methods clear enemy projectiles, or projectiles of both teams, by area.
 */
using UnityEngine;

namespace Crossfire{
public class ProjectileManager {

	public int num_projectiles=0;
	public int num_enemy_projectiles=0;
	public int num_player_projectiles=0;

	public int next_projectile=0;

	public static int MAX_PROJECTILES=200;
	public Projectile[] projectile;
	public int[] enemy_sorter;
	public int[] player_sorter;
	public int[] sorter;


	public CrossfireGame game;
	
	public ProjectileManager(CrossfireGame g){
		game=g;	
	}
	
	public void Init(){
		projectile=new Projectile[MAX_PROJECTILES];
		for(int i=0;i<MAX_PROJECTILES;i++){
			projectile[i]=new Projectile(game);	
		}
		player_sorter=new int[MAX_PROJECTILES];
		enemy_sorter=new int[MAX_PROJECTILES];
		sorter=new int[MAX_PROJECTILES];
	}
	
	/// <summary>
	/// Rebuilds index lists of live projectiles: sorter for all of them, and two lists split by
	/// team, with every non-ENEMY team placed in player_sorter. Only the first
	/// num_enemy_projectiles and num_player_projectiles entries are current; later entries keep
	/// indices from earlier calls.
	/// </summary>
	public void SortProjectiles(){
		
		int num_alive=0;
		int num_enemy=0;
		int num_player=0;
		for(int i=0;i<MAX_PROJECTILES;i++){
			if(projectile[i].alive){
				sorter[num_alive]=i;
				num_alive++;
				if(projectile[i].team==TeamType.ENEMY){
					enemy_sorter[num_enemy]=i;
					num_enemy++;
				}
				else{
					player_sorter[num_player]=i;
					num_player++;
				}
			}
		}
		num_enemy_projectiles=num_enemy;
		num_player_projectiles=num_player;
	}
	
	public void PlayerSplash(Vector2 pos,float range,bool play_sound){
		
		bool destroyed=false;
		Vector2 delta;
		for(int k=0;k<MAX_PROJECTILES;k++){
			if(projectile[k].alive && projectile[k].team==TeamType.ENEMY){
				delta=pos-projectile[k].position;
				// Compares squared lengths to avoid a square root; with range 3, a projectile at
				// distance 2 gives 4<9 and is destroyed, while one exactly at 3 survives.
				if(delta.sqrMagnitude<range*range){
					projectile[k].Destroy(true);
					destroyed=true;
				}
						
			}
		}
		// The cue plays once per call however many projectiles were hit, at player 0's position.
		if(destroyed && play_sound){
			game.audio.PlayCue(25,game.player_manager.player[0].position);
		}
	}
	
	/// <summary>
	/// Clears enemy projectiles in a vertical band of half-width range around x; y is ignored.
	/// </summary>
	public void WarpWipe(float x,float range){
		float dx;
		for(int k=0;k<MAX_PROJECTILES;k++){
			if(projectile[k].alive && projectile[k].team==TeamType.ENEMY){
				dx=x-projectile[k].position.x;
				if(Mathf.Abs(dx)<range){
					projectile[k].Destroy(true);
				}
						
			}
		}		
	}
	
	/// <summary>
	/// Clears the flags directly without calling Destroy on each projectile, then resets the count.
	/// </summary>
	public void DestroyAll(){
		for(int i=0;i<MAX_PROJECTILES;i++){
			projectile[i].alive=false;	
		}
		num_projectiles=0;
	}
	
	public void DestroyEnemyAll(){
		for(int i=0;i<MAX_PROJECTILES;i++){
			if(projectile[i].alive && projectile[i].team==TeamType.ENEMY){
				projectile[i].Destroy(false);
			}
		}			
	}

	/// <summary>
	/// Removes projectiles of both teams strictly between x1 and x2.
	/// </summary>
	public void DestroyRange(float x1,float x2){
		for(int i=0;i<MAX_PROJECTILES;i++){
			if(projectile[i].alive){
				if(projectile[i].position.x>x1 && projectile[i].position.x<x2){
					projectile[i].Destroy(false);
				}
			}
		}
	}
	
	public int CreateProjectile(Vector2 pos,float rot,ProjectileType pt,int c){
		
		// Keeps the live count below MAX_PROJECTILES-1, so a full pool returns -1 instead of
		// reusing a slot.
		if(num_projectiles<MAX_PROJECTILES-1){
			projectile[next_projectile].Create(pos,rot,next_projectile,pt,c);
			num_projectiles++;
			// The slot is saved before FindNextProjectile moves next_projectile to another free
			// slot.
			int slot=next_projectile;
			
			FindNextProjectile();
			return slot;
		}
		return -1;
	}
	
	public int CreateEnemyProjectile(Vector2 pos,float rot,bool reduced,float spd,float hue,float spread,float sat,float rotspd){
		if(num_projectiles<MAX_PROJECTILES-1){
			projectile[next_projectile].CreateEnemyProj(pos,rot,next_projectile,reduced,spd,hue,spread,sat,rotspd);
			num_projectiles++;
			int slot=next_projectile;
			
			FindNextProjectile();
			return slot;
		}
		return -1;	
	}

	public void SetFinalWaveColors(Color c1,Color c2,Color c3){
	
		for(int i=0;i<MAX_PROJECTILES;i++){
			if(projectile[i].alive && projectile[i].team==TeamType.ENEMY){
				if(projectile[i].type!=ProjectileType.ENEMY_BURNER &&
					projectile[i].type!=ProjectileType.ENEMY_BURNER_LIGHT){
					continue;
				}
				if(projectile[i].type==ProjectileType.ENEMY_BURNER_LIGHT){
					continue;
				}
				if(projectile[i].type==ProjectileType.ENEMY_BURNER){
				}
			}
		}
	}

	public void FindNextProjectile(){
		if(num_projectiles<MAX_PROJECTILES){
			// Picks the lowest dead index.
			for(int i=0;i<MAX_PROJECTILES;i++){
				if(!projectile[i].alive){
					next_projectile=i;
					break;
				}
			}
		}
		else{
			next_projectile=-1;	
		}
	}
	
	public void Update(){
		for(int i=0;i<MAX_PROJECTILES;i++){
			if(projectile[i].alive){
			
				switch(projectile[i].type){
					
					case ProjectileType.PLAYER_VULCAN:
					case ProjectileType.PLAYER_MISSILE:
					
						//Vulcan and missile
						projectile[i].position.x+=projectile[i].movement.x*CrossfireGame.FRAMETIME_RATIO;
						projectile[i].position.y+=projectile[i].movement.y*CrossfireGame.FRAMETIME_RATIO;
						projectile[i].CollideWithBordersDie();	
						break;
						
					case ProjectileType.ENEMY_DEFAULT:
					case ProjectileType.ENEMY_REDUCED:
						projectile[i].position.x+=projectile[i].movement.x*CrossfireGame.FRAMETIME_RATIO;
						projectile[i].position.y+=projectile[i].movement.y*CrossfireGame.FRAMETIME_RATIO;
						projectile[i].CollideWithBordersDie();
						// Enemy projectiles also spin by rot_spd each update, wrapped by
						// DEGREES_360.
						projectile[i].rotation=(projectile[i].rotation+projectile[i].rot_spd)%CrossfireGame.DEGREES_360;
						break;
					default:
						break;
				}
				// Collision runs for every live projectile, including types the switch does not
				// move.
				projectile[i].CollideWithThings();
			}
		}	
	}
}
}
