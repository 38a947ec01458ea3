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
        public string YEyuaYdqm { get { return TextAlignment; } set { TextAlignment = value; } }
    }
}
