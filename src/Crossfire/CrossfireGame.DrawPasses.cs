/*
 * Builds the sprite-sheet lookup table and renders each frame for the partial CrossfireGame class.
 * Draw picks a pass from game_state. MenuDraw and GameplayDraw share a fixed sequence: setup, UI
 * backing and borders, then the play field in gameplay, then UI front, pause dimming, top UI and
 * touch trails, and finally a separate overlay pass for score, pause and control buttons. Most
 * effects keep their own fade or pulse fields between frames and step them once per call by
 * FRAMETIME_ACTUAL or FRAMETIME_MINIMUM, so how fast they change depends on how often these
 * methods run.
 */
using UnityEngine;


namespace Crossfire
{
	public partial class CrossfireGame
	{
		/// <summary>
		/// Fills atlas_coordinates with 82 pixel rectangles in the sheet, each set as left, top,
		/// width and height. For example, entry 24 covers columns 1 to 384 and rows 1 to 384, and
		/// entry 74 ends at column 833 + 176 = 1009.
		/// </summary>
		public void InitAtlas()
		{
			// The sheet is 1024 pixels square: the furthest sprite edge above is 1021.
			atlas_width = atlas_height = 1024;
			// Elements are never constructed before their fields are written. That only works if
			// AtlasCoord is a value type; if it were a class, every slot would start as null and
			// the first assignment would throw.
			atlas_coordinates = new AtlasCoord[82];
			// Entries are set in index order from 0 through 81. Every index in the array gets all
			// four fields, so no entry is left at its default zero size.
			atlas_coordinates[0].left = 971;
			atlas_coordinates[0].top = 391;
			atlas_coordinates[0].width = 32;
			atlas_coordinates[0].height = 32;
			atlas_coordinates[1].left = 965;
			atlas_coordinates[1].top = 749;
			atlas_coordinates[1].width = 32;
			atlas_coordinates[1].height = 32;
			atlas_coordinates[2].left = 965;
			atlas_coordinates[2].top = 715;
			atlas_coordinates[2].width = 32;
			atlas_coordinates[2].height = 32;
			atlas_coordinates[3].left = 343;
			atlas_coordinates[3].top = 387;
			atlas_coordinates[3].width = 32;
			atlas_coordinates[3].height = 32;
			atlas_coordinates[4].left = 1005;
			atlas_coordinates[4].top = 279;
			atlas_coordinates[4].width = 16;
			atlas_coordinates[4].height = 16;
			atlas_coordinates[5].left = 293;
			atlas_coordinates[5].top = 387;
			atlas_coordinates[5].width = 48;
			atlas_coordinates[5].height = 48;
			atlas_coordinates[6].left = 715;
			atlas_coordinates[6].top = 945;
			atlas_coordinates[6].width = 128;
			atlas_coordinates[6].height = 32;
			atlas_coordinates[7].left = 965;
			atlas_coordinates[7].top = 817;
			atlas_coordinates[7].width = 32;
			atlas_coordinates[7].height = 32;
			atlas_coordinates[8].left = 517;
			atlas_coordinates[8].top = 895;
			atlas_coordinates[8].width = 32;
			atlas_coordinates[8].height = 32;
			atlas_coordinates[9].left = 971;
			atlas_coordinates[9].top = 1;
			atlas_coordinates[9].width = 32;
			atlas_coordinates[9].height = 128;
			atlas_coordinates[10].left = 971;
			atlas_coordinates[10].top = 131;
			atlas_coordinates[10].width = 32;
			atlas_coordinates[10].height = 128;
			atlas_coordinates[11].left = 585;
			atlas_coordinates[11].top = 439;
			atlas_coordinates[11].width = 144;
			atlas_coordinates[11].height = 144;
			atlas_coordinates[12].left = 825;
			atlas_coordinates[12].top = 293;
			atlas_coordinates[12].width = 144;
			atlas_coordinates[12].height = 144;
			atlas_coordinates[13].left = 825;
			atlas_coordinates[13].top = 1;
			atlas_coordinates[13].width = 144;
			atlas_coordinates[13].height = 144;
			atlas_coordinates[14].left = 83;
			atlas_coordinates[14].top = 761;
			atlas_coordinates[14].width = 80;
			atlas_coordinates[14].height = 80;
			atlas_coordinates[15].left = 1;
			atlas_coordinates[15].top = 761;
			atlas_coordinates[15].width = 80;
			atlas_coordinates[15].height = 80;
			atlas_coordinates[16].left = 719;
			atlas_coordinates[16].top = 797;
			atlas_coordinates[16].width = 80;
			atlas_coordinates[16].height = 80;
			atlas_coordinates[17].left = 801;
			atlas_coordinates[17].top = 797;
			atlas_coordinates[17].width = 80;
			atlas_coordinates[17].height = 80;
			atlas_coordinates[18].left = 733;
			atlas_coordinates[18].top = 585;
			atlas_coordinates[18].width = 128;
			atlas_coordinates[18].height = 128;
			atlas_coordinates[19].left = 977;
			atlas_coordinates[19].top = 585;
			atlas_coordinates[19].width = 32;
			atlas_coordinates[19].height = 128;
			atlas_coordinates[20].left = 1;
			atlas_coordinates[20].top = 533;
			atlas_coordinates[20].width = 64;
			atlas_coordinates[20].height = 144;
			atlas_coordinates[21].left = 1005;
			atlas_coordinates[21].top = 131;
			atlas_coordinates[21].width = 16;
			atlas_coordinates[21].height = 128;
			atlas_coordinates[22].left = 971;
			atlas_coordinates[22].top = 261;
			atlas_coordinates[22].width = 32;
			atlas_coordinates[22].height = 128;
			atlas_coordinates[23].left = 1005;
			atlas_coordinates[23].top = 1;
			atlas_coordinates[23].width = 16;
			atlas_coordinates[23].height = 128;
			atlas_coordinates[24].left = 1;
			atlas_coordinates[24].top = 1;
			atlas_coordinates[24].width = 384;
			atlas_coordinates[24].height = 384;
			atlas_coordinates[25].left = 213;
			atlas_coordinates[25].top = 533;
			atlas_coordinates[25].width = 48;
			atlas_coordinates[25].height = 48;
			atlas_coordinates[26].left = 1;
			atlas_coordinates[26].top = 679;
			atlas_coordinates[26].width = 64;
			atlas_coordinates[26].height = 64;
			atlas_coordinates[27].left = 883;
			atlas_coordinates[27].top = 715;
			atlas_coordinates[27].width = 80;
			atlas_coordinates[27].height = 80;
			atlas_coordinates[28].left = 883;
			atlas_coordinates[28].top = 797;
			atlas_coordinates[28].width = 80;
			atlas_coordinates[28].height = 80;
			atlas_coordinates[29].left = 411;
			atlas_coordinates[29].top = 813;
			atlas_coordinates[29].width = 80;
			atlas_coordinates[29].height = 80;
			atlas_coordinates[30].left = 679;
			atlas_coordinates[30].top = 147;
			atlas_coordinates[30].width = 144;
			atlas_coordinates[30].height = 144;
			atlas_coordinates[31].left = 825;
			atlas_coordinates[31].top = 147;
			atlas_coordinates[31].width = 144;
			atlas_coordinates[31].height = 144;
			atlas_coordinates[32].left = 533;
			atlas_coordinates[32].top = 293;
			atlas_coordinates[32].width = 144;
			atlas_coordinates[32].height = 144;
			atlas_coordinates[33].left = 387;
			atlas_coordinates[33].top = 1;
			atlas_coordinates[33].width = 144;
			atlas_coordinates[33].height = 144;
			atlas_coordinates[34].left = 387;
			atlas_coordinates[34].top = 293;
			atlas_coordinates[34].width = 144;
			atlas_coordinates[34].height = 144;
			atlas_coordinates[35].left = 533;
			atlas_coordinates[35].top = 147;
			atlas_coordinates[35].width = 144;
			atlas_coordinates[35].height = 144;
			atlas_coordinates[36].left = 293;
			atlas_coordinates[36].top = 439;
			atlas_coordinates[36].width = 144;
			atlas_coordinates[36].height = 144;
			atlas_coordinates[37].left = 147;
			atlas_coordinates[37].top = 387;
			atlas_coordinates[37].width = 144;
			atlas_coordinates[37].height = 144;
			atlas_coordinates[38].left = 493;
			atlas_coordinates[38].top = 813;
			atlas_coordinates[38].width = 80;
			atlas_coordinates[38].height = 80;
			atlas_coordinates[39].left = 247;
			atlas_coordinates[39].top = 813;
			atlas_coordinates[39].width = 80;
			atlas_coordinates[39].height = 80;
			atlas_coordinates[40].left = 329;
			atlas_coordinates[40].top = 813;
			atlas_coordinates[40].width = 80;
			atlas_coordinates[40].height = 80;
			atlas_coordinates[41].left = 165;
			atlas_coordinates[41].top = 813;
			atlas_coordinates[41].width = 80;
			atlas_coordinates[41].height = 80;
			atlas_coordinates[42].left = 719;
			atlas_coordinates[42].top = 715;
			atlas_coordinates[42].width = 80;
			atlas_coordinates[42].height = 80;
			atlas_coordinates[43].left = 877;
			atlas_coordinates[43].top = 439;
			atlas_coordinates[43].width = 144;
			atlas_coordinates[43].height = 144;
			atlas_coordinates[44].left = 1;
			atlas_coordinates[44].top = 387;
			atlas_coordinates[44].width = 144;
			atlas_coordinates[44].height = 144;
			atlas_coordinates[45].left = 801;
			atlas_coordinates[45].top = 715;
			atlas_coordinates[45].width = 80;
			atlas_coordinates[45].height = 80;
			atlas_coordinates[46].left = 603;
			atlas_coordinates[46].top = 585;
			atlas_coordinates[46].width = 128;
			atlas_coordinates[46].height = 128;
			atlas_coordinates[47].left = 213;
			atlas_coordinates[47].top = 585;
			atlas_coordinates[47].width = 128;
			atlas_coordinates[47].height = 128;
			atlas_coordinates[48].left = 583;
			atlas_coordinates[48].top = 945;
			atlas_coordinates[48].width = 64;
			atlas_coordinates[48].height = 64;
			atlas_coordinates[49].left = 575;
			atlas_coordinates[49].top = 813;
			atlas_coordinates[49].width = 128;
			atlas_coordinates[49].height = 64;
			atlas_coordinates[50].left = 197;
			atlas_coordinates[50].top = 715;
			atlas_coordinates[50].width = 128;
			atlas_coordinates[50].height = 96;
			atlas_coordinates[51].left = 343;
			atlas_coordinates[51].top = 585;
			atlas_coordinates[51].width = 128;
			atlas_coordinates[51].height = 128;
			atlas_coordinates[52].left = 679;
			atlas_coordinates[52].top = 293;
			atlas_coordinates[52].width = 144;
			atlas_coordinates[52].height = 144;
			atlas_coordinates[53].left = 533;
			atlas_coordinates[53].top = 1;
			atlas_coordinates[53].width = 144;
			atlas_coordinates[53].height = 144;
			atlas_coordinates[54].left = 731;
			atlas_coordinates[54].top = 439;
			atlas_coordinates[54].width = 144;
			atlas_coordinates[54].height = 144;
			atlas_coordinates[55].left = 679;
			atlas_coordinates[55].top = 1;
			atlas_coordinates[55].width = 144;
			atlas_coordinates[55].height = 144;
			atlas_coordinates[56].left = 387;
			atlas_coordinates[56].top = 147;
			atlas_coordinates[56].width = 144;
			atlas_coordinates[56].height = 144;
			atlas_coordinates[57].left = 1;
			atlas_coordinates[57].top = 843;
			atlas_coordinates[57].width = 144;
			atlas_coordinates[57].height = 48;
			atlas_coordinates[58].left = 473;
			atlas_coordinates[58].top = 585;
			atlas_coordinates[58].width = 128;
			atlas_coordinates[58].height = 128;
			atlas_coordinates[59].left = 67;
			atlas_coordinates[59].top = 533;
			atlas_coordinates[59].width = 144;
			atlas_coordinates[59].height = 128;
			atlas_coordinates[60].left = 259;
			atlas_coordinates[60].top = 895;
			atlas_coordinates[60].width = 256;
			atlas_coordinates[60].height = 64;
			atlas_coordinates[61].left = 1;
			atlas_coordinates[61].top = 895;
			atlas_coordinates[61].width = 256;
			atlas_coordinates[61].height = 64;
			atlas_coordinates[62].left = 575;
			atlas_coordinates[62].top = 879;
			atlas_coordinates[62].width = 256;
			atlas_coordinates[62].height = 64;
			atlas_coordinates[63].left = 863;
			atlas_coordinates[63].top = 585;
			atlas_coordinates[63].width = 112;
			atlas_coordinates[63].height = 128;
			atlas_coordinates[64].left = 1005;
			atlas_coordinates[64].top = 261;
			atlas_coordinates[64].width = 16;
			atlas_coordinates[64].height = 16;
			atlas_coordinates[65].left = 947;
			atlas_coordinates[65].top = 945;
			atlas_coordinates[65].width = 64;
			atlas_coordinates[65].height = 16;
			atlas_coordinates[66].left = 965;
			atlas_coordinates[66].top = 783;
			atlas_coordinates[66].width = 32;
			atlas_coordinates[66].height = 32;
			atlas_coordinates[67].left = 845;
			atlas_coordinates[67].top = 945;
			atlas_coordinates[67].width = 32;
			atlas_coordinates[67].height = 32;
			atlas_coordinates[68].left = 913;
			atlas_coordinates[68].top = 945;
			atlas_coordinates[68].width = 32;
			atlas_coordinates[68].height = 32;
			atlas_coordinates[69].left = 879;
			atlas_coordinates[69].top = 945;
			atlas_coordinates[69].width = 32;
			atlas_coordinates[69].height = 32;
			atlas_coordinates[70].left = 523;
			atlas_coordinates[70].top = 715;
			atlas_coordinates[70].width = 96;
			atlas_coordinates[70].height = 96;
			atlas_coordinates[71].left = 621;
			atlas_coordinates[71].top = 715;
			atlas_coordinates[71].width = 96;
			atlas_coordinates[71].height = 96;
			atlas_coordinates[72].left = 327;
			atlas_coordinates[72].top = 715;
			atlas_coordinates[72].width = 96;
			atlas_coordinates[72].height = 96;
			atlas_coordinates[73].left = 649;
			atlas_coordinates[73].top = 945;
			atlas_coordinates[73].width = 64;
			atlas_coordinates[73].height = 64;
			atlas_coordinates[74].left = 833;
			atlas_coordinates[74].top = 879;
			atlas_coordinates[74].width = 176;
			atlas_coordinates[74].height = 64;
			atlas_coordinates[75].left = 439;
			atlas_coordinates[75].top = 439;
			atlas_coordinates[75].width = 144;
			atlas_coordinates[75].height = 144;
			atlas_coordinates[76].left = 517;
			atlas_coordinates[76].top = 945;
			atlas_coordinates[76].width = 64;
			atlas_coordinates[76].height = 64;
			atlas_coordinates[77].left = 425;
			atlas_coordinates[77].top = 715;
			atlas_coordinates[77].width = 96;
			atlas_coordinates[77].height = 96;
			atlas_coordinates[78].left = 67;
			atlas_coordinates[78].top = 663;
			atlas_coordinates[78].width = 128;
			atlas_coordinates[78].height = 96;
			atlas_coordinates[79].left = 439;
			atlas_coordinates[79].top = 726;
			atlas_coordinates[79].width = 74;
			atlas_coordinates[79].height = 74;
			atlas_coordinates[80].left = 126;
			atlas_coordinates[80].top = 107;
			atlas_coordinates[80].width = 63;
			atlas_coordinates[80].height = 56;
			// Entry 81 is the widest block in the table: 288 by 144, spanning columns 387 to 674
			// and rows 293 to 436.
			atlas_coordinates[81].left = 387;
			atlas_coordinates[81].top = 293;
			atlas_coordinates[81].width = 288;
			atlas_coordinates[81].height = 144;
		}
		
