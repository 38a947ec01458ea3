namespace TextFilters
{
    /// <summary>
    /// A text filter whose flag and number settings a property strip shows.
    /// </summary>
    internal class StringFilter : SettingsFilters.SettingsFilter
    {
    }
}
