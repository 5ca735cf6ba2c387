using System.Collections.Generic;

/// <summary>
/// The game's side of its backend: the video lists the backend hands out (video id to title).
/// </summary>
public class PlayfabManager
{
    public Dictionary<string, string> youtubeContent = new Dictionary<string, string>();

    public Dictionary<string, string> everyplayContent = new Dictionary<string, string>();
}
