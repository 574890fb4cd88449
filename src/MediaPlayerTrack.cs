/*
 * Parses a value-type track from a "|||"-split string: exactly two fields fill artist then title,
 * and otherwise both stay null as in default.
 */
using System;

public struct MediaPlayerTrack
{
	public static MediaPlayerTrack trackFromString(string trackString)
	{
		MediaPlayerTrack result;
		result = default(MediaPlayerTrack);
		string[] fields = trackString.Split(new string[] { "|||" }, StringSplitOptions.None);

		if (fields.Length == 2)
		{
			result.artist = fields[0];
			result.title = fields[1];
		}
		return result;
	}

	public override string ToString()
	{
		return string.Format("<MediaPlayerTrack> artist: {0}, title: {1}", artist, title);
	}

	public string artist;
	public string title;
}
