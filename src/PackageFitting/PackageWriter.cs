using System.Collections.Generic;
using System.Windows;
using TaskScheduling;

namespace PackageFitting
{
    /// <summary>
    /// Fits the pages of a loaded package into a box: measures where their items lie and moves
    /// and scales them into the box's bounds.
    /// </summary>
    internal static class PackageWriter
    {
        /// <summary>
        /// The smallest rectangle holding the bounds of every item on every page; empty when there
        /// are none.
        /// </summary>
        public static Rect MeasureBounds(List<ImageItem> pages)
        {
            Rect bounds = Rect.Empty;
            foreach (ImageItem page in pages)
            {
                foreach (object child in page.Children)
                {
                    Rect childBounds;
                    if (TryGetBounds(child, out childBounds))
                    {
                        bounds.Union(childBounds);
                    }
                }
            }
            return bounds;
        }

        /// <summary>
        /// Maps every item's bounds from the content rectangle onto the target one, scaling each
        /// axis by the ratio of the two sizes. Example: content 0,0,200,100 onto 10,10,100,50 turns
        /// 100,50,100,50 into 60,35,50,25.
        /// </summary>
        public static void ScaleToFit(List<ImageItem> pages, Rect content, Rect target)
        {
            double scaleX = target.Width / content.Width;
            double scaleY = target.Height / content.Height;
            foreach (ImageItem page in pages)
            {
                foreach (object child in page.Children)
                {
                    Rect bounds;
                    if (!TryGetBounds(child, out bounds)) continue;
                    Rect fitted = new Rect(target.X + (bounds.X - content.X) * scaleX, target.Y + (bounds.Y - content.Y) * scaleY, bounds.Width * scaleX, bounds.Height * scaleY);
                    SetBounds(child, fitted);
                }
            }
        }

        private static bool TryGetBounds(object item, out Rect bounds)
        {
            bounds = Rect.Empty;
            if (item.GetType() == typeof(PhotoSlideshow.PhotoSlide)) bounds = ((PhotoSlideshow.PhotoSlide)item).Bounds;
            else if (item.GetType() == typeof(MediaViewer.BoxItem)) bounds = ((MediaViewer.BoxItem)item).Bounds;
            else if (AnimatedLayout.EffectHostBase.IsKnownType(item)) bounds = ((AnimatedLayout.EffectHostBase)item).Bounds;
            else if (item.GetType() == typeof(LabelItems.LabelItem)) bounds = ((LabelItems.LabelItem)item).Bounds;
            else if (item.GetType() == typeof(FrameItems.FrameItem)) bounds = ((FrameItems.FrameItem)item).Bounds;
            else return false;
            return true;
        }

        private static void SetBounds(object item, Rect bounds)
        {
            if (item.GetType() == typeof(PhotoSlideshow.PhotoSlide)) ((PhotoSlideshow.PhotoSlide)item).Bounds = bounds;
            else if (item.GetType() == typeof(MediaViewer.BoxItem)) ((MediaViewer.BoxItem)item).Bounds = bounds;
            else if (AnimatedLayout.EffectHostBase.IsKnownType(item)) ((AnimatedLayout.EffectHostBase)item).Bounds = bounds;
            else if (item.GetType() == typeof(LabelItems.LabelItem)) ((LabelItems.LabelItem)item).Bounds = bounds;
            else if (item.GetType() == typeof(FrameItems.FrameItem)) ((FrameItems.FrameItem)item).Bounds = bounds;
        }
    }
}
