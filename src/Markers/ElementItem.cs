using System.Collections.Generic;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Animation;
using ElementModels;

namespace Markers
{
    /// <summary>
    /// A text element made of runs, with its font settings and storyboard: the editing form kept
    /// by the manifest loader in edit mode, and the base of the playable FifthGroupEntry.
    /// </summary>
    internal partial class ElementItem : StoryboardItem
    {
        public string ElementType;
        public string FontFamily;
        public string FontSize;
        public string TextAlignment;
        public Color TextColor;
        public string Border;
        public string Effect;
        public List<Run> Runs = new List<Run>();

        // Names the package reader and the layout helpers use for the same values.
        public ElementNodes.ItemBase MnmKm5DXy { get { return Schedule; } set { Schedule = value; } }
        public List<string> dfPxSnCR2 { get { return Decorations; } set { Decorations = value; } }
        public Storyboard BcJThHtcl { get { return Storyboard; } set { Storyboard = value; } }
        public FrameworkElement i0HbgI3J0 { get { return Host; } set { Host = value; } }
        public string ojJCxcUsn { get { return Effect; } set { Effect = value; } }
        public List<ScheduleBookmarks.Bookmark> Bo2GswjBq { get { return Bookmarks; } set { Bookmarks = value; } }
        public string hE1RF4PGs { get { return Name; } set { Name = value; } }
        public string tT3sDY6jO { get { return ElementType; } set { ElementType = value; } }
        public string jweel02eI { get { return FontSize; } set { FontSize = value; } }
        public string YEyuaYdqm { get { return TextAlignment; } set { TextAlignment = value; } }
        public Rect AZcNHCtkG { get { return Bounds; } set { Bounds = value; } }
        public Brush vGDrYoc8S { get { return Background; } set { Background = value; } }
        public double G8KIcihOV { get { return Opacity; } set { Opacity = value; } }
    }
}
