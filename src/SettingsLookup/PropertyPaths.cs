namespace SettingsLookup
{
    internal static class PropertyPaths
    {
        /// <summary>
        /// The display text for a key. No text table exists, so the key is its own text.
        /// </summary>
        public static string LookupKeyField(string key)
        {
            return key;
        }
    }
}
