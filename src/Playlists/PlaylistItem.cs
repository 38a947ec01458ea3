namespace Playlists
{
    /// <summary>
    /// Has no members. ReadPlaylist adds one per child element, so only the number of entries
    /// survives loading.
    /// </summary>
    internal class PlaylistItem
    {
    }
}
