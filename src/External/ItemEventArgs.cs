namespace External
{
    /// <summary>
    /// The data of an ItemUpdated notice.
    /// </summary>
    internal class ItemEventArgs
    {
    }
}
