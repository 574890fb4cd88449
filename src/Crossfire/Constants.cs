namespace Crossfire
{
	/// <summary>
	/// UI sort orders of the overlay messages; above the 7000-9000 used by menus and tutorials.
	/// </summary>
	public static class Layer
	{
		public const int UI_STORY_A = 9000;
		public const int UI_STORY_B = 9500;
	}

	public static class TracerData
	{
		// one per enemy type, the length of Achievements.enemy_type_killed
		public const int ENEMY_ID_NUM = 19;
	}

	/// <summary>
	/// UI cue ids for AudioLayer.PlayCueUI: 35 confirm/back, 31 option change, 23 a purchase made.
	/// </summary>
	public static class UIAudio
	{
		public const int UI_BACK = 35;
		public const int UI_CLICK_BUTTON = 31;
		public const int UI_BACK_ERROR = 23;
	}

	public static class Sfx
	{
		public const int CREDITS = 23;
		public const int BUTTON4 = 35;
	}

	public static class ContentLockConstants
	{
		/// <summary>
		/// This build carries the MORE and GOOGLE PLAY menu items.
		/// </summary>
		public static bool MonetizationAllowed()
		{
			return true;
		}
	}
}
