namespace PointerTools
{
    /// <summary>
    /// Holds the kinds of pointer tool the editor's tool strip offers.
    /// </summary>
    internal class PointerTool
    {
        /// <summary>
        /// The pointer tools. MouseMove (the first, the editor's starting mode) moves items;
        /// MouseDown selects; DoubleClick shows an item's connection handles; MouseUp shows the
        /// gradient handle of a brush; UP_MOUSE_DOWN draws a path; Viewing only looks;
        /// Connecting joins items.
        /// </summary>
        public enum PointerSource
        {
            MouseMove,
            MouseDown,
            MouseUp,
            DoubleClick,
            UP_MOUSE_DOWN,
            Viewing,
            Connecting,
        }
    }
}
