using UnityEngine;

namespace Crossfire
{
	/// <summary>
	/// One pickup of ItemManager's pool: credits, orbs and powerups. An item drifts toward the
	/// edge it faces (the bottom, or the top when flipped), drawn across to a ship on that edge; a
	/// ship touching it collects it, and past the edge it fades out.
	/// </summary>
	public class Item : EntityBase
	{
		public ItemType type;
		public bool fade_die;
		public bool locked;
		public bool flipped;
		public float alpha;
		public Color color;
		public Vector2 scale;
		public int texture_index;

		public const int GEM_SCORE = 10, CREDIT_SCORE = 250;
		public const float TIME_BOMB = 8f;
		public const int SND_GEM = 17, SND_POWERUP = 18;

		public Item(CrossfireGame g)
		{
			game = g;
		}

		/// <summary>
		/// It heads for the side player 0 is on; DropOrb and the enemies turn flipped afterwards.
		/// </summary>
		public void Create(Vector2 pos, int index, ItemType it, int r, int c)
		{
			position = pos;
			entity_num = index;
			type = it;
			alive = true;
			fade_die = locked = false;
			flipped = game.player_manager.player[0].flipped;
			alpha = 0f;
			bool powerup = it == ItemType.POWERUP_SHIELD || it == ItemType.POWERUP_ORB || it == ItemType.POWERUP_BOMB;
			speed = powerup ? 1.5f : Random.Range(1.5f, 2.5f);
			movement = new Vector2(Random.Range(-1.5f, 1.5f), 0f);
			rotation = Random.Range(0f, CrossfireGame.DEGREES_360);
			size = powerup ? 24f : 12f;
			scale = Vector2.one * (powerup ? 22f : 10f);
			switch (it)
			{
				case ItemType.ORB: color = HSBColor.ConvertToColor(Random.Range(0.75f, 0.85f), 0.7f, 1f); texture_index = 35; break;
				case ItemType.CREDITS: color = HSBColor.ConvertToColor(0.15f, 0.7f, 1f); texture_index = 36; break;
				case ItemType.IT_HEALTH: color = HSBColor.ConvertToColor(0.6f, 0.6f, 1f); texture_index = 37; break;
				default: color = HSBColor.ConvertToColor(0.33f * (int)it, 0.6f, 1f); texture_index = 43 + (int)it; break;
			}
		}

		/// <summary>
		/// p is the player who collected it and gets its effect; ItemManager passes -1: removed
		/// without being collected.
		/// </summary>
		public void Destroy(int p)
		{
			if (!alive)
				return;
			alive = false;
			game.item_manager.num_items--;
			// A full pool has no free slot marked; this one is free now.
			if (game.item_manager.next_item < 0)
				game.item_manager.next_item = entity_num;
			if (p < 0)
				return;
			Player player = game.player_manager.player[p];
			int doubler = game.unlocks.unlock_complete[(int)Unlocks.UnlockID.DOUBLER] ? 2 : 1;
			switch (type)
			{
				case ItemType.ORB:
					// a gem: points, meter and the gem count
					game.AddScore(GEM_SCORE * doubler);
					player.AddOrb(game.d_orb_value[game.difficulty]);
					game.achievements.AchieveAdd(1);
					if (game.sound_ammo++ == 0)
						game.audio.PlayCue(SND_GEM, position);
					return;
				case ItemType.CREDITS:
					game.AddScore(CREDIT_SCORE * doubler);
					game.audio.PlayCue(Sfx.CREDITS, position);
					return;
				case ItemType.IT_HEALTH:
					player.health = Mathf.Min(player.health + 1, player.GetHealthMax());
					player.PlayHeal();
					return;
				case ItemType.POWERUP_SHIELD:
					player.shield_timer = player.ShieldTime();
					break;
				case ItemType.POWERUP_ORB:
					player.AddOrb(player.super_segments);
					break;
				case ItemType.POWERUP_BOMB:
					// slows the rows down (SpawnManager.Update)
					game.time_bomb = TIME_BOMB;
					game.ach_slowdown_kills = 0;
					break;
			}
			game.achievements.AchieveVariety(2, (int)type);
			game.audio.PlayCue(SND_POWERUP, position);
		}

		public void Update()
		{
			float r = CrossfireGame.FRAMETIME_RATIO;
			if (fade_die)
			{
				alpha -= CrossfireGame.FRAMETIME_ACTUAL * 3f;
				if (alpha <= 0f)
					Destroy(-1);
				return;
			}
			alpha = Mathf.Min(1f, alpha + CrossfireGame.FRAMETIME_ACTUAL * 4f);
			speed = Mathf.Min(speed + 0.03f * r, 5f);
			movement.x *= 1f - 0.03f * r;
			movement.y = flipped ? -speed : speed;
			UpdateMotionSimple();
			// On the ship's side it is drawn across to the ship.
			Player p = game.ClosestPlayer(position);
			if (p.alive && p.flipped == flipped)
				position.x += (p.position.x - position.x) * 0.03f * r;
			rotation = (rotation + 0.05f * r) % CrossfireGame.DEGREES_360;
			position.x = Mathf.Clamp(position.x, size, CrossfireGame.ARENA_WIDTH - size);
			// Missed: past the edge it fades out and can no longer be taken.
			if (flipped ? position.y < CrossfireGame.ARENA_TOP : position.y > CrossfireGame.ARENA_BOTTOM)
				fade_die = locked = true;
		}

		public void CollideWithPlayers()
		{
			for (int i = 0; i < game.player_manager.num_players; i++)
			{
				Player p = game.player_manager.player[i];
				if (p.alive && !p.warping && (p.position - position).sqrMagnitude < (p.size + size) * (p.size + size))
				{
					Destroy(i);
					return;
				}
			}
		}
	}
}
