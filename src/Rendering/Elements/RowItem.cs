/*
 * Holds a named, captioned row and the UI elements it owns; the element list starts empty and
 * visibility starts false.
 */
namespace Rendering.Elements
{
    using System.Collections.Generic;
    using System.Windows;
    using Bootstrap;

    internal class RowItem
    {
        public string Name;

        public string Caption;

        public bool IsVisible;

        /// <summary>
        /// Never null after construction.
        /// </summary>
        public List<UIElement> Elements;

        public RowItem(string name, string caption)
        {
            AppBootstrapper.Initialize();
            this.Name = name;
            this.Caption = caption;
            this.Elements = new List<UIElement>();
        }
    }
}
