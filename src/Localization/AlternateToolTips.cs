using ToolTips;

namespace Localization
{
    /// <summary>
    /// The tool tips of the secondary language. Their table is hidden and not decoded: a key gives
    /// a blank placeholder, and a text passes through unchanged.
    /// </summary>
    internal static class AlternateToolTips
    {
        public static string GetMessage(ToolTipStrings.ToolTipKey key)
        {
            return string.Empty;
        }

        public static string ResolveText(string text)
        {
            return text;
        }
    }
}