		// Open GL Drawing For Base Game (Everything In Play Space) 
		public void Draw()
		{
			// Any game_state not listed in this switch draws nothing at all this frame.
			switch(game_state)
			{
				// These states always use the menu pass, whatever ingame_options is.
				case GameState.GS_MAIN_MENU:
				case GameState.GS_MODE_SELECT:
				case GameState.GS_WAVE_SELECT:
				case GameState.GS_STORY:
				case GameState.GS_ENDING:
				case GameState.GS_ACHIEVEMENTS:
				case GameState.GS_MUSIC_PLAYER:
					// TAPJOY: no longer main menu only
				case GameState.GS_TAPJOY_FAIL:
				case GameState.GS_CHARTBOOST_FAIL:
				case GameState.GS_GPGS_FAIL:
					MenuDraw();
					break;
				case GameState.GS_UNLOCKS:
				case GameState.GS_OPTIONS:
				case GameState.GS_OPTIONS2:
				case GameState.GS_CONTROLS:
				case GameState.GS_VICTORY_POINTS:
				case GameState.GS_VICTORY_POINTS2:
				case GameState.GS_STORE:
				case GameState.GS_STORE2:
				case GameState.GS_GOOGLE_PLAY:
					// With ingame_options set, these option and store screens are drawn over the
					// live play field through the gameplay pass; otherwise they get the plain menu
					// pass.
					if(ingame_options)
					{
						GameplayDraw();
						break;
					}
					
					// else fall through to MENU_DRAW
					MenuDraw();
					break;
				// Only this state always draws the full play field.
				case GameState.GS_GAMEPLAY:
					GameplayDraw();
					break;
			}
		}



