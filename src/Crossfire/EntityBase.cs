/*
 * Holds the position and velocity of a moving game object and advances it each frame. Create seeds
 * position, direction, speed and the derived movement vector. AddMotion and UpdateMotionComplex
 * keep speed and direction in step with movement, while UpdateMotionSimple only adds movement to
 * position. CollideWithBorders then pushes the object back inside the arena.
 */
using UnityEngine;

namespace Crossfire
{
	public class EntityBase
	{
		public Vector2 position;
		public int entity_num;
		public Vector2 direction;
		public float speed;
		public Vector2 movement;
		public float rotation;
		/// <summary>
		/// A value of zero or below means no cap, because UpdateMotionComplex only clamps when
		/// max_speed is positive.
		/// </summary>
		public float max_speed = -1;
		public float min_speed;
		public float size;
		public bool alive;
		public CrossfireGame game;
	
		public EntityBase ()
		{
			alive = false;
		}
		
		public virtual void Create(Vector2 pos, Vector2 dir, float spd, float rot, float sz)
		{
			position.x = pos.x;
			position.y = pos.y;
			direction.x = dir.x;
			direction.y = dir.y;
			speed = spd;
			movement = speed * direction;
			rotation = rot;
			size = sz;
			alive = true;
		}
		
		public void AddMotion(Vector2 motion)
		{
			movement.x += motion.x;
			movement.y += motion.y;
			speed = movement.magnitude;
			// At zero speed the old direction is kept, which avoids dividing by zero.
			if(speed > 0)
			{
				direction.x = movement.x / speed;
				direction.y = movement.y / speed;
			}
		}
		
		public void UpdateMotionComplex()
		{
			speed = movement.magnitude;
			if(float.IsNaN(speed))
			{
				movement = Vector2.zero;
				speed = 0.0f;
			}
			direction = movement;
			if (speed > 0)
			{
				direction.x = movement.x / speed;
				direction.y = movement.y / speed;
			}
			else
			{
				direction.x = 0;
				direction.y = 0;
			}
				
			// Example: movement (3,4) with max_speed 2 gives speed 5 and direction (0.6,0.8), then
			// speed 2 and movement (1.2,1.6).
			if ((max_speed > 0) && (speed > max_speed))
				speed = max_speed;
			
			// With a zero direction this raise still leaves movement at zero.
			if (speed < min_speed)
				speed = min_speed;
			
			movement.x = direction.x * speed;
			movement.y = direction.y * speed;
			position.x += movement.x * CrossfireGame.FRAMETIME_RATIO;
			position.y += movement.y * CrossfireGame.FRAMETIME_RATIO;			
		}
		public void UpdateMotionSimple()
		{
			position.x += movement.x * CrossfireGame.FRAMETIME_RATIO;
			position.y += movement.y * CrossfireGame.FRAMETIME_RATIO;
		}
		public bool CollideWithBorders()
		{	// Regulates how far the ships and aliens can go off the side of the screen.
			bool collide = false;
			bool hit = false;
			float adjust = 0;
			// Each axis is pushed back to size plus 0.25 inside its edge and has its velocity
			// zeroed. The result is true if either axis hit.
			if (position.x < CrossfireGame.ARENA_LEFT + size)
			{
				hit = true;
				adjust = CrossfireGame.ARENA_LEFT + size + 0.25f;
			}
			else if (position.x > CrossfireGame.ARENA_RIGHT - size)
			{
				hit = true;
				adjust = CrossfireGame.ARENA_RIGHT - size - 0.25f;
			}
			if (hit)
			{
				movement.x *= 0;
				position.x = adjust;	
			}
			
			collide = hit;
			hit = false;
			if (position.y < CrossfireGame.ARENA_TOP + size)
			{
				hit = true;
				adjust = CrossfireGame.ARENA_TOP + size + 0.25f;
			}
			else if (position.y > CrossfireGame.ARENA_BOTTOM - size)
			{
				hit = true;
				adjust = CrossfireGame.ARENA_BOTTOM - size - 0.25f;
			}
			if (hit)
			{
				movement.y *= 0;
				position.y = adjust;	
			}
			collide |= hit;
			
			return collide;
		}
	}
}
