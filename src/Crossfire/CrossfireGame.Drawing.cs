/*
 * Builds the game's per-frame geometry: players, enemies, projectiles, items, particles, backdrop
 * borders, UI overlays and bitmap text, each drawn as tinted atlas quads through the quad helpers.
 * The layer methods (Base, Top, Borders, UI) are split so the caller can order them. Only
 * DrawBordersBack advances border_fade here, which DrawBorders then reads. Setup must run first:
 * InitAtlasUVs turns atlas pixel rectangles and font metrics into UV tables, and InitXArrays
 * allocates the vertex, color, UV and index buffers and points the active arrays at the smallest
 * set. The string drawers write glyph quads straight into those arrays at quadIndex, stopping once
 * numTotalQuads is reached, and raise z_offset per glyph; DrawingInit resets that counter.
 */
using UnityEngine;

namespace Crossfire
{
	public partial class CrossfireGame
	{

		/// <summary>
		/// Draws each live player in up to five layers. Normal players get mirrored wings, an
		/// optional mouse marker, body, ink, and a power glow. Warping players get two arrow quads
		/// instead. A shield goes on top in both states.
		/// </summary>
		void DrawPlayersBase()
		{
			Color c;
			Vector2 mousePosition = Vector2.zero;
			float damageFlashAlpha = 1.0f;
			int i;
			for (i = 0; i < player_manager.num_players; i++) {
				if (player_manager.player [i].alive) {

				//draw players
				if (player_manager.player [i].damage_flash > 0) {
					// DAMAGE_FLASH is indexed modulo 6, so the flash pattern repeats every six
					// counts; damage_flash 8 uses entry 2.
					damageFlashAlpha = Player.DAMAGE_FLASH [player_manager.player [i].damage_flash % 6];
				} else {
					damageFlashAlpha = 1.0f;
				}
				if (!player_manager.player [i].warping) {
					//draw the player's wings
					c = player_manager.player [i].color0;
					// Wing alpha pulses with pulse_out: pulse_out 1 gives 0.6 of the player's
					// alpha. The wings sit at FlipPosition with the flip flag inverted relative to
					// the body.
					c.a = player_manager.player [i].alpha * (0.5f + player_manager.player [i].pulse_out * 0.1f);
					DrawQuadFlip (FlipPosition (player_manager.player [i].position), player_manager.player [i].scale, c, (int)Atlas.AtlasCoordinateId.PlayerArrow, !player_manager.player [i].draw_flipped);
					if (mouse_controls) {
						c = player_manager.player [i].color0;
						c.a = player_manager.player [i].alpha * 0.8f;
						mousePosition.y = player_manager.player [i].position.y;
						// The mouse marker shares the player's row and takes its x from
						// player_mouse.
						mousePosition.x = player_manager.player [i].player_mouse;
						DrawQuadFlip (mousePosition, player_manager.player [i].scale, c, (int)Atlas.AtlasCoordinateId.PlayerMouse, player_manager.player [i].draw_flipped);
					}
					// Body and ink layers both take damageFlashAlpha, so the whole body flickers
					// together while damage_flash is above zero.
					c = player_manager.player [i].color;
					c.a = player_manager.player [i].alpha * damageFlashAlpha;
					DrawQuadFlip (player_manager.player [i].position, player_manager.player [i].scale, c, (int)Atlas.AtlasCoordinateId.PlayerBase, player_manager.player [i].draw_flipped);
					c = player_manager.player [i].color_back;
					c.a = player_manager.player [i].alpha * damageFlashAlpha;
					DrawQuadFlip (player_manager.player [i].position, player_manager.player [i].scale, c, (int)Atlas.AtlasCoordinateId.PlayerInkBase, player_manager.player [i].draw_flipped);
					if (player_manager.player [i].power_active) {
						// A random hue between 0.65 and 0.95 each frame makes the power glow
						// shimmer. It is drawn 3% larger than the body.
						c = HSBColor.ConvertToColor (UnityEngine.Random.Range (0.65f, 0.95f), 0.6f, 1);
						DrawQuadFlip (player_manager.player[i].position, player_manager.player [i].scale * 1.03f, c, (int)Atlas.AtlasCoordinateId.PlayerMouse, player_manager.player [i].draw_flipped);
					}
				} else { //white power glitchy flash to warped dimension
						// While warping, the arrow is drawn at the real position in color0, plus a
						// second, inverted arrow at FlipPosition in color_back.
						c = player_manager.player [i].color0;
						c.a = player_manager.player [i].alpha * damageFlashAlpha;
						DrawQuadFlip (player_manager.player [i].position, player_manager.player [i].scale, c, (int)Atlas.AtlasCoordinateId.PlayerArrow, player_manager.player [i].draw_flipped);
						c = player_manager.player [i].color_back;
						c.a = player_manager.player [i].alpha * (0.5f + player_manager.player [i].pulse_out * 0.1f);
						DrawQuadFlip(FlipPosition(player_manager.player[i].position),player_manager.player[i].scale,c,(int)Atlas.AtlasCoordinateId.PlayerArrow,!player_manager.player[i].draw_flipped);
					}

				//shield draw
				if (player_manager.player [i].shield_timer > 0) {
					// Hue, size (43 to 44) and rotation are re-rolled every frame. Below 2.0 of
					// shield_timer, alpha is random in 0 to 0.7 so the shield flickers out instead
					// of holding at 0.6.
					c = HSBColor.ConvertToColor (UnityEngine.Random.Range (0.05f, 0.3f), 0.8f, 1.0f);
					if (player_manager.player [i].shield_timer < 2.0f) {
						c.a = player_manager.player [i].alpha * UnityEngine.Random.Range (0.0f, 0.7f); //shield is fading
					} else {
						c.a = player_manager.player [i].alpha * 0.6f;
					}
					DrawQuadRotated (player_manager.player [i].position, Vector2.one * UnityEngine.Random.Range (43f, 44f), UnityEngine.Random.Range (0, CrossfireGame.DEGREES_360), c, (int)Atlas.AtlasCoordinateId.PlayerShield);
				}
				}
			}
		}
		