		/// <summary>
		/// Runs the shared frame sequence without any play-field objects: no items, players,
		/// enemies, projectiles or particles.
		/// </summary>
		public void MenuDraw()
		{
			// DrawingInit and StartDrawing come first; EndDrawing closes the main batch before the
			// overlay batch opens, so the two batches never interleave.
			DrawingInit();
			StartDrawing();
			
			// Offset all of these back in line with other objects.
			z_offset += 200f;
			// The +200 and -200 around this call leave z_offset at the same value for every later
			// draw, so only DrawUIBack sees the shifted depth.
			DrawUIBack();
			z_offset -= 200f;

			DrawBordersBack();
			DrawBorders();
			DrawDebug();
			
			DrawUIFront();
			
			// PauseFade runs after DrawUIFront and before DrawUITop and DrawTouchTracer. The top
			// UI and touch trails are therefore submitted only after FadeQuads has been called.
			PauseFade();
			DrawUITop();
			DrawTouchTracer();
			
			EndDrawing();

			// overlay
			StartOverlayDrawing();
			// DrawOverlay also steps all the overlay fade timers. Those timers advance only on
			// frames where one of the two draw passes runs.
			DrawOverlay();
			EndOverlayDrawing();
		}


		/// <summary>
		/// Uses the same opening and closing sequence as MenuDraw, with the play-field objects
		/// inserted between DrawDebug and DrawUIFront.
		/// </summary>
		public void	GameplayDraw()
		{
			DrawingInit();
			StartDrawing();

			// Offset all of these back in line with other objects.
			z_offset += 200f;
			DrawUIBack();
			z_offset -= 200f;

			DrawBordersBack();
			DrawBorders();
			DrawDebug();
			
			// The glow pass is skipped unless extra_gfx is at least 2. It runs before items,
			// players and enemies are drawn.
			if(extra_gfx > 1)
				GlowGame();

			DrawItemsTop();
			DrawParticlesBase();
	
			// Players are drawn before player shots, and both come before enemies.
			DrawPlayersBase();
			
			// Draw Friendlier Shots First...
			DrawProjectilesPlayer();
			
			// DrawEnemiesBase and DrawEnemiesTop are called back to back. Enemy projectiles follow
			// them, and DrawUIFront comes after all play-field objects.
			DrawEnemiesBase();
			
			DrawEnemiesTop();
			
			// Draw Enemeny Shots After Enemies...
			DrawProjectilesEnemy();

			DrawUIFront();
			
			PauseFade();
			DrawUITop();
			DrawTouchTracer();
			
			EndDrawing();

			// overlay
			StartOverlayDrawing();
			DrawOverlay();
			EndOverlayDrawing();
		}
		
