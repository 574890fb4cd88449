namespace Crossfire
{
	/// <summary>
	/// One glyph of the bitmap font, in atlas pixels inside the FontBorder sprite. It replaces
	/// UnityEngine.CharacterInfo, which has no such fields.
	/// </summary>
	public struct CharacterInfo
	{
		public int x, y, width, height;
		public int xoffset, yoffset, xadvance;
	}
}