		/// <summary>
		/// Scans every enemy slot, skips dead ones, and draws the body. Each type then gets one
		/// extra layer: a super-fade glow or reflector faces for most types, or a pulsing SuperAlt
		/// halo for SUPERVISOR and MEGASHIELD.
		/// </summary>
		void DrawEnemiesBase(){

			Color c;
			Enemy e;
			float scale_mod;
			Vector2 v = Vector2.zero;
			Vector2 offset = Vector2.zero;
			int i;

			for (i = 0; i < EnemyManager.MAX_ENEMIES; i++){
				if (enemy_manager.enemy[i].alive){
					e=enemy_manager.enemy[i];

					//enemy color from hue, sat, val
					if (e.flash>0){
						// Flash pushes the colour toward white. Hue jitters by up to ±0.3×flash,
						// saturation falls by 0.35×flash and value rises by 0.2×flash; at flash 1
						// saturation ends 0.25 below c_saturation.
						c = HSBColor.ConvertToColor(e.c_hue + e.c_offset + e.flash*UnityEngine.Random.Range(-0.3f,0.3f),e.c_saturation + 0.1f - e.flash*0.35f , e.c_value*1.05f + e.flash*0.2f);
					} else {
						c = HSBColor.ConvertToColor(e.c_hue + e.c_offset, e.c_saturation + 0.1f, e.c_value*1.05f);
					}

					//set color alpha
					c.a = e.alpha;

					//draw enemy
					scale_mod = e.mega? 1.13f:1.26f;

					// The body is scaled by 1.13 for mega enemies and 1.26 otherwise. Only
					// MEGASPINNER passes its rotation.
					if (e.type!=EnemyType.MEGASPINNER){
						DrawQuadPartial(e.position,e.scale*scale_mod,c,e.alpha,e.texture_index,!e.flipped);
					} else {
						DrawQuadPartialRotated(e.position,e.scale*scale_mod,e.rotation,c,e.alpha,e.texture_index,!e.flipped);
					}

					if (e.type!=EnemyType.SUPERVISOR && e.type!=EnemyType.MEGASHIELD){
						// Glow alpha is alpha×0.7×super_fade, so it grows as super_fade rises. Its
						// scale is jittered a little above the body scale.
						if (e.super_fade>0.0f){//super fade enemy layer
							if (e.mega){
								scale_mod = UnityEngine.Random.Range(1.2f,1.25f);
							} else {
								scale_mod = UnityEngine.Random.Range(1.3f,1.36f);
							}
							c = HSBColor.ConvertToColor(UnityEngine.Random.Range(0.23f,0.42f) + e.flash * UnityEngine.Random.Range(-0.4f,0.4f),0.9f,1);

							c.a = e.alpha*0.7f*e.super_fade;

							DrawQuad(e.position,e.scale*scale_mod,c,(int)Atlas.AtlasCoordinateId.SuperFade);
						}	

						//draw reflector side faces
						if (e.reflector && e.super_fade<1.0f){
							if (e.mega){
								scale_mod = UnityEngine.Random.Range(1.13f,1.16f);
							} else {
								scale_mod = UnityEngine.Random.Range(1.26f,1.29f);
							}
							v.x = e.scale.x * scale_mod;
							// The strip is a third as tall as it is wide. With scale.x 20 and a
							// 1.26 roll, it is 25.2 by about 8.4.
							v.y = v.x * 0.333f;

							// offset.x stays zero. The strip moves up or down by 0.9×scale.y, and
							// the sign follows flipped.
							offset.y = (e.flipped?-1:1) * (e.scale.y * 0.9f);

							c = HSBColor.ConvertToColor(UnityEngine.Random.Range(0.1f,0.2f),0.75f,1.0f);

							c.a = e.alpha*(1.0f-e.super_fade);

							DrawQuadFlip(e.position + offset,v,c,(int)Atlas.AtlasCoordinateId.ReflectSide,e.flipped);
						}	
					} else {
						// A non-mega halo ends up between 1.31 and about 1.39 times the enemy
						// scale.
						scale_mod = (e.mega ? 1.18f : 1.31f) * UnityEngine.Random.Range(1.0f,1.06f);

						// Hue follows pulse_out, and alpha is re-rolled between 0.2 and 0.6 each
						// frame.
						c = HSBColor.ConvertToColor(0.22f + e.pulse_out * 0.2f,1.0f,0.8f);

						c.a = e.alpha*(UnityEngine.Random.Range(0.2f,0.6f));

						DrawQuad(e.position,e.scale*scale_mod,c,(int)Atlas.AtlasCoordinateId.SuperAlt);
					}
				}	
			}
		}		
		