		/// <summary>
		/// Adds soft coloured quads behind live items, player projectiles, live players and live
		/// enemies. All of them pass the same trailing argument 48 to DrawQuad and differ only in
		/// size and colour.
		/// </summary>
		public void GlowGame()
		{			
			// Draws A Glow Around Certain Game Objects. These attempt to replicate the smooth gradients (and blooms) to be found on these objects
			for(int i = 0; i < ItemManager.MAX_ITEMS; i++)
			{
				// Every item slot up to MAX_ITEMS is scanned; dead slots are skipped.
				if(item_manager.item[i].alive)
				{
					Color temp_color;
					// Health items get a smaller, fainter halo. With scale (10,10) and alpha 1, a
					// health item draws 20 by 20 at alpha 0.2, and any other item draws 25 by 25
					// at alpha 0.3.
					if(item_manager.item[i].type == ItemType.IT_HEALTH)
					{
						temp_color = item_manager.item[i].color;
						
						temp_color.a = item_manager.item[i].alpha * 0.2f;
						DrawQuad(item_manager.item[i].position,item_manager.item[i].scale*2f,temp_color,48);				
					}
					else
					{
						temp_color = item_manager.item[i].color;
						
						temp_color.a = item_manager.item[i].alpha * 0.3f;
						DrawQuad(item_manager.item[i].position,item_manager.item[i].scale*2.5f,temp_color,48);				
					}
				}
			}
			
			int pp;
			// Only the first num_player_projectiles entries of player_sorter are read. Each entry
			// is an index into projectile_manager.projectile, so there is no alive check here.
			for(int i = 0; i < projectile_manager.num_player_projectiles; i++)
			{
				pp = projectile_manager.player_sorter[i];
				
				Color temp_color = projectile_manager.projectile[pp].color;
				// The halo alpha is fixed at 0.3 and its size at 50, regardless of the
				// projectile's own alpha or size.
				temp_color.a = 0.3f;
				DrawQuad(projectile_manager.projectile[pp].position,Vector2.one*50f,temp_color,48);				
			}
			
			// Players are checked up to num_players, not a fixed maximum, and each glow is a
			// constant 80 by 80.
			for(int i = 0; i < player_manager.num_players; i++)
			{
				if(player_manager.player[i].alive)
				{
					Color temp_color = player_manager.player[i].color;
					
					temp_color.a = player_manager.player[i].alpha * 0.3f;
					DrawQuad(player_manager.player[i].position,(Vector2.one)*80f,temp_color,48);				
				}
			}
			// Unlike players, enemies are scanned across every slot up to MAX_ENEMIES and filtered
			// on alive.
			for(int i = 0; i < EnemyManager.MAX_ENEMIES; i++)
			{
				if(enemy_manager.enemy[i].alive)
				{
					Enemy e = enemy_manager.enemy[i];
					
					// The hue gets a new random offset in -0.1 to 0.1 on every call, so an enemy's
					// glow colour shifts frame to frame. Saturation is raised by 0.1 and
					// brightness is fixed at 0.7.
					Color temp_color = HSBColor.ConvertToColor(	e.c_hue + Random.Range(-0.1f,0.1f),
					                                  	       	e.c_saturation + 0.1f,
					                                  	       	0.7f
					                                   	    );
					// The glow follows the enemy's alpha at one fifth strength, so an enemy at
					// alpha 0.5 gets a glow alpha of 0.1.
					temp_color.a = 0.2f*e.alpha;					
					
					// Mega enemies get a halo twice as wide: 130 instead of 65.
					DrawQuad(	e.position,
								(Vector2.one) * (e.mega ? 130f : 65f),
								temp_color,48
					);				
				}
			}
		}
		
