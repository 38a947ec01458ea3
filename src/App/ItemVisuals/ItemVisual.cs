/*
 * Turns an item's payload into a WPF element for display. The constructor copies three fields from
 * an existing ItemBase. BuildVisual then compares the runtime type of SxDwVQEWP with six known
 * types, builds an Image or a Path, and stores it in Visual with the payload in its Tag. If the
 * payload is null or of any other type, Visual keeps whatever value it already had.
 */
using System;
using System.IO;
using System.Drawing;
using System.Security;

namespace App.ItemVisuals
{
    class ItemVisual : ElementNodes.ItemBase
    {
        public System.Windows.UIElement Visual;
        public System.Windows.Controls.Grid RootGrid;
        public Boolean IsRendered = false;
        /// <summary>
        /// Bootstrap initialization runs on every construction, before tj9mUIJYC, MmH0CebPN and
        /// SxDwVQEWP are copied from source; no other state of source is taken over.
        /// </summary>
        public ItemVisual(ElementNodes.ItemBase source)
        {
            Bootstrap.AppBootstrapper.Initialize();
            IsRendered = false;
            tj9mUIJYC = source.tj9mUIJYC;
            MmH0CebPN = source.MmH0CebPN;
            SxDwVQEWP = source.SxDwVQEWP;
        }
        public void BuildVisual()
        {
            // A null payload leaves Visual as it was, so callers should check Visual after calling
            // this.
            if (!(SxDwVQEWP == null))
            {
                // The checks use exact type equality, so a subclass of any listed type matches no
                // branch. The branches are not chained with else, but a runtime type can equal
                // only one typeof, so at most one runs.
                if (SxDwVQEWP.GetType() == typeof(Bitmaps.BitmapItem))
                {
                    Bitmaps.BitmapItem bitmapItem = (Bitmaps.BitmapItem)SxDwVQEWP;
                    System.Windows.Controls.Image image = new System.Windows.Controls.Image();
                    image.Source = (System.Windows.Media.ImageSource)bitmapItem.Bitmap;
                    // Tag links the created element back to the payload object it was built from.
                    image.Tag = bitmapItem;
                    Visual = image;
                }
                if (SxDwVQEWP.GetType() == typeof(Albums.PhotoAlbum))
                {
                    Albums.PhotoAlbum album = (Albums.PhotoAlbum)SxDwVQEWP;
                    System.Windows.Controls.Image image = album.oHnoAmwjp();
                    image.Tag = album;
                    Visual = image;
                }
                if (SxDwVQEWP.GetType() == typeof(ShapeEntries.FourthGroupEntry))
                {
                    ShapeEntries.FourthGroupEntry shapeEntry = (ShapeEntries.FourthGroupEntry)SxDwVQEWP;
                    // Without geometry no Path is built, and Visual is left unchanged.
                    if ((object)shapeEntry.Geometry != null)
                    {
                        System.Windows.Shapes.Path shapePath = new System.Windows.Shapes.Path();
                        // Geometry, fill and pen brush are cloned, so changes to the Path do not
                        // alter the entry's own objects.
                        shapePath.Data = (System.Windows.Media.Geometry)shapeEntry.Geometry.Clone();
                        if ((object)shapeEntry.Background != null)
                        {
                            shapePath.Fill = shapeEntry.Background.Clone();
                        }
                        if ((object)shapeEntry.Pen != null)
                        {
                            shapePath.Stroke = shapeEntry.Pen.Brush.Clone();
                            shapePath.StrokeThickness = shapeEntry.Pen.Thickness;
                        }
                        else
                        {
                            // apu is consulted only when Pen is null. Its brush is assigned
                            // without cloning, so the Path shares it with apu.
                            if (shapeEntry.apu != null)
                            {
                                shapePath.Stroke = shapeEntry.apu.G4ntGUTS6;
                                shapePath.StrokeThickness = shapeEntry.apu.bfv;
                            }
                        }
                        // Uniform scales the geometry to the Path's layout size while keeping its
                        // aspect ratio.
                        shapePath.Stretch = System.Windows.Media.Stretch.Uniform;
                        shapePath.Tag = shapeEntry;
                        Visual = shapePath;
                    }
                }
                if (SxDwVQEWP.GetType() == typeof(TextEntries.FifthGroupEntry))
                {
                    TextEntries.FifthGroupEntry fifthEntry = (TextEntries.FifthGroupEntry)SxDwVQEWP;
                    System.Windows.Controls.Image image = fifthEntry.RenderImage();
                    image.Tag = fifthEntry;
                    Visual = image;
                }
                if (SxDwVQEWP.GetType() == typeof(LayoutItems.LayoutItem))
                {
                    LayoutItems.LayoutItem layoutItem = (LayoutItems.LayoutItem)SxDwVQEWP;
                    // Layout and audio items get an image from ItemKind.XGI3eyJ69r, chosen by an
                    // attribute-name constant; the item itself is not passed in.
                    System.Windows.Controls.Image image = App.Tree.ItemKind.XGI3eyJ69r(App.Strings.AttributeNames.jyf1ylR6Rn);
                    image.Tag = layoutItem;
                    Visual = image;
                }
                if (SxDwVQEWP.GetType() == typeof(AudioItems.AudioItem))
                {
                    AudioItems.AudioItem audioItem = (AudioItems.AudioItem)SxDwVQEWP;
                    System.Windows.Controls.Image image = App.Tree.ItemKind.XGI3eyJ69r(App.Strings.AttributeNames.gTwMn5I3WT);
                    image.Tag = audioItem;
                    Visual = image;
                }
            }
        }

    }
}
