/*
 * Computes the screen offset for the world view, with layered shake effects. During play it
 * follows player 0; otherwise it sways over the menu. Update picks the mode and passes
 * screen_center and the summed shake to the bloom camera. CalculateCenter or
 * CalculateCenterClamped turn focus, scale and world bounds into center. Shakes live in parallel
 * arrays used as a ring of ten slots: PlayShake fills a slot, and CalculateShakes ages each active
 * slot, reading a strength envelope from camera_shake and a random offset from ProcessShake.
 */
using UnityEngine;

namespace Crossfire {
	public class GameCamera
	{
		public const int MAX_ACTIVE_SHAKES = 10;
		public int next_shake;
		public CameraShakeType[] shake_type;
		public float[] shake_time;
		public float[] shake_strength;
		public bool[] shake_active;
		public Vector2 focus;
		public Vector2 edge_buffer;
		public Vector2 edge_buffer_scaled;
		public Vector2 world_topleft;
		public Vector2 world_bottomright;
		public Vector2 shake;
		public Vector2 screen_center;
		public Vector2 center;
		public float scale;
		public Vector3 old_mouse_position = Vector3.zero;
		public CrossfireGame game;
		public float menu_sway;
		public bool flipped;
		/// <summary>
		/// Each row is indexed by the integer value of a CameraShakeType. It holds (time, strength)
		/// pairs in rising time order, ended by a negative time. Row 2 gives strength 2 at time 0,
		/// 0.8 at 0.2, 0.2 at 0.5 and 0 at 1.2.
		/// </summary>
		public float[,] camera_shake = new float[,]
		{
			{ 0, 1, 0.2f, 0, -1, 0, -1, 0, -1 },
			{ 0, 1, 0.2f, 0.3f, 0.5f, 0, -1, 0, -1 },
			{ 0, 2, 0.2f, 0.8f, 0.5f, 0.2f, 1.2f, 0, -1 },
			{ 0, 1, 0.3f, 0.6f, 0.6f, 0.3f, 1.2f, 0, -1 },
			{ 0, 1, 0.2f, 0, -1, 0, -1, 0, -1 }
		};
		public GameCamera (CrossfireGame g)
		{
			game = g;
			shake_type = new CameraShakeType[MAX_ACTIVE_SHAKES];
			shake_strength = new float[MAX_ACTIVE_SHAKES];
			shake_time = new float[MAX_ACTIVE_SHAKES];
			shake_active = new bool[MAX_ACTIVE_SHAKES];
			next_shake = 0;
		}
		public void InitializeCamera(Vector2 f, Vector2 eb, Vector2 w1, Vector2 w2, Vector2 sc, float s)
		{
			focus = f;
			edge_buffer = eb ;	// This vector is what determines how far off the screen the camera will move.
			world_topleft = w1;
			world_bottomright = w2;
			screen_center = sc;
			scale = s;
			// Stored in unscaled units, so multiplying by scale later gives back eb: eb (40,20)
			// with s 2 stores (20,10).
			edge_buffer_scaled = edge_buffer / s ;
		}
		public void Update()
		{
			// Only this branch runs CalculateShakes and follows the player.
			if ((game.game_state == GameState.GS_GAMEPLAY) && (!game.paused) && (game.sub_state!=7) &&
				(game.sub_state!=1) &&(game.sub_state!=0) && (game.sub_state!=8) && (game.next_game_state == GameState.GS_GAMEPLAY))
			{
				CalculateShakes();
				screen_center.x = game.player_manager.player[0].position.x;
				screen_center.y = game.player_manager.player[0].position.y;
				game.game_manager.bloom.UpdateCamera(screen_center, shake);
			}
			else
			{
				// The phase advances 0.4 radians per unit of FRAMETIME_ACTUAL and wraps at 2π.
				// This swings the x offset between 110 and 270 from SCREEN_CENTER, mirrored to the
				// left in hyper mode.
				menu_sway = (menu_sway + CrossfireGame.FRAMETIME_ACTUAL * 0.4f) % (2 * Mathf.PI);
				screen_center.x = CrossfireGame.SCREEN_CENTER.x + (game.hyper_mode?-1:1) * (190 + Mathf.Sin(menu_sway) * 80);
				screen_center.y = game.menu_camera_offset;
				game.game_manager.bloom.UpdateCameraMenu(screen_center);
			}
		}
		public void CalculateCenter()
		{
			Vector2 center = focus * scale;
			center.x = game.MapRange(world_bottomright.x*scale, world_topleft.x*scale, center.x, (world_bottomright.x - edge_buffer_scaled.x)*scale, (world_topleft.x + edge_buffer_scaled.x)*scale);
			center.y = game.MapRange(world_bottomright.y*scale, world_topleft.y*scale, center.y, (world_bottomright.y - edge_buffer_scaled.y)*scale, (world_topleft.y + edge_buffer_scaled.y)*scale);
			center.x = screen_center.x - center.x;
			center.y = screen_center.y - center.y;
			center += shake * scale;
			this.center = center;
		}
		public void CalculateCenterClamped()
		{
			// CalculateCenter remaps focus through game.MapRange; this method instead clamps
			// center, so the view stops at the world bounds widened by edge_buffer_scaled.
			Vector2 center = screen_center - focus * scale;
			if (center.x > screen_center.x - (world_topleft.x + edge_buffer_scaled.x) * scale)
				center.x = screen_center.x - (world_topleft.x + edge_buffer_scaled.x) * scale;
			else if (center.x < screen_center.x - (world_bottomright.x - edge_buffer_scaled.x) * scale)
				center.x = screen_center.x - (world_bottomright.x - edge_buffer_scaled.x) * scale;
			if (center.y > screen_center.y - (world_topleft.y + edge_buffer_scaled.y) * scale)
				center.y = screen_center.y - (world_topleft.y + edge_buffer_scaled.y) * scale;
			else if (center.y < screen_center.y - (world_bottomright.y - edge_buffer_scaled.y) * scale)
				center.y = screen_center.y - (world_bottomright.y - edge_buffer_scaled.y) * scale;
			
			center += shake * scale;
			
			this.center = center;
		}
		public void PlayShake(CameraShakeType cst, float s, bool replace)
		{
			
			if (replace)
			{	// Looks through all the shakes and if the one that we are about to make is the same as an active one then it will renew that shake. Instead of making a second shake.
				for (int i=0; i<MAX_ACTIVE_SHAKES; ++i)
				{
					if (cst == shake_type[i] && shake_active[i])
					{
						shake_time[i] = 0;
						shake_strength[i] = s;
						return;
					}
				}
			}
			// Without a match, or with replace off, the next ring slot is taken. Once all ten
			// slots have been used, this overwrites whatever shake the slot held.
			shake_type[next_shake] = cst;
			shake_time[next_shake] = 0;
			shake_strength[next_shake] = s;
			shake_active[next_shake] = true;
			next_shake = (next_shake + 1)% MAX_ACTIVE_SHAKES;

		}
		public void CalculateShakes()
		{
			shake = Vector2.zero;
			for (int i=0; i<MAX_ACTIVE_SHAKES; ++i)
			{
				if (shake_active[i])
				{
					int type = (int) shake_type[i];
					float t = shake_time[i];
					// The envelope is sampled at the time before this frame's step, so a new shake
					// starts at its first table strength.
					float strength = GetCameraShakeStrength(type, t);
					strength*= shake_strength[i];
					shake += ProcessShake(shake_type[i], t, strength);
					shake_time[i] += CrossfireGame.FRAMETIME_ACTUAL;
				}
			}
			
		}
		/// <summary>
		/// Walks the row two entries at a time. An exact time match returns its strength. A time
		/// between two entries passes the bracketing times and strengths to game.MapRange. Reaching
		/// the negative end marker returns 0. At t 0.35 on row 2, the search stops at time 0.5 and
		/// maps between (0.2, 0.8) and (0.5, 0.2).
		/// </summary>
		public float GetCameraShakeStrength(int st, float t)
		{
			bool found = false;
			int i = 0;
			while (!found)
			{
				if (t == camera_shake[st,i])
				{
					return camera_shake[st,i+1];
				}
				else if (t < camera_shake[st,i])
				{
					return game.MapRange(camera_shake[st,i-2],camera_shake[st,i],t,camera_shake[st,i-1],camera_shake[st,i+1]);
				}
				else
				{
					if (camera_shake[st,i] < 0)
						return 0;
				}
				i+=2;
			}
			return 0;
		}
		/// <summary>
		/// Scales a random unit vector by the current strength and a per-type factor. For four of
		/// the five types it then flattens one axis, giving each its own size and direction of
		/// jitter.
		/// </summary>
		public Vector2 ProcessShake(CameraShakeType st, float time, float current_strength)
		{
			Vector2 shake = Vector2.zero;
			switch (st)
			{
			case CameraShakeType.PLAYER_HIT:
				shake = game.RandomUnitVector()*current_strength*5;
				shake.x *= 0.3f;
				return shake;
			case CameraShakeType.ENEMY_DESTROY:
				shake = game.RandomUnitVector()*current_strength*8;
				shake.y *= 0.5f;
				return shake;
			case CameraShakeType.WARP_FAIL:
				shake = game.RandomUnitVector()*current_strength*100;
				shake.x *= 0.1f;
				return shake;
			case CameraShakeType.BIG_EXPLOSION:
				shake = game.RandomUnitVector()*current_strength*20;
				return shake;
			case CameraShakeType.LASER:
				shake = game.RandomUnitVector()*current_strength*1;
				shake.x *= 0.1f;
				return shake;	
			default:
				return Vector2.zero;
			}
		}
	}
}