		/// <summary>
		/// Two passes over all enemy slots. The first draws fade rings on enemies still fading
		/// (alpha &lt; 1). The second draws BURNER/MEGABURNER beams and charge bars, and the SPREAD
		/// charge flower.
		/// </summary>
		void DrawEnemiesTop(){
			
			Color c;
			Enemy e;
			Vector2 v = Vector2.zero;
			Vector2 offset = Vector2.zero;
			Vector2 flower_scale;
			int i;
			
			for (i = 0; i < EnemyManager.MAX_ENEMIES; i++){
				if (enemy_manager.enemy[i].alive){
					e=enemy_manager.enemy[i];

					//draw fade rings
					if (e.alpha<1.0f){
						c = HSBColor.ConvertToColor(e.c_hue + UnityEngine.Random.Range(-0.1f,0.1f),e.c_saturation,1.0f);
						// The ring gets more opaque and flatter as the enemy gets fainter. At
						// alpha 0.5 the ring alpha is 0.85 and its height is scale.y×0.675.
						c.a = 1.0f - e.alpha*0.3f;
						v.x = e.scale.x*1.7f;
						v.y = e.scale.y * e.alpha*1.35f;

						if (e.type!=EnemyType.MEGASPINNER){
							DrawQuadRotated(e.position,v,0.0f,c,(int)Atlas.AtlasCoordinateId.FadeRing);
						} else {
							DrawQuadRotated(e.position,v,e.rotation,c,(int)Atlas.AtlasCoordinateId.FadeRing);
						}	
					}
				}	
			}

			float h;
			// flower_scale (50, 12) is the base size for beam-impact and spread flowers.
			flower_scale = Vector2.right*50 + Vector2.up*12.0f;
			for (i = 0; i < EnemyManager.MAX_ENEMIES; i++){
				if (enemy_manager.enemy[i].alive&& (enemy_manager.enemy[i].type == EnemyType.BURNER || enemy_manager.enemy[i].type == EnemyType.MEGABURNER)){
					e = enemy_manager.enemy[i];
					// Burners are drawn only while refire < 60. Below 5 the beam fires; 5 to 60 is
					// the charge-up bar.
					if (e.refire < 60){
						if (e.refire < 5){ //burning beam, final charge
							if (e.refire<1){
								h = UnityEngine.Random.Range(0.75f,0.85f);
							} else {
								// Beam width grows as refire falls: refire 3 gives h = 1.0, and
								// below 1 it is random in 0.75 to 0.85.
								h = 0.4f + (5-e.refire)*0.3f;
							}
							// While fire_time ≤ 0.1 the width is scaled by (0.02 + fire_time)×8;
							// fire_time 0.05 gives 0.56×h.
							h = e.fire_time>0.1f?h:h*((0.02f+e.fire_time)*8); //small burner while shooting beam
						
							c = HSBColor.ConvertToColor(UnityEngine.Random.Range(0.0f,0.08f),0.9f,1.0f);
							c.a = e.alpha;

							//red outer bar
							DrawBurnerBar(e.position,e.scale * h,c,e.flipped,e.beam_hit_pos);


							//orange inner bar
							c = HSBColor.ConvertToColor(UnityEngine.Random.Range(0.1f,0.18f),0.8f,1.0f);
							c.a = e.alpha;

							// The orange inner bar is 70% of the red bar's width and spans the
							// same length.
							DrawBurnerBar(e.position,e.scale*(h*0.7f),c,e.flipped,e.beam_hit_pos);

							//impact flower effect
							v.x = e.position.x;
							// The impact flower sits at the enemy's x and the beam's hit height.
							v.y = e.beam_hit_pos;

							// Flower size is random in 1 to 1.4, doubled for mega burners. It
							// reuses the orange colour from the inner bar.
							h = UnityEngine.Random.Range(1,1.4f) * (e.mega?2:1);

							DrawQuad(v,flower_scale*h,c,(int)Atlas.AtlasCoordinateId.BeamImpact);

							// Mega burners emit streaks whenever extra_gfx > 0, passing extra_gfx
							// through. Normal burners emit only when extra_gfx > 1, with a fixed
							// 1. Streaks point opposite the enemy's rotation.
							if (extra_gfx > 0){ //spawn fire play effects
								if (e.mega){
									particle_manager.CreateParticleStreaks(4,v,35,15,extra_gfx,e.rotation + CrossfireGame.DEGREES_180,Vector2.one * 8.5f,Vector2.one*-0.25f,2,9,0.009f,0.03f,0.16f,0.8f,0.9f,1.0f,1.5f);
								} else {
									if (extra_gfx > 1){
										particle_manager.CreateParticleStreaks(4,v,20.0f,15,1,e.rotation + CrossfireGame.DEGREES_180,Vector2.one * 8.0f,Vector2.one*-0.25f,1,7,0.009f,0.03f,0.16f,0.8f,0.9f,1.0f,1.5f);	
									}
								} 
							}
						} else { //charging part of burner
							// The charge bar ramps from 0 at refire 60 to 0.5 at refire 50 (refire
							// 55 gives 0.25). Below 50 it settles to a random 0.25 to 0.30.
							if (e.refire<50){
								h = UnityEngine.Random.Range(0.25f,0.30f);
							} else {
								h = (60-e.refire) * 0.05f;
							}
							c = HSBColor.ConvertToColor(UnityEngine.Random.Range(0.03f,0.13f),0.8f,1.0f);
							c.a = e.alpha;
							// During charge, beam_hit_pos is set to the arena top when flipped or
							// the bottom otherwise, so the charge bar spans to that edge.
							e.beam_hit_pos = e.flipped?CrossfireGame.ARENA_TOP:CrossfireGame.ARENA_BOTTOM;

							DrawBurnerBar(e.position,e.scale*h,c,e.flipped,e.beam_hit_pos);
						}

					}
				} else if (enemy_manager.enemy[i].alive && (enemy_manager.enemy[i].type == EnemyType.SPREAD && enemy_manager.enemy[i].refire<30.0f)){
					
					//spread
					e = enemy_manager.enemy[i];

					c = HSBColor.ConvertToColor(UnityEngine.Random.Range(0.65f,0.95f),0.75f,1.0f);
					c.a = e.alpha*0.8f;
					
					// The spread flower grows as refire falls below 30. At refire 30 it is 0.3 to
					// 0.42 times flower_scale; at refire 0 it is 1.2 to 1.68.
					h = (40.0f-e.refire)*0.03f * UnityEngine.Random.Range(1,1.4f);

					DrawQuad(e.position,flower_scale*h,c,(int)Atlas.AtlasCoordinateId.BeamImpact);

				}
			}
		}
		/// <summary>
		/// Turns an enemy position and a hit height into a vertical bar. Flipped bars start at the
		/// enemy and take len = position.y − hit_pos. Unflipped bars start at hit_pos with len =
		/// hit_pos − position.y; for example y 300 and hit 100 gives len −200 anchored at 100.
		/// </summary>
		void DrawBurnerBar(Vector2 position,Vector2 scale,Color c,bool flipped,float hit_pos){
			float len = 0;

			if (flipped){
				len = position.y - hit_pos;
			} else {
				len = hit_pos - position.y;
				position.y = hit_pos;
			}
			DrawBarVertical(position,scale,len,c,(int)Atlas.AtlasCoordinateId.BurnerBar);
		}

