using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using ElementModels;

namespace Bitmaps
{
    /// <summary>
    /// A picture on a slide, in an album or on an effect host, as the project package stores it.
    /// </summary>
    internal partial class BitmapItem : Handles.PhotoItem
    {
        public int Layer;
        public double Angle;
        public Rect Crop;
        public Canvas Decorations;
        public List<ScheduleBookmarks.Bookmark> AttachedItems = new List<ScheduleBookmarks.Bookmark>();

        public string SourceFolder { get { return Folder; } set { Folder = value; } }
        public string SourceFile { get { return File; } set { File = value; } }
        public List<AnimationBase> Effects { get { return Animations; } set { Animations = value; } }
        public App.Layout.AnimationController FileReference { get { return Transition; } set { Transition = value; } }

        // The package reader's names for the same values.
    }
}
