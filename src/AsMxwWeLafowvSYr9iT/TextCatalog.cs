namespace AsMxwWeLafowvSYr9iT
{
    /// <summary>
    /// Hidden-string lookups under this namespace. Not decoded: each returns a blank placeholder.
    /// </summary>
    internal static class TextCatalog
    {
        public static string b5Q3ja976(int id)
        {
            return string.Empty;
        }
    }
}
