using SettingsLookup;

namespace App.Localization
{
    /// <summary>
    /// Display text of a label key.
    /// </summary>
    internal static class KeyResolver
    {
        public static string Translate(string key)
        {
            return PropertyPaths.LookupKeyField(key);
        }
    }
}
