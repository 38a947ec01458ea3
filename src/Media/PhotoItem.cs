using System.Collections.Generic;

namespace Media
{
    /// <summary>
    /// A media entry of a column: a file with the playlist played from it.
    /// </summary>
    internal class PhotoItem
    {
        public string File;
        public string Id;
        public List<Playlists.PlaylistItem> Playlist = new List<Playlists.PlaylistItem>();
    }
}