		/// <summary>
		/// The first num_player_projectiles entries of player_sorter map draw order to projectile
		/// slots, so projectiles are drawn in sorter order, not slot order.
		/// </summary>
		void DrawProjectilesPlayer(){
			int index = 0;

			for (int i = 0; i < projectile_manager.num_player_projectiles; i++){
				index = projectile_manager.player_sorter[i];

				DrawQuadRotated(projectile_manager.projectile[index].position,projectile_manager.projectile[index].scale,
				                projectile_manager.projectile[index].rotation,projectile_manager.projectile[index].color,
				                projectile_manager.projectile[index].texture_index);				
			}
		}


		/// <summary>
		/// Makes three passes over enemy projectiles in enemy_sorter order: shadows, then flowers,
		/// then balls. Every shadow is therefore emitted before any flower, and every flower before
		/// any ball.
		/// </summary>
		void DrawProjectilesEnemy(){
			int index = 0;

			//shadows
			if (extra_gfx>1){
				Color shad_color = Color.black;
				shad_color.a = 0.6f;
				Vector2 shad_scale = Vector2.one * 30.0f;
				for (int i = 0; i < projectile_manager.num_enemy_projectiles; i++){
					index = projectile_manager.enemy_sorter[i];

					// The shadow is a fixed 30-unit, 0.6-alpha black quad using the Minimap atlas
					// region. It is drawn only when extra_gfx > 1.
					DrawQuad(projectile_manager.projectile[index].position,shad_scale,shad_color,(int)Atlas.AtlasCoordinateId.Minimap);	
				}
			}

			//flowers
			Vector2 flower_scale = Vector2.right * 50 + Vector2.up * 12.0f;
			for (int i = 0; i < projectile_manager.num_enemy_projectiles; i++){
					index = projectile_manager.enemy_sorter[i];

				// Burner projectiles get no flower; all others get one tinted with color2.
				if (projectile_manager.projectile[index].type!=ProjectileType.ENEMY_BURNER && projectile_manager.projectile[index].type!=ProjectileType.ENEMY_BURNER_LIGHT){
					DrawQuad(projectile_manager.projectile[index].position,flower_scale,projectile_manager.projectile[index].color2,(int)Atlas.AtlasCoordinateId.BeamImpact);	
				}
			}
			//balls
			for (int i = 0; i < projectile_manager.num_enemy_projectiles; i++){
				index = projectile_manager.enemy_sorter[i];
				
				DrawQuadRotated(projectile_manager.projectile[index].position,projectile_manager.projectile[index].scale,
				                projectile_manager.projectile[index].rotation,projectile_manager.projectile[index].color,
				                projectile_manager.projectile[index].texture_index);
				
			}
		}
		
		/// <summary>
		/// Draws every live item slot with its own colour, with alpha taken from the item's alpha
		/// field.
		/// </summary>
		void DrawItemsTop(){
			Color c;
			int i;

			for (i=0;i<ItemManager.MAX_ITEMS;i++){
				if (item_manager.item[i].alive){
					c = item_manager.item[i].color;
					c.a = item_manager.item[i].alpha;

					DrawQuadRotated(item_manager.item[i].position,item_manager.item[i].scale,item_manager.item[i].rotation,c,
					                item_manager.item[i].texture_index);
				}
			}
		}

		/// <summary>
		/// Draws each live particle slot with the particle's stored colour and texture index
		/// unchanged.
		/// </summary>
		void DrawParticlesBase(){
			for (int i = 0; i < particle_manager.MAX_PARTICLES; i++){
				if (particle_manager.particle[i].alive){
					DrawQuadRotated(particle_manager.particle[i].position,particle_manager.particle[i].scale, 
					                particle_manager.particle[i].rotation,particle_manager.particle[i].color,particle_manager.particle[i].tex_index);
				}
			}
		}
		
		void DrawDebug(){
			Color c = Color.green;

			// Three centred debug lines at scale 25, 50 units apart, above and at screen centre.
			DrawStringAlignCenter(debug_text1,CrossfireGame.SCREEN_CENTER - Vector2.up * 100.0f,25,c);
			DrawStringAlignCenter(debug_text2,CrossfireGame.SCREEN_CENTER - Vector2.up * 50,25,c);
			DrawStringAlignCenter(debug_text3,CrossfireGame.SCREEN_CENTER - Vector2.up * 0,25,c);
		}

		void DrawUIBack(){
			//nothing here
		}


		void DrawUIFront(){
			//overlay1 is the UI - drawn front on top of game objects
			ui_manager[(int)OverlayId.UI].Draw();
		}
		void DrawUITop(){
			//overlay2 is the Effects - drawn on absolute top
			ui_manager[(int)OverlayId.FX].Draw();
		}


