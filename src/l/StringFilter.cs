namespace l
{
    /// <summary>
    /// A text filter whose flag and number settings a property strip shows.
    /// </summary>
    internal class StringFilter : aj.SettingsFilter
    {
    }
}
