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
        public string uuZ3lWIqoQ { get { return Folder; } set { Folder = value; } }
        public string yJQbXL2vP { get { return Border; } set { Border = value; } }
        public string a5XE2SgEU { get { return Effect; } set { Effect = value; } }
        public List<AnimationBase> DbtD8bMSQ { get { return Animations; } set { Animations = value; } }
        public List<ScheduleBookmarks.Bookmark> i7JzSwwJP { get { return AttachedItems; } set { AttachedItems = value; } }
        public App.Layout.AnimationController bke { get { return Transition; } set { Transition = value; } }
        public string bkc { get { return Name; } set { Name = value; } }
        public Rect dbCc7wM7q { get { return Bounds; } set { Bounds = value; } }
        public string oPp3dkNJcH { get { return File; } set { File = value; } }
        public string bkd { get { return OriginalFile; } set { OriginalFile = value; } }
        public Brush Ae00q973H { get { return Background; } set { Background = value; } }
        public double bjy { get { return Opacity; } set { Opacity = value; } }
        public double RFG3W2v7aj { get { return TransitionDuration; } set { TransitionDuration = value; } }
        public bool Wdq34XeVso { get { return Visible; } set { Visible = value; } }
        public bool wMZ3GlN0fO { get { return AutoPlay; } set { AutoPlay = value; } }
    }
}