		/// <summary>
		/// Steps border_fade by FRAMETIME_ACTUAL per call toward 0 or 1, clamped. It then draws the
		/// star backdrop and, unless hyper_mode is set, grid lines above and below the arena.
		/// </summary>
		void DrawBordersBack(){
			//this is only for backdrop squares
			//hyper style has only backdrop squares
			Color bgc;

			if (border_fade_out){
				border_fade = Mathf.Max(0,border_fade - CrossfireGame.FRAMETIME_ACTUAL);
			} else {
				border_fade = Mathf.Min(border_fade + CrossfireGame.FRAMETIME_ACTUAL,1);
			}

			Vector2 v;
			Vector2 scale;
			scale.x = 9;
			scale.y = 9;
			int i;

			//stars
			for (i=0;i<CrossfireGame.NUM_STARS;i++){
				// Star colour is re-rolled every frame, which makes the stars twinkle. Alpha drops
				// 0.003 per index (star 0 at 0.5, star 100 at 0.2), and depth grows 5 per index.
				bgc = Color.Lerp(C_ui_backdrop2,C_ui_highlight1,UnityEngine.Random.Range(0.1f,1f));
				bgc.a = 0.5f - i * 0.003f;

				float dif = Mathf.Abs(star_pos[i].x - CrossfireGame.ARENA_CENTER.x);

				// Stars more than 900 units from centre fade linearly: at dif 950 alpha is halved,
				// and by 1000 it reaches zero.
				if (dif>900){
					bgc.a *= ((1000 - dif) * 0.01f);
				}
				DrawQuadRotatedDepth(star_pos[i],250.0f + i * 5,scale,0,bgc,(int)Atlas.AtlasCoordinateId.BurnerBar);
			}
			
			//not hyper - so draw grid lines
			if (!hyper_mode){

			v.x = CrossfireGame.ARENA_CENTER.x;					
			scale.x = 2560;
			scale.y = 3;
			
			Color c2 = C_black;

			// Eight lines per edge, from i = 8 down to 1. Each sits i×5 outside the bottom or top
			// edge at depth i×TILE_SIZE, and its colour blends black to backdrop by
			// grid_alpha[i−1]. While border_fade < 1, alpha is replaced by border_fade.
			for (i=8;i>0;i--){
				bgc = Color.Lerp(c2,C_ui_backdrop2,grid_alpha[i-1]);

				if (border_fade<1.0f){
					bgc.a = border_fade;
				}
				
				v.y = CrossfireGame.ARENA_BOTTOM - i * 5;
				
				DrawQuadRotatedDepth(v, i * CrossfireGame.TILE_SIZE, scale, 0, bgc, (int)Atlas.AtlasCoordinateId.White);

				v.y = CrossfireGame.ARENA_TOP + i * 5;

				DrawQuadRotatedDepth(v,i * CrossfireGame.TILE_SIZE,scale,0,bgc,(int)Atlas.AtlasCoordinateId.White);
			}
			
			}
			
		}

		/// <summary>
		/// Draws foreground borders scaled by border_fade from the last DrawBordersBack call.
		/// Layers are gradient boxes (not in hyper mode), side bars at x 12 and 1268, highlight
		/// lines at y 40 and 680, then MEGABLOCKER glows.
		/// </summary>
		void DrawBorders(){
			Color c = C_ui_backdrop2;
			
			//backdrop outside of game field
			if (!hyper_mode){
			// The lower box runs from (−1280, −EDGE) to (1280, 35) and the upper one from (−1280,
			// 685) to (1280, 720 + EDGE). Both are 2560 wide and centred on x 0.
			DrawBoxGradientDownCorners(c,Vector2.right * -1280 + Vector2.up * -CrossfireGame.EDGE,Vector2.right * 2560 + 
			                           Vector2.up * 35,0.5f * border_fade);
			DrawBoxGradientUpCorners(c,Vector2.right * -1280 + Vector2.up * 685,Vector2.right * 2560 
			                         + Vector2.up * (720 + CrossfireGame.EDGE),0.5f * border_fade);
			}
			
			// The side bars use half of border_fade as alpha. The right bar is the left one turned
			// 180°.
			c.a = border_fade * 0.5f;
			
			Vector2 v;
			v.x = 12.0f;
			v.y = CrossfireGame.ARENA_CENTER.y;
			Vector2 s;
			s.x = 80.0f;
			s.y = 315;
			
			DrawQuadRotated(v,s,0,c,(int)Atlas.AtlasCoordinateId.VBarSolid);

			v.x = 1268;

			DrawQuadRotated(v,s,CrossfireGame.DEGREES_180,c,(int)Atlas.AtlasCoordinateId.VBarSolid);
			
			c = C_ui_highlight2;
			c.a = border_fade;
			
			v.x = CrossfireGame.ARENA_CENTER.x;
			v.y = 40.0f;
			
			s.x = 2560;
			s.y = 12.0f;
			
			DrawQuad(v,s,c,(int)Atlas.AtlasCoordinateId.Highlight);
			
			v.y = 680;
			
			DrawQuad(v,s,c,(int)Atlas.AtlasCoordinateId.Highlight);

			// s.x starts at 45 and is never reset in the loop, so each megablocker's ±1 width
			// jitter adds onto the previous one's within a call.
			s = Vector2.right * 45;

			int i;

			for (i=0;i<EnemyManager.MAX_ENEMIES;i++){
				if (enemy_manager.enemy[i].alive && enemy_manager.enemy[i].type == EnemyType.MEGABLOCKER){
					Enemy e = enemy_manager.enemy[i];

					// Higher fire_time lowers saturation and raises alpha and height. At fire_time
					// 1, saturation is 0.8, alpha is 0.95×alpha and height is 300 to 310.
					c = HSBColor.ConvertToColor(e.c_hue + UnityEngine.Random.Range(-0.12f,0.12f),1.0f - e.fire_time*0.2f,1.0f);
					c.a = (0.35f + 0.6f*e.fire_time)*e.alpha;
					s.y = 220 + UnityEngine.Random.Range(0f,10f) + e.fire_time * 80.0f;

					s.x += UnityEngine.Random.Range(-1f,1f);

					DrawQuad(e.position,s,c,(int)Atlas.AtlasCoordinateId.MegaBlocker);
				}
			}
		}

