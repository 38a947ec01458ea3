namespace Sessions
{
    /// <summary>
    /// The state of an editing session, as the editor's Session and cachedSession fields hold it.
    /// </summary>
    internal class SessionState
    {
    }
}
