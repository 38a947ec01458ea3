using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using App.Tree;
using ElementModels;
using ElementSnapshots;

namespace Albums
{
    internal partial class PhotoAlbum
    {
        public bool BqqUuAPO8;
        public bool USMS8FpDk;
        public Point Position;
        public Storyboard MainStoryboard;
        public List<ElementAnnotations.Annotation> Annotations = new List<ElementAnnotations.Annotation>();
        public ScalableBlocks.ScalableItem Track { get { return Layout; } set { Layout = value; } }
        public ScalableBlocks.ScalableItem Layout;
        public Canvas Surface;

        public List<ElementAnnotations.Annotation> Tracks { get { return Annotations; } set { Annotations = value; } }
        public List<object> Images { get { return Items; } }
        public FrameworkElement View { get { return Visual as FrameworkElement; } set { Visual = value; } }
        public Canvas HostCanvas { get { return Surface; } set { Surface = value; } }
        public Size Size { get { return GetSize(); } }
        public bool IsEmpty { get { return Items.Count == 0; } }

        public PhotoAlbum()
        {
            // The album is drawn as its surface: Visual, View and Element are that canvas.
            Surface = new Canvas();
            Visual = Surface;
            Frame = new Border();
            // The package writer stores the album's background without a null check.
            Background = Brushes.Transparent;
        }

        /// <summary>
        /// An album holding the one text element, placed where the element is.
        /// </summary>
        public PhotoAlbum(TextEntries.FifthGroupEntry entry) : this()
        {
            if (entry == null) return;
            Bounds = entry.Bounds;
            Position = entry.GetPosition();
            Items.Add(entry);
        }

        public Size GetSize()
        {
            FrameworkElement element = Visual as FrameworkElement;
            if (element != null && !double.IsNaN(element.Width))
                return new Size(element.Width, element.Height);
            return Bounds.Size;
        }

        /// <summary>
        /// Moves the album's visual to its position.
        /// </summary>
        public void RefreshPosition()
        {
            if (Visual == null) return;
            Canvas.SetLeft(Visual, Position.X);
            Canvas.SetTop(Visual, Position.Y);
        }

        /// <summary>
        /// The album's surface drawn into an image of its size.
        /// </summary>
        public Image RenderToImage()
        {
            Size size = GetSize();
            int width = (int)Math.Max(1, Math.Ceiling(size.Width));
            int height = (int)Math.Max(1, Math.Ceiling(size.Height));
            RenderTargetBitmap bitmap = new RenderTargetBitmap(width, height, 96, 96, PixelFormats.Pbgra32);
            UIElement source = Surface != null ? (UIElement)Surface : Visual;
            if (source != null)
            {
                source.Measure(size);
                source.Arrange(new Rect(size));
                bitmap.Render(source);
            }
            return ToImage(bitmap, width, height);
        }

        public Image CreatePreview()
        {
            return RenderToImage();
        }

        public Image oHnoAmwjp()
        {
            return RenderToImage();
        }

        /// <summary>
        /// A copy with its own item and list copies and no visual.
        /// </summary>
        public PhotoAlbum Clone()
        {
            PhotoAlbum copy = (PhotoAlbum)MemberwiseClone();
            copy.Container = null;
            copy.Layout = null;
            copy.Surface = new Canvas();
            copy.Visual = copy.Surface;
            copy.Items = new List<object>(Items);
            copy.Animations = new List<AnimationBase>(Animations);
            copy.Bookmarks = new List<ScheduleBookmarks.Bookmark>(Bookmarks);
            copy.Annotations = new List<ElementAnnotations.Annotation>();
            copy.Placements = new Dictionary<object, TransformInfo>(Placements);
            copy.VisibilityEntries = null;
            return copy;
        }

        public PhotoAlbum CreateCopy()
        {
            return Clone();
        }

        /// <summary>
        /// The number of the setting in the album's first animation; 0 when it has none.
        /// </summary>
        public double GetBindingValue(ItemKind.ClipDirection setting)
        {
            foreach (AnimationBase animation in Animations)
            {
                if (animation != null)
                    return animation.GetValue(setting);
            }
            return 0;
        }

        /// <summary>
        /// Writes the number of the setting to the album's first animation, the one
        /// GetBindingValue reads.
        /// </summary>
        public void SetBindingValue(ItemKind.ClipDirection setting, double value)
        {
            foreach (AnimationBase animation in Animations)
            {
                if (animation != null)
                {
                    animation.SetValue(setting, value);
                    return;
                }
            }
        }
    }
}
