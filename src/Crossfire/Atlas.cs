namespace Crossfire
{
	public static class Atlas
	{
		/// <summary>
		/// Sprite slots of atlas_coordinates (0..81, filled by InitAtlas). FontBorder is 24, the
		/// 384x384 font sheet that holds every glyph; the others are chosen by sprite size.
		/// </summary>
		public enum AtlasCoordinateId
		{
			Black = 4,
			BurnerBar = 9,
			SuperFade = 11,
			SuperAlt = 12,
			FadeRing = 13,
			PlayerBase = 15,
			PlayerInkBase = 16,
			PlayerMouse = 17,
			PlayerShield = 18,
			ReflectSide = 20,
			VBarSolid = 21,
			FontBorder = 24,
			BeamImpact = 25,
			Minimap = 26,
			PlayerArrow = 27,
			MegaBlocker = 30,
			Highlight = 57,
			White = 64
		}
	}
}
