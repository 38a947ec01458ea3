using System;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Windows.Media;
using App.Tree;

namespace AnimationTimelines
{
    /// <summary>
    /// Value readers for the package and settings loaders, and the folders they unpack into. The
    /// writers store numbers, rectangles, colours and brushes with ToString() in the current
    /// culture, so these read them back the same way.
    /// </summary>
    internal partial class LayoutHelper
    {
        /// <summary>
        /// The program's work folder, ending with a separator.
        /// </summary>
        public static string GetWorkFolder()
        {
            return ItemKind.SecondaryLabel;
        }

        /// <summary>
        /// A new, empty folder inside the work folder for one package to be unpacked into, ending
        /// with a separator. Each call gives a different folder, so entries of an earlier package
        /// are never read as this one's.
        /// </summary>
        public static string DiL3X7BkV5()
        {
            string folder = GetWorkFolder() + Guid.NewGuid().ToString("N") + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(folder);
            return folder;
        }

        public static double ParseDouble(string value)
        {
            return ParseNumber(value);
        }

        /// <summary>
        /// Reads a brush written with Brush.ToString(), such as "#FF202020" for a solid colour.
        /// </summary>
        public static Brush ParseBrush(string value)
        {
            return (Brush)new BrushConverter().ConvertFromString(null, CultureInfo.CurrentCulture, value);
        }

        /// <summary>
        /// Reads a colour such as "#FF0000", "#80FF0000" or "Red".
        /// </summary>
        public static Color ParseColor(string value)
        {
            return (Color)ColorConverter.ConvertFromString(value);
        }

        /// <summary>
        /// Reads a thickness written with Thickness.ToString(): one value, or left, top, right and
        /// bottom.
        /// </summary>
        public static Thickness ParseThickness(string value)
        {
            return (Thickness)new System.Windows.ThicknessConverter().ConvertFromString(null, CultureInfo.CurrentCulture, value);
        }

        /// <summary>
        /// Reads a rectangle written with Rect.ToString() in the current culture, unlike Rect.Parse,
        /// which only takes the invariant form.
        /// </summary>
        public static Rect ParseBounds(string value)
        {
            return (Rect)new RectConverter().ConvertFromString(null, CultureInfo.CurrentCulture, value);
        }
    }
}
