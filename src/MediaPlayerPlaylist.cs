/*
 * Parses a playlist from text split on "|||": exactly two fields set playlistId and title, as
 * "p1|||Mix" does, and any other count leaves both null. ToString formats both.
 */
using System;

public class MediaPlayerPlaylist
{
	public static MediaPlayerPlaylist playlistFromString(string playlistString)
	{
		MediaPlayerPlaylist mediaPlayerPlaylist = new MediaPlayerPlaylist();
		string[] fields = playlistString.Split(new string[] { "|||" }, StringSplitOptions.None);

		if (fields.Length == 2)
		{
			mediaPlayerPlaylist.playlistId = fields[0];
			mediaPlayerPlaylist.title = fields[1];
		}
		return mediaPlayerPlaylist;
	}

	public override string ToString()
	{
		return string.Format("<MediaPlayerPlaylist> playlistId: {0}, title: {1}", playlistId, title);
	}

	public string playlistId;
	public string title;
}
