using App.Strings;

namespace Languages
{
    /// <summary>
    /// The language offered beside the default one in the editor's language menu.
    /// </summary>
    internal static class FallbackSettings
    {
        public static string AlternateLanguage = AttributeNames.AlternateLanguageKey;
    }
}
