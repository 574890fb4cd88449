using UnityEngine;

namespace Crossfire
{
	/// <summary>
	/// Hue, saturation and brightness to RGB. Hue wraps modulo 1, so 1.1 is 0.1 and -0.1 is 0.9;
	/// saturation and brightness are clamped to 0..1. Alpha is always 1; callers set it afterwards.
	/// </summary>
	public static class HSBColor
	{
		public static Color ConvertToColor(float h, float s, float b)
		{
			h = h - (float)System.Math.Floor(h);
			s = Mathf.Clamp01(s);
			b = Mathf.Clamp01(b);
			if (s <= 0)
				return new Color(b, b, b, 1);
			// Six sectors of 60 degrees; f is the position inside the sector.
			float sector = h * 6;
			int i = (int)sector;
			float f = sector - i;
			i = i % 6;
			float p = b * (1 - s);
			float q = b * (1 - s * f);
			float t = b * (1 - s * (1 - f));
			switch (i)
			{
				case 0: return new Color(b, t, p, 1);
				case 1: return new Color(q, b, p, 1);
				case 2: return new Color(p, b, t, 1);
				case 3: return new Color(p, q, b, 1);
				case 4: return new Color(t, p, b, 1);
				default: return new Color(b, p, q, 1);
			}
		}

		/// <summary>
		/// Same as ConvertToColor; with brighten set, brightness is lifted a fifth of the way to
		/// full, so the palette gets lighter (0.5 gives 0.6, 1 stays 1).
		/// </summary>
		public static Color ConvertToColorBrighten(float h, float s, float b, bool brighten)
		{
			if (brighten)
				b = Mathf.Clamp01(b) + (1 - Mathf.Clamp01(b)) * 0.2f;
			return ConvertToColor(h, s, b);
		}
	}
}