		/// <summary>
		/// Converts two corners into centre and half extents: (0,0) to (100,50) gives centre
		/// (50,25) and scale (50,25). alpha replaces c.a. The Up and Down variants differ only in
		/// the flip flag.
		/// </summary>
		public void DrawBoxGradientUpCorners(Color c,Vector2 v1, Vector2 v2,float alpha){
			Vector2 scale = (v2 - v1)*0.5f;//half extents
			Vector2 center = v1 + scale;
			
			c.a = alpha;
			DrawQuadFlip(center,scale,c,(int)Atlas.AtlasCoordinateId.Black,false);
		}		
		public void DrawBoxGradientDownCorners(Color c,Vector2 v1, Vector2 v2,float alpha){
			Vector2 scale = (v2 - v1)*0.5f;//half extents
			Vector2 center = v1 + scale;
			
			c.a = alpha;
			DrawQuadFlip(center,scale,c,(int)Atlas.AtlasCoordinateId.Black,true);
		}

		/// <summary>
		/// Half sizes are swapped (sy into x, sx into y) because the quad is turned a quarter turn,
		/// so sx ends up along the screen's horizontal. The Right variant turns 270° instead of
		/// 90°.
		/// </summary>
		public void DrawBoxGradientLeftSize(Color c,float x, float y,float sx, float sy){
			Vector2 center = Vector2.right * x + Vector2.up * y;

			Vector2 size = Vector2.right * (sy * 0.5f) + Vector2.up * (sx * 0.5f);
			
			DrawQuadRotated(center,size,CrossfireGame.DEGREES_90,c,(int)Atlas.AtlasCoordinateId.Black);
		}
		public void DrawBoxGradientRightSize(Color c,float x, float y,float sx, float sy){
			Vector2 center = Vector2.right * x + Vector2.up * y;
			
			Vector2 size = Vector2.right * (sy * 0.5f) + Vector2.up * (sx * 0.5f);
			
			DrawQuadRotated(center,size,CrossfireGame.DEGREES_270,c,(int)Atlas.AtlasCoordinateId.Black);
		}


		/// <summary>
		/// Must run before any atlas drawing. InitAtlas runs first, then pixel rectangles become
		/// normalised UVs with y flipped, since pixel tops count down from the image top. The
		/// right/bottom edge uses −1 to land on the last pixel: left 64, width 32 on a 1024-wide
		/// atlas gives u 0.0625 to about 0.0928.
		/// </summary>
		public void InitAtlasUVs(){
			InitAtlas();

			int len = atlas_coordinates.Length;
			atlas_left_top = new Vector2[len];
			atlas_right_bottom = new Vector2[len];
			
			for (int i=0;i<len;i++){
				atlas_left_top[i].x = (float)atlas_coordinates[i].left/(float)atlas_width;
				atlas_left_top[i].y = 1.0f - (float)atlas_coordinates[i].top/(float)atlas_height;
				atlas_right_bottom[i].x = (float)(atlas_coordinates[i].width + atlas_coordinates[i].left - 1)/(float)atlas_width;
				atlas_right_bottom[i].y = 1.0f - (float)(atlas_coordinates[i].height + atlas_coordinates[i].top - 1)/(float)atlas_height;
			}
			//adjust uv to be centered on line
			int fade_ring = (int)Atlas.AtlasCoordinateId.FadeRing;
			// The FadeRing region is inset by 2 pixels on each side horizontally.
			atlas_left_top[fade_ring].x = (float)(atlas_coordinates[fade_ring].left + 2) / (float)atlas_width;
			atlas_right_bottom[fade_ring].x = (float)(atlas_coordinates[fade_ring].width + atlas_coordinates[fade_ring].left - 1 - 2) / (float)atlas_width;

			// InitCharInfo must precede InitTextUVs, which reads char_infos.
			InitCharInfo();
			InitTextUVs();
		}

		/// <summary>
		/// Fills 256 per-character tables, one per byte code. Glyph rectangles are offsets inside
		/// the FontBorder region. Unlike the atlas UVs, the right/bottom edges have no −1. Size,
		/// offset and advance are divided by char_base, so the draw scale acts as a line-height
		/// multiplier.
		/// </summary>
		public void InitTextUVs(){
			text_left_top = new Vector2[256];
			text_right_bottom = new Vector2[256];
			text_width_height = new Vector2[256];
			text_offset = new Vector2[256];
			text_advance = new float[256];
			
			int left = atlas_coordinates[(int)Atlas.AtlasCoordinateId.FontBorder].left;
			int top = atlas_coordinates[(int)Atlas.AtlasCoordinateId.FontBorder].top;
			
			for (int i=0;i<256;i++){
				text_left_top[i].x = (float)(left + char_infos[i].x)/(float)atlas_width;
				text_left_top[i].y = 1.0f - (float)(top+char_infos[i].y)/(float)atlas_height;
				text_right_bottom[i].x = (float)(left + char_infos[i].x + char_infos[i].width)/(float)atlas_width;
				text_right_bottom[i].y = 1.0f - (float)(top + char_infos[i].y + char_infos[i].height)/(float)atlas_height;
				
				text_width_height[i].x = (float)char_infos[i].width / (float)char_base;
				text_width_height[i].y = (float)char_infos[i].height / (float)char_base;
				
				text_offset[i].x = (float)char_infos[i].xoffset / (float)char_base;
				text_offset[i].y = (float)char_infos[i].yoffset / (float)char_base;
				
				text_advance[i] = (float)char_infos[i].xadvance / (float)char_base;
			}
		}

