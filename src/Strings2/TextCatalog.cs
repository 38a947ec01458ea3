namespace Strings2
{
    /// <summary>
    /// Hidden-string lookups under this namespace. Not decoded: each returns a blank placeholder.
    /// </summary>
    internal static class TextCatalog
    {
        public static string GetText(int id)
        {
            return string.Empty;
        }

        public static string Get(int id)
        {
            return string.Empty;
        }

        public static string Lookup(int id)
        {
            return string.Empty;
        }
    }
}
