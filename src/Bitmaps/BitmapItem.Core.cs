using System.Collections.Generic;
using System.Windows;
using System.Windows.Media.Animation;
using ElementModels;
using ElementSnapshots;

namespace Bitmaps
{
    internal partial class BitmapItem
    {
        public bool IsLocked;
        public string Label;
        public string SourcePath;
        public Storyboard MainStoryboard;

        public System.Windows.Media.Imaging.BitmapSource ImageData { get { return Bitmap; } set { Bitmap = value; } }
        /// <summary>
        /// View and GXIFNjxHs below both read and write the same Visual, so setting either one
        /// changes both.
        /// </summary>
        public UIElement View { get { return Visual; } set { Visual = value; } }
        public UIElement GXIFNjxHs { get { return Visual; } set { Visual = value; } }

        public void BuildVisual()
        {
            CreateVisual();
        }

        /// <summary>
        /// A copy with its own lists and no visual; the picture itself is shared.
        /// </summary>
        public BitmapItem Clone()
        {
            // MemberwiseClone copies every field as it is, so any field not reset below is shared
            // with the original, the picture included.
            BitmapItem copy = (BitmapItem)MemberwiseClone();
            copy.Visual = null;
            copy.ImageControl = null;
            copy.AnimationNodes = new List<System.Xml.XmlNode>(AnimationNodes);
            copy.Animations = new List<AnimationBase>(Animations);
            copy.AttachedItems = new List<ScheduleBookmarks.Bookmark>(AttachedItems);
            copy.VisibilityEntries = null;
            return copy;
        }

        /// <summary>
        /// Gives the copy this picture's settings: bounds, opacity, visibility, layer, angle, crop
        /// and animations.
        /// </summary>
        public void ZsAlTekca(BitmapItem copy)
        {
            copy.Bounds = Bounds;
            copy.Opacity = Opacity;
            copy.Visible = Visible;
            copy.Layer = Layer;
            copy.Angle = Angle;
            copy.Crop = Crop;
            // This is a new list, so later changes to either item's list stay separate. The
            // animation objects inside it are still shared.
            copy.Animations = new List<AnimationBase>(Animations);
            // The visual settings are copied only when both items have a visual.
            if (copy.Visual != null && Visual != null)
            {
                // The transform is cloned so the two visuals do not share one transform.
                copy.Visual.RenderTransform = Visual.RenderTransform.Clone();
                copy.Visual.RenderTransformOrigin = Visual.RenderTransformOrigin;
                copy.Visual.Opacity = Visual.Opacity;
            }
        }
    }
}