		/// <summary>
		/// pause_fade moves toward 0.3 while paused or while gameplay is in sub_state 7, and toward
		/// 1 otherwise. The condition groups as paused || (GS_GAMEPLAY &amp;&amp; sub_state == 7).
		/// Each call changes it by twice FRAMETIME_ACTUAL; at 0.016 per frame, going from 1 down to
		/// 0.3 takes about 22 calls.
		/// </summary>
		public void PauseFade()
		{
			// fades the game and enables the pause buttons
			if(paused || game_state == GameState.GS_GAMEPLAY && sub_state == 7)
					pause_fade = Mathf.Max(0.3f, pause_fade - FRAMETIME_ACTUAL*2f); // fade the colors to darker
			else
					pause_fade = Mathf.Min(1f, pause_fade + FRAMETIME_ACTUAL*2f); // fade the colors to normal
			
			// FadeQuads is skipped entirely once pause_fade is back at exactly 1.
			if(pause_fade < 1)
					FadeQuads(pause_fade);
		}
		
		/// <summary>
		/// Draws the points pop-up, the earned-points pop-up, the pause button, the score bubble,
		/// the movement pad and the super and warp buttons. Each element's opacity comes from its
		/// own fade field, which this method steps every call.
		/// </summary>
		private void DrawOverlay()
		{
			Vector2 temp_vector = Vector2.zero;
			Color temp_color;

			// Draw point increase.
			overlay_victory_pulse = Mathf.Max(overlay_victory_pulse - FRAMETIME_ACTUAL * 1f, 0f);
			// The pulse is clamped to at most 1 only for the fade, so a pulse set above 1 keeps
			// the banner fully opaque until it decays to 1. A pulse of 2.5 stays fully opaque for
			// 1.5 worth of accumulated frame time.
			overlay_fade_victory = Mathf.Min(overlay_victory_pulse, 1f);
			
			// The banner is a 200 by 20 quad with a 49.5 by 18 quad on top, both centred on the
			// screen 20 units below OVERLAY_TOP. Below 0.01 nothing is drawn.
			if(overlay_fade_victory > 0.01f)
			{
				// Draw Point Icon.
				temp_color = C_ui_outline1;
				temp_color.a = overlay_fade_victory;
				
				temp_vector.x = SCREEN_CENTER.x;
				temp_vector.y = OVERLAY_TOP + 20f;
				
				DrawQuad(temp_vector, Vector2.right*200f + Vector2.up*20f, temp_color,62);
				
				// Draw Point Icon.
				temp_color = C_ui_outline2;
				temp_color.a = overlay_fade_victory;

				DrawQuad(temp_vector, Vector2.right*49.5f + Vector2.up*18f, temp_color, 74);
				
				// Draw "+" and points.
				temp_color = C_ui_highlight2;
				temp_color.a = overlay_fade_victory;

				temp_vector.y += 1;
				
				// The text is nudged one unit down from the quads' centre.
				DrawStringAlignCenter(ConvertToScore(victory_points), temp_vector,15, temp_color);
			}
			
			
			// TAPJOY: Offers Screen
			overlay_tapjoy_pulse = Mathf.Max(overlay_tapjoy_pulse - FRAMETIME_ACTUAL * 1f, 0f);
			// The earned-points banner uses the same position, sizes and colours as the points
			// banner; only its text differs.
			overlay_fade_tapjoy = Mathf.Min(overlay_tapjoy_pulse, 1f);
			
			// overrides the VP_UP overlay
			if(overlay_fade_victory > 0.01f)
			{
				// While the points banner is visible, the earned-points pulse is zeroed rather
				// than paused. An earned-points banner raised during that time is dropped, not
				// shown afterwards.
				overlay_fade_tapjoy = 0f;
				overlay_tapjoy_pulse = 0f;
			}
			
			if(overlay_fade_tapjoy > 0.01f)
			{
				// Draw Point Icon.
				temp_color = C_ui_outline1;
				temp_color.a = overlay_fade_tapjoy;
				
				temp_vector.x = SCREEN_CENTER.x;
				temp_vector.y = OVERLAY_TOP + 20f;
				
				DrawQuad(temp_vector, Vector2.right*200f + Vector2.up*20f, temp_color, 62);
				
				// Draw Point Icon (Half)
				temp_color = C_ui_outline2;
				temp_color.a = overlay_fade_tapjoy;

				DrawQuad(temp_vector, Vector2.right*49.5f + Vector2.up*18f, temp_color, 74);
				
				// Draw "+" and points.
				temp_color = C_ui_highlight2;
				temp_color.a = overlay_fade_tapjoy;

				temp_vector.y += 1;
				
				// TAPJOY: earned score
				DrawStringAlignCenter((lastEarnedPoints) + " VP EARNED!", temp_vector, 15, temp_color);
			}
			
			
			// Turns Off Pause And Buttons If Not In Gameplay.
			bool in_gameplay = false;
			// A frame counts as gameplay for the overlay only when not paused, player 0 is alive,
			// and sub_state is neither 6 nor 9. This reads player_manager.player[0] even on menu
			// screens.
			if(!paused && player_manager.player[0].alive && sub_state != 6 && sub_state != 9)
			{
				in_gameplay = true;
				// The overlay fades in at twice the frame time per call and out at four times, so
				// hiding takes half as long as showing.
				overlay_fade_all = Mathf.Min(overlay_fade_all + FRAMETIME_ACTUAL * 2, 1f);
			}
			else
			{
				overlay_fade_all = Mathf.Max(overlay_fade_all - FRAMETIME_ACTUAL * 4, 0f);
			}
			
			// Draw Pause Button Background...
			overlay_fade_pause = Mathf.Max(overlay_fade_pause - FRAMETIME_ACTUAL * 3, 0f);
			
			// The pause button flashes toward highlight1 when overlay_fade_pause is raised
			// elsewhere, then decays at three times the frame time.
			temp_color = Color.Lerp(C_ui_backdrop2,C_ui_highlight1, overlay_fade_pause);
			// The alpha is multiplied rather than set, so C_ui_backdrop2's own alpha also scales
			// the result.
			temp_color.a *= overlay_fade_all * (OVERLAY_BTN_FADE1 + OVERLAY_BTN_FADE2 * overlay_fade_pause);
			
			DrawQuad(pause_center,Vector2.one*32.4f,temp_color,73);

			// The score bubble flashes toward highlight1 by the same decaying-pulse pattern, one
			// unit of frame time per call.
			overlay_score_pulse = Mathf.Max(overlay_score_pulse - FRAMETIME_ACTUAL * 1f, 0f);

			temp_color = Color.Lerp(C_ui_backdrop1,C_ui_highlight1, overlay_score_pulse);
			// Here the alpha is set outright to 0.9 of the overlay fade, discarding whatever alpha
			// the lerp produced.
			temp_color.a = overlay_fade_all*0.9f;
			// Draw Score Bubble
			temp_vector.x = OVERLAY_LEFT + 125f;
			temp_vector.y = OVERLAY_TOP + 18;
			
			DrawQuad(temp_vector,Vector2.right*190f + Vector2.up*16f,temp_color,60);
					
			// Draw Score
			temp_color = C_ui_highlight1;
			temp_color.a = overlay_fade_all;
			// The score text sits one unit right of the bubble's centre, and the font size drops
			// from 16 to 15 once score_total exceeds 2,000,000.
			temp_vector.x += 1;
			
			DrawStringAlignCenter(ConvertToScore(score_total), temp_vector, (score_total > 2000000)?15:16, temp_color);
			
			// Draw movement buttons (Now Conditional For Just Game And Control Page)
			if(!tilt_movement && (game_state == GameState.GS_CONTROLS || in_gameplay))
			{
				// The movement pad is hidden whenever tilt movement is on. Otherwise it shows on
				// the controls page or during gameplay, with the same 2x-in, 4x-out timing as the
				// overlay.
				overlay_fade_dpad = Mathf.Min(overlay_fade_dpad + FRAMETIME_ACTUAL * 2f, 1f);
			}
			else
			{
				overlay_fade_dpad = Mathf.Max(overlay_fade_dpad - FRAMETIME_ACTUAL * 4f, 0f);
			}
			
			if( overlay_fade_dpad > 0 )
			{
				// In touch-movement mode both pad halves use an identical constant colour, and the
				// right half is the same quad turned by PI.
				if( touch_movement )
				{
					// Draw Background First
					temp_color = C_ui_backdrop2;
					// Make The Buttons Always Visible.
					temp_color.a = overlay_fade_dpad * OVERLAY_BTN_FADE1;
					
					DrawQuadRotatedFadedLR(buttons_center[0],Vector2.one*48.6f,0f,temp_color,70, false);
					
					temp_color = C_ui_backdrop2;
					// Make The Buttons Always Visible.
					temp_color.a = overlay_fade_dpad * OVERLAY_BTN_FADE1;
					DrawQuadRotatedFadedLR(buttons_center[1],Vector2.one*48.6f,Mathf.PI,temp_color,70, false);
					
					
					// slider next
					if(show_slider_position && game_state == GameState.GS_GAMEPLAY)
					{
						// draw a white marker for the center of touch controls when sliding.
						temp_color = C_ui_outline2;
						temp_color.a = overlay_fade_dpad * 0.8f;
						// The marker's x interpolates between the two pad centres by
						// mouse_percent. With centres at 100 and 300 and mpos 0.25, x = 100 × 0.75
						// + 300 × 0.25 = 150. The y is taken from buttons_center[0].
						temp_vector = buttons_center[0];
						float mpos = player_manager.player[0].mouse_percent;
						temp_vector.x = buttons_center[0].x * (1 - mpos) + buttons_center[1].x * mpos;
						// The marker is drawn only while mouse_percent is within 0 to 1. Its
						// height is re-randomised between 50 and 60 each frame, which makes it
						// jitter.
						if(mpos >= 0 && mpos <= 1f)
							DrawQuad(temp_vector, Vector2.right * 15f + Vector2.up * Random.Range(50f,60f),temp_color, 9);
					}
				}
				else
				{
					// Inactive buttons are visible now..
					overlay_fade_left = buttons_active[0];
					
					// In button mode the highlight comes straight from buttons_active each frame,
					// so any easing of the press has to be done in whatever fills buttons_active.
					temp_color = Color.Lerp(C_ui_backdrop2, C_ui_highlight1, overlay_fade_left);
					temp_color.a = overlay_fade_dpad * (OVERLAY_BTN_FADE1 + overlay_fade_left * OVERLAY_BTN_FADE2);
					DrawQuadRotated(buttons_center[0],Vector2.one*48.6f,0,temp_color,70);
					
					
					overlay_fade_right = buttons_active[1];
					
					temp_color = Color.Lerp(C_ui_backdrop2, C_ui_highlight1, overlay_fade_right);
					temp_color.a = overlay_fade_dpad * (OVERLAY_BTN_FADE1 + overlay_fade_right * OVERLAY_BTN_FADE2);
					DrawQuadRotated(buttons_center[1],Vector2.one*48.6f,Mathf.PI,temp_color,70);
				}
			}
			
			// Unlike the pad, the action buttons ignore tilt_movement and depend only on the
			// controls page or gameplay.
			if(game_state == GameState.GS_CONTROLS || in_gameplay)
			{
				overlay_fade_buttons = Mathf.Min(overlay_fade_buttons + FRAMETIME_ACTUAL * 2, 1f);
			}
			else
			{
				overlay_fade_buttons = Mathf.Max(overlay_fade_buttons - FRAMETIME_ACTUAL * 4, 0f);
			}

			if(overlay_fade_buttons > 0)	
			{
				// Draw Super Button...
				overlay_fade_super = Mathf.Max(overlay_fade_super - FRAMETIME_ACTUAL * 4, 0f);

				// With at least one full segment, the super button pulses with pulse_out and is
				// then pushed further toward highlight1 by overlay_fade_super. With no full
				// segment, only the press flash applies.
				if(player_manager.player[0].segments_full > 0)
				{
					temp_color = Color.Lerp(C_ui_backdrop2, C_ui_highlight1, pulse_out);
					temp_color = Color.Lerp(temp_color, C_ui_highlight1, overlay_fade_super);
				}
				else
				{	
					temp_color = Color.Lerp(C_ui_backdrop2, C_ui_highlight1, overlay_fade_super);
				}
				
				temp_color.a = overlay_fade_buttons * (OVERLAY_BTN_FADE1 + overlay_fade_super * OVERLAY_BTN_FADE2);
				DrawQuad(buttons_center[3],Vector2.one*48.6f,temp_color,71);
				
				// The duplicate super button at buttons_center[5] reuses the exact colour of the
				// main one.
				if(double_button_super)
					DrawQuad(buttons_center[5],Vector2.one*48.6f,temp_color,71);
				
				// Draw Warp Button
				// Fully Toggling
				if(!touch_button)
				{
					// overlay_fade_warp decays only inside this branch. While touch_button is set,
					// it keeps its last value until the warp button is shown again.
					overlay_fade_warp = Mathf.Max(overlay_fade_warp - FRAMETIME_ACTUAL * 4, 0f);
					temp_color = Color.Lerp(C_ui_backdrop2, C_ui_highlight1, overlay_fade_warp);
					temp_color.a = overlay_fade_buttons * (OVERLAY_BTN_FADE1 + overlay_fade_warp * OVERLAY_BTN_FADE2);
					DrawQuad(buttons_center[2],Vector2.one*48.6f,temp_color,72);
					
					if(double_button_warp)
						DrawQuad(buttons_center[4],Vector2.one*48.6f,temp_color,72);
				}
			}
		}
		
