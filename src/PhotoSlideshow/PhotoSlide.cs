/*
 * Part of the photo slide class that turns an XML node's attributes into slide settings, prepares
 * the slide for playback and loads images. ReadAttributes fills the fields that StartPresentation
 * and ResetState later read: folder and transition decide whether a folder is loaded,
 * storyboardXaml and the media track offsets decide intro timing, and logoFile with basePath
 * locates the logo. StartPresentation runs the full preparation with isStarting raised while it
 * works, and ResetState repeats the track, storyboard, clock, logo and overlay steps without
 * preparing items. LoadPhotoItem builds one centred, downscaled photo item, and ImportSlides with
 * MergeItems pulls the items of slides from another file into this slide's Animations list as
 * groups.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using Disposables;
using Handles;
using Overlays;
using Markers;
using AsMxwWeLafowvSYr9iT;
using AnimationTimelines;
using App.Strings;
using Slides;
using TaskScheduling;

namespace PhotoSlideshow
{
    internal partial class PhotoSlide
    {
        /// <summary>
        /// Copies each recognised attribute of the node into a field. Unknown names are ignored,
        /// and fields with no matching attribute keep their current values. Each test is a separate
        /// if rather than an else-if, so every matching branch runs; XML forbids repeated attribute
        /// names on one element, so each field is set at most once per call. Boolean attributes go
        /// through Convert.ToBoolean, which accepts only "true" or "false" in any case and throws
        /// FormatException otherwise, leaving the fields set so far changed.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ReadAttributes(System.Xml.XmlNode node)
        {
            foreach (XmlAttribute attribute in node.Attributes)
            {
                if (attribute.Name == AttributeNames.Bounds)
                {
                    area = Rect.Parse(attribute.Value);
                }
                if (attribute.Name == AttributeNames.Bounds2)
                {
                    sourceArea = Rect.Parse(attribute.Value);
                }
                if (attribute.Name == AttributeNames.Duration)
                {
                    duration = LayoutHelper.ParseNumber(attribute.Value);
                }
                if (attribute.Name == AttributeNames.Interval)
                {
                    interval = LayoutHelper.ParseNumber(attribute.Value);
                }
                if (attribute.Name == AttributeNames.Delay)
                {
                    delay = LayoutHelper.ParseNumber(attribute.Value);
                }
                if (attribute.Name == AttributeNames.Speed)
                {
                    speed = LayoutHelper.ParseNumber(attribute.Value);
                }
                if (attribute.Name == AttributeNames.Name)
                {
                    slideName = attribute.Value;
                }
                if (attribute.Name == AttributeNames.Title)
                {
                    title = attribute.Value;
                }
                if (attribute.Name == AttributeNames.Folder)
                {
                    folder = attribute.Value;
                }
                if (attribute.Name == AttributeNames.Filter)
                {
                    filter = attribute.Value;
                }
                // Some names are built by joining two constants, so the attribute must match the
                // joined text exactly, for example Caption followed by Text.
                if (attribute.Name == AttributeNames.Caption + AttributeNames.Text)
                {
                    captionText = attribute.Value;
                }
                if (attribute.Name == AttributeNames.Random + AttributeNames.Order)
                {
                    randomOrder = Convert.ToBoolean(attribute.Value);
                }
                if (attribute.Name == AttributeNames.Loop)
                {
                    loop = Convert.ToBoolean(attribute.Value);
                }
                if (attribute.Name == AttributeNames.Show + AttributeNames.Text)
                {
                    showText = Convert.ToBoolean(attribute.Value);
                }
                if (attribute.Name == AttributeNames.Columns)
                {
                    columns = LayoutHelper.ParseInteger(attribute.Value);
                }
                if (attribute.Name == AttributeNames.AutoStart)
                {
                    autoStart = Convert.ToBoolean(attribute.Value);
                }
                if (attribute.Name == AttributeNames.Stretch)
                {
                    stretch = Convert.ToBoolean(attribute.Value);
                }
                if (attribute.Name == AttributeNames.Blur)
                {
                    blur = Convert.ToBoolean(attribute.Value);
                }
                if (attribute.Name == AttributeNames.Blur + AttributeNames.Radius)
                {
                    blurRadius = LayoutHelper.ParseNumber(attribute.Value);
                }
                if (attribute.Name == AttributeNames.Shadow)
                {
                    shadow = Convert.ToBoolean(attribute.Value);
                }
                if (attribute.Name == AttributeNames.LogoFile)
                {
                    logoFile = attribute.Value;
                }
                if (attribute.Name == AttributeNames.Logo + AttributeNames.Width)
                {
                    logoWidth = LayoutHelper.ParseNumber(attribute.Value);
                }
                if (attribute.Name == AttributeNames.ShowLogo)
                {
                    showLogo = Convert.ToBoolean(attribute.Value);
                }
                if (attribute.Name == AttributeNames.ShowTitle)
                {
                    showTitle = Convert.ToBoolean(attribute.Value);
                }
                if (attribute.Name == AttributeNames.Font + AttributeNames.Family)
                {
                    fontFamily = attribute.Value;
                }
                if (attribute.Name == AttributeNames.Repeat)
                {
                    repeat = Convert.ToBoolean(attribute.Value);
                }
                if (attribute.Name == AttributeNames.Background)
                {
                    backgroundColor = (Color)ColorConverter.ConvertFromString(attribute.Value);
                }
                if (attribute.Name == AttributeNames.Opacity)
                {
                    opacity = LayoutHelper.ParseNumber(attribute.Value);
                }
                if (attribute.Name == AttributeNames.Margin)
                {
                    margin = LayoutHelper.ParseNumber(attribute.Value);
                }
                if (attribute.Name == AttributeNames.Frame + AttributeNames.Height)
                {
                    frameHeight = LayoutHelper.ParseNumber(attribute.Value);
                }
                if (attribute.Name == AttributeNames.Frame + AttributeNames.Width)
                {
                    frameWidth = LayoutHelper.ParseNumber(attribute.Value);
                }
                if (attribute.Name == AttributeNames.Vertical)
                {
                    vertical = LayoutHelper.ParseFlag(attribute.Value);
                    horizontal = !vertical;
                }
                // The value of this attribute picks the transition. A value that matches none of
                // the listed constants leaves transition unchanged, and both Zoom and Scale map to
                // TransitionKind.Zoom.
                if (attribute.Name == AttributeNames.Ellipsis)
                {
                    if (attribute.Value == AttributeNames.None)
                    {
                        transition = TransitionKind.None;
                    }
                    if (attribute.Value == AttributeNames.Fade)
                    {
                        transition = TransitionKind.Fade;
                    }
                    if (attribute.Value == AttributeNames.Slide)
                    {
                        transition = TransitionKind.Slide;
                    }
                    if (attribute.Value == AttributeNames.Zoom)
                    {
                        transition = TransitionKind.Zoom;
                    }
                    if (attribute.Value == AttributeNames.Scale)
                    {
                        transition = TransitionKind.Zoom;
                    }
                    if (attribute.Value == AttributeNames.Rotate)
                    {
                        transition = TransitionKind.Rotate;
                    }
                    if (attribute.Value == AttributeNames.Push)
                    {
                        transition = TransitionKind.Push;
                    }
                    if (attribute.Value == AttributeNames.Wipe)
                    {
                        transition = TransitionKind.Wipe;
                    }
                    if (attribute.Value == AttributeNames.Effect)
                    {
                        transition = TransitionKind.Effect;
                    }
                }
                // Only Horizontal and Vertical are recognised; any other value keeps the previous
                // direction.
                if (attribute.Name == AttributeNames.Direction)
                {
                    if (attribute.Value == AttributeNames.Horizontal)
                    {
                        direction = DirectionKind.Horizontal;
                    }
                    if (attribute.Value == AttributeNames.Vertical)
                    {
                        direction = DirectionKind.Vertical;
                    }
                }
                if (attribute.Name == AttributeNames.Alignment)
                {
                    if (attribute.Value == AttributeNames.Top)
                    {
                        alignment = AlignmentKind.Top;
                    }
                    if (attribute.Value == AttributeNames.Bottom)
                    {
                        alignment = AlignmentKind.Bottom;
                    }
                    if (attribute.Value == AttributeNames.Left)
                    {
                        alignment = AlignmentKind.Left;
                    }
                    if (attribute.Value == AttributeNames.Right)
                    {
                        alignment = AlignmentKind.Right;
                    }
                }
                // The time is stored and also pushed into both the enter and exit animation
                // objects, so a later change to animationTime alone does not reach them.
                if (attribute.Name == AttributeNames.AnimationTime)
                {
                    animationTime = LayoutHelper.ParseNumber(attribute.Value);
                    enterAnimation.AnimationTime = animationTime;
                    exitAnimation.AnimationTime = animationTime;
                }
                // Each recognised value sets one flag on both the enter and exit animations. Flags
                // are only ever set to true here, so a None value, or a second call with a
                // different value, does not clear a flag set earlier.
                if (attribute.Name == AttributeNames.Animation)
                {
                    if (attribute.Value == AttributeNames.None)
                    {
                        animation = AnimationKind.None;
                    }
                    if (attribute.Value == AttributeNames.FadeIn)
                    {
                        animation = AnimationKind.FadeIn;
                        enterAnimation.FadeIn = true;
                        exitAnimation.FadeIn = true;
                    }
                    if (attribute.Value == AttributeNames.SlideIn)
                    {
                        animation = AnimationKind.SlideIn;
                        enterAnimation.SlideIn = true;
                        exitAnimation.SlideIn = true;
                    }
                    if (attribute.Value == AttributeNames.ZoomIn)
                    {
                        animation = AnimationKind.ZoomIn;
                        enterAnimation.ZoomIn = true;
                        exitAnimation.ZoomIn = true;
                    }
                }
            }
        }

        /// <summary>
        /// Prepares everything the slide needs before playback, in a fixed order: bootstrap, media
        /// track, items, folder, intro storyboard, clock, effect controller, logo, overlays.
        /// isStarting stays true for the whole sequence and is cleared only after the overlay step
        /// completes.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void StartPresentation()
        {
            isStarting = true;
            Bootstrap.AppBootstrapper.Initialize();
            if (mediaTrack != null)
            {
                mediaTrack.Prepare();
            }
            // Dispatch compares exact runtime types, so an instance of a class derived from one of
            // these four is not prepared, and items of any other type are skipped.
            foreach (object item in Animations)
            {
                if (item.GetType() == typeof(ItemGroup))
                {
                    ((ItemGroup)item).Arrange();
                }
                if (item.GetType() == typeof(PhotoItem))
                {
                    ((PhotoItem)item).Prepare();
                }
                if (item.GetType() == typeof(OverlayItem))
                {
                    ((OverlayItem)item).Prepare();
                }
                if (item.GetType() == typeof(ElementItem))
                {
                    ((ElementItem)item).Prepare();
                }
            }
            // The folder is read only when it exists on disk and the transition is Rotate, Slide
            // or Wipe; with any other transition its contents stay unloaded.
            if (folder != null && Directory.Exists(folder))
            {
                if (transition == TransitionKind.Rotate || transition == TransitionKind.Slide || transition == TransitionKind.Wipe)
                {
                    LoadFolder();
                }
            }
            // A parse failure of any kind is swallowed, leaving IntroStoryboard as it was.
            if (storyboardXaml != null)
            {
                try
                {
                    object parsed = XamlReader.Parse(storyboardXaml);
                    if (parsed != null && parsed.GetType() == typeof(Storyboard))
                    {
                        IntroStoryboard = (Storyboard)parsed;
                        foreach (Timeline timeline in IntroStoryboard.Children)
                        {
                            // Timelines that start after zero are moved earlier by the track
                            // offset plus startOffset, so the storyboard lines up with where
                            // playback begins. Example: BeginTime 10 s, Offset 3 s and startOffset
                            // 2 s give 5 s. A timeline at 4 s is below the 5 s threshold and keeps
                            // its time instead of becoming negative.
                            if (timeline.BeginTime > TimeSpan.Zero && mediaTrack != null)
                            {
                                if (timeline.BeginTime >= mediaTrack.Offset + startOffset)
                                {
                                    timeline.BeginTime = timeline.BeginTime - (mediaTrack.Offset + startOffset);
                                }
                            }
                        }
                    }
                }
                catch
                {
                }
            }
            if (Clock != null)
            {
                Clock.Restart();
            }
            // The controller is created but not stored here; its constructor receives this slide.
            if (transition == TransitionKind.Effect)
            {
                new EffectController(this);
            }
            // The path is a plain string concatenation, so basePath must already end with a
            // directory separator. The stream is not closed here: the bitmap keeps it, uses the
            // default cache option, and may read from it after EndInit.
            if (logoFile != null)
            {
                Stream stream = new FileStream(basePath + logoFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                BitmapImage bitmap = new BitmapImage();
                bitmap.BeginInit();
                bitmap.StreamSource = stream;
                bitmap.EndInit();
                logoImage = new Image();
                logoImage.Source = bitmap;
            }
            // Entries are walked from last to first so that RemoveAt(i) shifts only entries
            // already visited. With three entries, dropping index 2 leaves indices 0 and 1 where
            // the loop still expects them. An entry is kept only if Load gives it a Target, in
            // which case it is attached.
            if (overlays.Entries != null && overlays.Entries.Count > 0)
            {
                for (int i = overlays.Entries.Count - 1; i >= 0; i--)
                {
                    overlays.Entries[i].Load();
                    if (overlays.Entries[i].Target != null)
                    {
                        overlays.Entries[i].Attach();
                    }
                    else
                    {
                        overlays.Entries.RemoveAt(i);
                    }
                }
            }
            isStarting = false;
        }

        /// <summary>
        /// Re-runs the track, storyboard, clock, logo and overlay steps of StartPresentation, and
        /// copies the track's length, markers, volume and source into fields after the track is
        /// reset. Unlike StartPresentation, it prepares no items, loads no folder, creates no
        /// effect controller, does not shift storyboard begin times and does not touch isStarting.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ResetState()
        {
            if (mediaTrack != null)
            {
                mediaTrack.Reset();
                trackLength = mediaTrack.Length;
                markers = mediaTrack.Markers;
                trackVolume = mediaTrack.Volume;
                trackSource = mediaTrack.Source;
                // hasMarkers is only raised here, never cleared, so it stays true after a later
                // reset on a track with no markers.
                if (mediaTrack.Markers != null && mediaTrack.Markers.Count > 0)
                {
                    hasMarkers = true;
                }
            }
            if (storyboardXaml != null)
            {
                try
                {
                    object parsed = XamlReader.Parse(storyboardXaml);
                    if (parsed != null && parsed.GetType() == typeof(Storyboard))
                    {
                        // A fresh parse replaces the storyboard whose begin times
                        // StartPresentation adjusted, so the timelines return to the times written
                        // in the XAML.
                        IntroStoryboard = (Storyboard)parsed;
                    }
                }
                catch
                {
                }
            }
            if (Clock != null)
            {
                Clock.Restart();
            }
            if (logoFile != null)
            {
                Stream stream = new FileStream(basePath + logoFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                BitmapImage bitmap = new BitmapImage();
                bitmap.BeginInit();
                bitmap.StreamSource = stream;
                bitmap.EndInit();
                logoImage = new Image();
                // Here the logo gets a fixed height of 20, while StartPresentation leaves the
                // image's height unset.
                logoImage.Height = 20d;
                logoImage.Source = bitmap;
            }
            if (overlays.Entries != null && overlays.Entries.Count > 0)
            {
                for (int i = overlays.Entries.Count - 1; i >= 0; i--)
                {
                    overlays.Entries[i].Load();
                    if (overlays.Entries[i].Target != null)
                    {
                        overlays.Entries[i].Attach();
                    }
                    else
                    {
                        overlays.Entries.RemoveAt(i);
                    }
                }
            }
        }

        /// <summary>
        /// Decodes the file at path into a new photo item, shrinks it to fit area if it is larger,
        /// and places it on a canvas so its centre sits at the centre of area. Any exception from
        /// opening, decoding or layout makes the method return null, so callers must check the
        /// result.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public PhotoItem LoadPhotoItem(string path)
        {
            PhotoItem result;
            Stream stream = null;
            try
            {
                stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
                BitmapImage bitmap = new BitmapImage();
                bitmap.BeginInit();
                // OnLoad makes the bitmap decode fully during EndInit, which lets the finally
                // block close the stream once the item is built.
                bitmap.CacheOption = BitmapCacheOption.OnLoad;
                bitmap.StreamSource = stream;
                bitmap.EndInit();
                PhotoItem item = new PhotoItem();
                item.IsPhoto = true;
                item.Folder = Path.GetDirectoryName(path) + TextCatalog.GetText(43318);
                item.FileName = Path.GetFileName(path);
                item.FilePath = path;
                item.Title = Path.GetFileNameWithoutExtension(path);
                item.Bitmap = bitmap;
                item.CreateVisual();
                item.Bounds = new Rect(0d, 0d, bitmap.PixelWidth, bitmap.PixelHeight);
                double scale = 1d;
                // Scaling happens only when the bitmap exceeds area in at least one dimension;
                // smaller images keep scale 1. The axis with the larger relative excess sets the
                // factor, so the other axis then fits as well. Example: area 800x600 and bitmap
                // 1600x900 give excesses of 1.0 and 0.5, so scale is 800/1600 = 0.5 and the image
                // becomes 800x450.
                if (area.Width < bitmap.PixelWidth || area.Height < bitmap.PixelHeight)
                {
                    if ((bitmap.PixelWidth - area.Width) / area.Width > (bitmap.PixelHeight - area.Height) / area.Height)
                    {
                        scale = area.Width / bitmap.PixelWidth;
                    }
                    else
                    {
                        scale = area.Height / bitmap.PixelHeight;
                    }
                    // The cast throws if the visual's render transform is not a TransformGroup,
                    // and the catch then returns null.
                    ScaleTransform scaleTransform = (ScaleTransform)LayoutHelper.FindTransform((TransformGroup)item.Visual.RenderTransform, typeof(ScaleTransform));
                    scaleTransform.ScaleX = scale;
                    scaleTransform.ScaleY = scale;
                }
                // Centring uses the unscaled pixel size held in Bounds. Example: area 800x600 and
                // bitmap 400x300 give left 200 and top 150.
                Point center = new Point(area.Width / 2d, area.Height / 2d);
                item.Bounds.X = center.X - item.Bounds.Width / 2d;
                item.Bounds.Y = center.Y - item.Bounds.Height / 2d;
                Canvas.SetLeft(item.Visual, item.Bounds.X);
                Canvas.SetTop(item.Visual, item.Bounds.Y);
                result = item;
            }
            catch
            {
                result = null;
            }
            finally
            {
                if (stream != null)
                {
                    stream.Close();
                }
            }
            return result;
        }

        /// <summary>
        /// Moves another slide's items into this slide's Animations as groups. Existing ItemGroups
        /// are arranged and appended in their original order. Every other item is collected into
        /// one new ItemGroup, laid out in the other slide's area and appended after them. The same
        /// object references are added rather than copies, so both slides hold these items. No new
        /// group is created when every item was already a group.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void MergeItems(PhotoSlide slide)
        {
            List<object> looseItems = new List<object>();
            foreach (object item in slide.Animations)
            {
                if (item.GetType() == typeof(ItemGroup))
                {
                    if (item.GetType() == typeof(ItemGroup))
                    {
                        ((ItemGroup)item).Arrange();
                    }
                    Animations.Add(item);
                }
                else
                {
                    looseItems.Add(item);
                }
            }
            if (looseItems.Count > 0)
            {
                ItemGroup group = new ItemGroup(slide.area, looseItems);
                group.Arrange();
                Animations.Add(group);
            }
        }

        /// <summary>
        /// Loads the file at path with the current layout settings and merges every PhotoSlide
        /// element found in its images into this slide through MergeItems. Elements are matched by
        /// exact type, so other element kinds and subclasses are skipped, and a loader with no
        /// images adds nothing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ImportSlides(string path)
        {
            SlideLoader loader = new SlideLoader(path, LayoutHelper.GetSettings());
            if (loader.Images != null)
            {
                foreach (ImageItem image in loader.Images)
                {
                    foreach (object element in image.Elements)
                    {
                        if (element.GetType() == typeof(PhotoSlide))
                        {
                            MergeItems((PhotoSlide)element);
                        }
                    }
                }
            }
        }
    }
}
