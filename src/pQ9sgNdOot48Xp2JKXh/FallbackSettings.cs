using App.Strings;

namespace pQ9sgNdOot48Xp2JKXh
{
    /// <summary>
    /// The language offered beside the default one in the editor's language menu.
    /// </summary>
    internal static class FallbackSettings
    {
        public static string AlternateLanguage = AttributeNames.AlternateLanguageKey;
    }
}