		/// <summary>
		/// Text starts at position.x. Each glyph's x runs from its offset to offset +
		/// 2×width×scale, and its y spans ±height×scale about the negated baseline. UVs put
		/// vertices 0 and 3 on the bottom row, matching the (0,1,3)/(3,1,2) triangle order. The
		/// (byte) cast keeps only the low byte of each character.
		/// </summary>
		public void DrawStringAlignLeft(string s,Vector2 position,float scale,Color c){
			int char_code = 0;
			
			// Moves the baseline by STRING_OFFSET×scale before any glyph is placed.
			position.y -= CrossfireGame.STRING_OFFSET * scale;
			
			for (int i=0;i<s.Length;i++){
				char_code = (byte)s[i];
				
				// Spaces and glyphs past numTotalQuads emit no quad, but the pen still advances,
				// so later glyphs keep their positions.
				if (s[i]!=' ' && quadIndex<numTotalQuads){
					int i2 = quadIndex*4;
					vertices[i2].x = position.x + text_offset[char_code].x * scale;
					vertices[i2 + 1].x = position.x + text_offset[char_code].x * scale;
					vertices[i2 + 2].x = position.x + text_offset[char_code].x * scale + text_width_height[char_code].x * scale * 2;
					vertices[i2 + 3].x = position.x + text_offset[char_code].x * scale + text_width_height[char_code].x * scale * 2;					
					
					vertices[i2].y = -(position.y + text_offset[char_code].y * scale) - text_width_height[char_code].y * scale;
					vertices[i2 + 1].y = -(position.y + text_offset[char_code].y * scale) + text_width_height[char_code].y * scale;
					vertices[i2 + 2].y = -(position.y + text_offset[char_code].y * scale) + text_width_height[char_code].y * scale;
					vertices[i2 + 3].y = -(position.y + text_offset[char_code].y * scale) - text_width_height[char_code].y * scale;

					// Each glyph gets a new z_offset, so glyphs never share a depth value.
					z_offset += z_offset_inc;

					vertices[i2].z = vertices[i2 + 1].z = vertices[i2 + 2].z = vertices[i2 + 3].z = z_offset;

					colors[i2] = colors[i2 + 1] = colors[i2 + 2] = colors[i2 + 3] = c;

					UVs[i2].x = text_left_top[char_code].x;
					UVs[i2 + 1].x = text_left_top[char_code].x;
					UVs[i2 + 2].x = text_right_bottom[char_code].x;
					UVs[i2 + 3].x = text_right_bottom[char_code].x;

					UVs[i2 + 2].y = text_left_top[char_code].y;
					UVs[i2 + 3].y = text_right_bottom[char_code].y;
					UVs[i2].y = text_right_bottom[char_code].y;
					UVs[i2 + 1].y = text_left_top[char_code].y;

					quadIndex++;
				}

				position.x += text_advance[char_code] * scale * 2;
			}
		}
		/// <summary>
		/// Right-aligns text so it ends at position.x. The first pass walks the pen back by the
		/// full drawn width; for example, 3 glyphs with advance 0.5 at scale 10 move it 30 left.
		/// Characters index the tables directly, so they must be below 256.
		/// </summary>
		public void DrawStringAlignRight(string s,Vector2 position,float scale,Color c){
			int char_code = 0;
			
			position.y -= CrossfireGame.STRING_OFFSET * scale;
			
			for (int i=0;i<s.Length;i++){
				char_code = s[i];
				position.x -= text_advance[char_code] * scale * 2;
			}

			for (int i=0;i<s.Length;i++){
				char_code = s[i];
				
				if (s[i]!=' ' && quadIndex<numTotalQuads){
					int i2 = quadIndex*4;
					vertices[i2].x = position.x + text_offset[char_code].x * scale;
					vertices[i2 + 1].x = position.x + text_offset[char_code].x * scale;
					vertices[i2 + 2].x = position.x + text_offset[char_code].x * scale + text_width_height[char_code].x * scale * 2;
					vertices[i2 + 3].x = position.x + text_offset[char_code].x * scale + text_width_height[char_code].x * scale * 2;					
					
					vertices[i2].y = -(position.y + text_offset[char_code].y * scale) - text_width_height[char_code].y * scale;
					vertices[i2 + 1].y = -(position.y + text_offset[char_code].y * scale) + text_width_height[char_code].y * scale;
					vertices[i2 + 2].y = -(position.y + text_offset[char_code].y * scale) + text_width_height[char_code].y * scale;
					vertices[i2 + 3].y = -(position.y + text_offset[char_code].y * scale) - text_width_height[char_code].y * scale;

					z_offset += z_offset_inc;

					vertices[i2].z = vertices[i2 + 1].z = vertices[i2 + 2].z = vertices[i2 + 3].z = z_offset;

					colors[i2] = colors[i2 + 1] = colors[i2 + 2] = colors[i2 + 3] = c;

					UVs[i2].x = text_left_top[char_code].x;
					UVs[i2 + 1].x = text_left_top[char_code].x;
					UVs[i2 + 2].x = text_right_bottom[char_code].x;
					UVs[i2 + 3].x = text_right_bottom[char_code].x;

					UVs[i2 + 2].y = text_left_top[char_code].y;
					UVs[i2 + 3].y = text_right_bottom[char_code].y;
					UVs[i2].y = text_right_bottom[char_code].y;
					UVs[i2 + 1].y = text_left_top[char_code].y;

					quadIndex++;
				}
				
				position.x += text_advance[char_code] * scale * 2;
			}
		}