		/// <summary>
		/// Keeps a ring buffer of short-lived trail marks at the touch point, shown only when
		/// paused, outside gameplay, or in gameplay sub_state 7.
		/// </summary>
		private void DrawTouchTracer()
		{
			// Draw touch tracers
			if(touch.active && (paused || game_state != GameState.GS_GAMEPLAY || sub_state == 7))
			{
				// One mark is added per call while the touch is active. It gets up to one unit of
				// random offset, a random tilt within ±0.3, and a hue within ±0.15 of the
				// background hue.
				tracer_pos[tracer_next] = mouse_position;
				tracer_pos[tracer_next].x += Random.Range(-1f,1f);
				tracer_pos[tracer_next].y += Random.Range(-1f,1f);
				tracer_fade[tracer_next] = 1f;
				tracer_rot[tracer_next] = Random.Range(-0.3f,0.3f);
				tracer_color[tracer_next] = HSBColor.ConvertToColor(	bg_hue + Random.Range(-0.15f,0.15f),
				                                                  		bg_saturation + 0.2f,
				                                                  		0.5f
				                                                  );
				// The write index wraps with a modulo, so the newest mark overwrites the oldest.
				// With NUM_TRACERS of 10, index 9 is followed by 0.
				tracer_next = (tracer_next+1)%NUM_TRACERS;
			}
			
			// Marks grow as they fade: at fade 1 the size is 22 × 0.5 = 11, approaching 22 as fade
			// nears 0.
			Vector2 tracer_size = Vector2.one * 22;
			for(int i = 0; i < NUM_TRACERS; i++)
			{
				// Trails decay by FRAMETIME_MINIMUM rather than FRAMETIME_ACTUAL. Every slot is
				// decayed on every call, whether or not a touch is active.
				tracer_fade[i] = Mathf.Max(0f, tracer_fade[i] - FRAMETIME_MINIMUM);
				
				if(tracer_fade[i] > 0.01f)
				{
					tracer_color[i].a = tracer_fade[i] * 0.2f;
					// The alpha is written into the stored colour on each draw, at one fifth of
					// the remaining fade.
					DrawQuadRotated(tracer_pos[i], tracer_size * (1f - tracer_fade[i] * 0.5f), tracer_rot[i], tracer_color[i], 76);
				}
			}
		}
	}
}
