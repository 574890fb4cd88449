/*
 * Holds a fixed pool of Player objects, allocated once in the constructor and reused by calling
 * Create on a slot instead of allocating new ones. The per-frame and health loops cover the first
 * num_players slots and skip dead players. The orb meter save and restore read and write only
 * player 0.
 */
using UnityEngine;

namespace Crossfire{
public class PlayerManager
{
	public const int MAX_PLAYERS=1;
	public Player[] player;
	public int num_players=1; // Always at least one
	
	public CrossfireGame game;
	
	public float saved_orb_meter;
	public int saved_orb_count;
		
	public PlayerManager(CrossfireGame g){
		game=g;
		
		player=new Player[MAX_PLAYERS];
		for(int i=0;i<MAX_PLAYERS;i++){
			player[i]=new Player(game);	
		}
		
	}
	
	/// <summary>
	/// Recreates only dead players at p and leaves living ones untouched.
	/// </summary>
	public void RespawnPlayers(Vector2 p){
		
		for(int i=0;i<1;i++){
			if(!player[i].alive){
				player[i].Create(p,i);
				UpgradePlayers(i);
			}
		}
	}
	
	/// <summary>
	/// Sets the flags directly without calling each player's Destroy, unlike Destroy below.
	/// </summary>
	public void DestroyAll(){
		for(int i=0;i<MAX_PLAYERS;i++){
			player[i].alive=false;
		}
		num_players=1;
	}
	
	public void CreatePlayers(Vector2 p){
		player[0].Create(p,0);
		game.new_upgrades=false;
	}
	
	
	public Vector2 GetCenter(){
		return player[0].position;
	}
	
	public void Update(){
		for(int i=0;i<num_players;i++){
			if(player[i].alive){
				player[i].Update();			
			}
		}	
	}
	
	/// <summary>
	/// True only when every counted player is dead; with one player this is just that player's
	/// alive flag negated.
	/// </summary>
	public bool Killed(){
		int dead=0;
		for(int i=0;i<num_players;i++){
			if(!player[i].alive){
				dead++;
			}	
		}
		
		if(dead==num_players){
			return true;	
		}
			
		return false;
	}
	
	public void Destroy(){
		for(int i=0;i<num_players;i++){
			if(player[i].alive){
				player[i].Destroy();
			}
		}
	}

	
	public void UpdateHealth(){
		for(int i=0;i<num_players;i++){
			if(player[i].alive){
				player[i].UpdateHealth();
			}
		}
	}
	
	public void SaveHealth(){
		for(int i=0;i<num_players;i++){
			if(player[i].alive){
				player[i].SaveHealth();
			}
		}		
	}
	
	public void AddUpgradePoints(int points){
		for(int i=0;i<num_players;i++){
			player[i].upgrade_points+=points;
		}
	}
	
	/// <summary>
	/// Adds one health clamped to the maximum, e.g. 4 of max 5 becomes 5 and 5 stays 5; unlike the
	/// other loops it does not check alive.
	/// </summary>
	public void HealOne(){
		for(int i=0;i<num_players;i++){
			player[i].health=Mathf.Min(player[i].health+1,player[i].GetHealthMax());
		}
	}
	
	public void StoreMeter(){
		saved_orb_meter=player[0].orb_meter;
		saved_orb_count=player[0].segments_full;
	}
	
	/// <summary>
	/// Expects StoreMeter to have run first; otherwise both values are still their default of zero.
	/// </summary>
	public void RestoreMeter(){
		player[0].orb_meter=saved_orb_meter;
		player[0].segments_full=saved_orb_count;
	}
	
	public void SetHealth(){
		for(int i=0;i<num_players;i++){
			if(player[i].alive){
				player[i].health=player[i].GetHealthMax();
				player[i].PlayHeal();
			}
		}	
	}
	

		
	public void UpgradePlayers(int i){
	}
	


}
}
