namespace AnimatedLayout
{
    /// <summary>
    /// What an item started on an effect host's overlay plays against: the host and the canvas
    /// the item's visual sits on.
    /// </summary>
    internal class PlaybackContext
    {
        public PlaybackContext(object host, object canvas)
        {
        }
    }
}