		/// <summary>
		/// Centres text on position.x. The first pass subtracts advance×scale, half the 2×scale pen
		/// step, so the 30-wide string in the example above starts 15 left. Characters must be
		/// below 256.
		/// </summary>
		public void DrawStringAlignCenter(string s,Vector2 position,float scale,Color c){
			int char_code = 0;

			position.y -= CrossfireGame.STRING_OFFSET * scale;
			
			for (int i=0;i<s.Length;i++){
				char_code = s[i];
				position.x -= text_advance[char_code] * scale;
			}
			for (int i=0;i<s.Length;i++){
				char_code = s[i];
				
				if (s[i]!=' ' && quadIndex<numTotalQuads){
					int i2 = quadIndex*4;
					vertices[i2].x = position.x + text_offset[char_code].x * scale;
					vertices[i2 + 1].x = position.x + text_offset[char_code].x * scale;
					vertices[i2 + 2].x = position.x + text_offset[char_code].x * scale + text_width_height[char_code].x * scale * 2;
					vertices[i2 + 3].x = position.x + text_offset[char_code].x * scale + text_width_height[char_code].x * scale * 2;					
					
					vertices[i2].y = -(position.y + text_offset[char_code].y * scale) - text_width_height[char_code].y * scale;
					vertices[i2 + 1].y = -(position.y + text_offset[char_code].y * scale) + text_width_height[char_code].y * scale;
					vertices[i2 + 2].y = -(position.y + text_offset[char_code].y * scale) + text_width_height[char_code].y * scale;
					vertices[i2 + 3].y = -(position.y + text_offset[char_code].y * scale) - text_width_height[char_code].y * scale;

					z_offset += z_offset_inc;

					vertices[i2].z = vertices[i2 + 1].z = vertices[i2 + 2].z = vertices[i2 + 3].z = z_offset;

					colors[i2] = colors[i2 + 1] = colors[i2 + 2] = colors[i2 + 3] = c;

					UVs[i2].x = text_left_top[char_code].x;
					UVs[i2 + 1].x = text_left_top[char_code].x;
					UVs[i2 + 2].x = text_right_bottom[char_code].x;
					UVs[i2 + 3].x = text_right_bottom[char_code].x;

					UVs[i2 + 2].y = text_left_top[char_code].y;
					UVs[i2 + 3].y = text_right_bottom[char_code].y;
					UVs[i2].y = text_right_bottom[char_code].y;
					UVs[i2 + 1].y = text_left_top[char_code].y;

					quadIndex++;
				}
				
				position.x += text_advance[char_code] * scale * 2;
			}
		}

		/// <summary>
		/// Allocates X_STEPS buffer sets, where set i holds 256 + i×X_QUADS_STEP quads. It also
		/// allocates one MX set sized 256 + 39×X_QUADS_STEP and the overlay UI set. The active
		/// arrays then point at set 0.
		/// </summary>
		public void InitXArrays(){
			// Quality 0 and 1 share the step of 64. Any other value keeps the previous
			// X_QUADS_STEP.
			switch(game_manager.ipowerful)
			{
			case 0:
			case 1:
				X_QUADS_STEP = 64;
				break;
			case 2:
				X_QUADS_STEP = 96;
				break;
			case 3:
				X_QUADS_STEP = 128;
				break;
			}

			// For example, step 64 gives 2752 quads, 96 gives 4000, and 128 gives 5248.
			MXnumQuads = 256 + 39 * X_QUADS_STEP;

			MXvertices = new Vector3[MXnumQuads * 4];
			MXcolors = new Color[MXnumQuads * 4];
			MXUVs = new Vector2[MXnumQuads * 4];
			MXtriIndices = new int[MXnumQuads * 6];
		
			int quad_count;
			XnumQuads = new int[X_STEPS];
			Xvertices = new Vector3[X_STEPS][];
			XUVs = new Vector2[X_STEPS][];
			Xcolors = new Color[X_STEPS][];
			XtriIndices = new int[X_STEPS][];
			//use subarrays for each step
			for (int i = 0; i < X_STEPS; i++){
				// With step 64, set 0 has 256 quads and set 1 has 320.
				quad_count = 256 + i * X_QUADS_STEP;
				XnumQuads[i] = quad_count;

				Xvertices[i] = new Vector3[quad_count * 4];
				XUVs[i] = new Vector2[quad_count * 4];
				Xcolors[i] = new Color[quad_count * 4];
				XtriIndices[i] = new int[quad_count * 6];
				
				for (int j=0;j<quad_count;j++){
					// Each quad's four vertices form the triangles (0,1,3) and (3,1,2). The string
					// drawers rely on this same vertex order.
					XtriIndices[i][j*6] = j * 4;
					XtriIndices[i][j*6 + 1] = j * 4 + 1;
					XtriIndices[i][j*6 + 2] = j * 4 + 3;
					XtriIndices[i][j*6 + 3] = j * 4 + 3;
					XtriIndices[i][j*6 + 4] = j * 4 + 1;
					XtriIndices[i][j*6 + 5] = j * 4 + 2;
				}
			}

			for (int i=0;i<MXnumQuads;i++){
				MXtriIndices[i*6] = i * 4;
				MXtriIndices[i*6 + 1] = i * 4 + 1;
				MXtriIndices[i*6 + 2] = i * 4 + 3;
				MXtriIndices[i*6 + 3] = i * 4 + 3;
				MXtriIndices[i*6 + 4] = i * 4 + 1;
				MXtriIndices[i*6 + 5] = i * 4 + 2;
			}

			//set up base arrays
			//set arrays to step 1
			vertices = Xvertices[0];
			// These are references to set 0's arrays, not copies, so writes through vertices or
			// UVs land in Xvertices[0] or XUVs[0].
			UVs = XUVs[0];
			colors = Xcolors[0];
			triIndices = XtriIndices[0];
			// String drawing is capped at set 0's 256 quads until another set is selected.
			numTotalQuads = XnumQuads[0];
			prevXSteps = 0;
			
			meshReset = true; //trigger a mesh reset

			//overlay ui art

			quad_count = OVERLAY_UI_MAX_QUADS;

			// The overlay UI buffers have a fixed OVERLAY_UI_MAX_QUADS size and use the same
			// two-triangle index pattern.
			u_vertices = new Vector3[quad_count * 4];
			u_UVs = new Vector2[quad_count * 4];
			u_colors = new Color[quad_count * 4];
			u_triIndices = new int[quad_count * 6];

			for (int j=0;j<quad_count;j++){
				u_triIndices[j*6] = j * 4;
				u_triIndices[j*6 + 1] = j * 4 + 1;
				u_triIndices[j*6 + 2] = j * 4 + 3;
				u_triIndices[j*6 + 3] = j * 4 + 3;
				u_triIndices[j*6 + 4] = j * 4 + 1;
				u_triIndices[j*6 + 5] = j * 4 + 2;
			}
		}

		/// <summary>
		/// Restarts the per-glyph depth counter that the string drawers increment.
		/// </summary>
		public void DrawingInit(){
			z_offset = 1.0f;
		}
	}
}
