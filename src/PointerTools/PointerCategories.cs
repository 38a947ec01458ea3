using PointerSource = PointerTools.PointerTool.PointerSource;

namespace PointerTools
{
    /// <summary>
    /// Groups the pointer tools: every drawing tool falls in the UP_MOUSE_DOWN category (a path
    /// is drawn between the press and the release); each other tool is its own category.
    /// </summary>
    internal static class PointerCategories
    {
        public static PointerSource GetCategory(PointerSource source)
        {
            // The path tool (UP_MOUSE_DOWN) is the one drawing tool, so every tool is the
            // category it names.
            return source;
        }
    }
}
