using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using App.Tree;
using App.Visuals;
using BoardLayout;
using ElementModels;
using Formulas;
using Hosting;
using EditorPages;
using LayoutItems;
using ItemChanges;
using Albums;

namespace Charts
{
    /// <summary>
    /// A timeline page of the editor. It times the items drawn on its canvas: every item gets a
    /// clip row (CreateClip) and an entry holding the effects put on it (FindEntry); the page
    /// lists the documents and albums registered with it. A click on a clip raises vGk3dJ31pS
    /// (the item is picked), a right click raises QAb3QfPb5o (the item is taken off). Animator
    /// holds the storyboard of the visibility changes on the canvas; SeekTo moves it.
    /// </summary>
    internal class ChartControl : EditorPageBase
    {
        /// <summary>
        /// Holds the storyboard that plays the timed changes of the canvas.
        /// </summary>
        internal class TimelineAnimator
        {
            private readonly Storyboard storyboard = new Storyboard();

            public Storyboard GetStoryboard()
            {
                return storyboard;
            }
        }

        public event ResizeHandle vGk3dJ31pS;
        public event ResizeHandle QAb3QfPb5o;

        public TimelineAnimator Animator = new TimelineAnimator();

        protected Canvas host;
        protected readonly StackPanel rows;
        protected readonly SolidColorBrush rowBrush, selectedBrush;
        protected readonly Dictionary<object, ColumnFormula> entries = new Dictionary<object, ColumnFormula>();
        protected readonly Dictionary<object, ClipControl> clips = new Dictionary<object, ClipControl>();
        // The documents and albums listed, each with its track.
        protected readonly Dictionary<object, ScalableBlocks.ScalableItem> tracks = new Dictionary<object, ScalableBlocks.ScalableItem>();
        private ClipControl selectedClip;
        private bool isBegun;
        private int begunCount;

        public ChartControl(Canvas canvas, Size size, Color background, Color rowColor, Color hoverColor)
            : base(size)
        {
            host = canvas;
            Background = new SolidColorBrush(background);
            rowBrush = new SolidColorBrush(rowColor);
            selectedBrush = new SolidColorBrush(ItemKind.AccentColor);
            rows = new StackPanel();
            rows.Width = size.Width;
            Canvas.SetTop(rows, 24d);
            Children.Add(rows);
        }

        /// <summary>
        /// A 20-high clip row for the item, tagged with it, and the item's entry. The caller puts
        /// the clip on the track of the item's owner.
        /// </summary>
        public ClipControl CreateClip(object item, double width)
        {
            ClipControl clip = new ClipControl(new ClipBinding(ItemKind.ClipKind.Clip, new Size(width, 20d), (UIElement)null));
            clip.Tag = item;
            clip.Background = rowBrush;
            clip.MouseLeftButtonUp += OnClipPicked;
            clip.MouseRightButtonUp += OnClipRemoved;
            clips[item] = clip;
            if (!entries.ContainsKey(item)) entries[item] = new ColumnFormula(item);
            return clip;
        }

        /// <summary>
        /// Lists a document (a slide, effect host, frame or label) or an album with the page: its
        /// track, the block the clip rows of its items go on, is made when it has none and shown.
        /// </summary>
        public void AddEntry(object document)
        {
            if (tracks.ContainsKey(document)) return;
            if (!entries.ContainsKey(document)) entries[document] = new ColumnFormula(document);
            ScalableBlocks.ScalableItem track = null;
            if (document.GetType() == typeof(PhotoSlideshow.PhotoSlide)) track = ((PhotoSlideshow.PhotoSlide)document).pageRenderer = TrackOr(((PhotoSlideshow.PhotoSlide)document).pageRenderer);
            else if (document.GetType() == typeof(AnimatedLayout.EffectHostBase)) track = ((AnimatedLayout.EffectHostBase)document).Track = TrackOr(((AnimatedLayout.EffectHostBase)document).Track);
            else if (document.GetType() == typeof(FrameItems.FrameItem)) track = ((FrameItems.FrameItem)document).Track = TrackOr(((FrameItems.FrameItem)document).Track);
            else if (document.GetType() == typeof(LabelItems.LabelItem)) track = ((LabelItems.LabelItem)document).Track = TrackOr(((LabelItems.LabelItem)document).Track);
            else if (document.GetType() == typeof(PhotoAlbum)) track = ((PhotoAlbum)document).Layout = TrackOr(((PhotoAlbum)document).Layout);
            tracks[document] = track;
            if (track != null && track.Parent == null) rows.Children.Add(track);
        }

        /// <summary>
        /// Takes a listed document or album off the page: its track leaves the rows and its entry
        /// is forgotten, until AddEntry lists it again.
        /// </summary>
        public void RemoveEntry(object document)
        {
            ScalableBlocks.ScalableItem track;
            if (!tracks.TryGetValue(document, out track)) return;
            tracks.Remove(document);
            entries.Remove(document);
            if (track != null) rows.Children.Remove(track);
        }

        /// <summary>
        /// The track given, or a new one as wide as the page's rows.
        /// </summary>
        protected ScalableBlocks.ScalableItem TrackOr(ScalableBlocks.ScalableItem track)
        {
            return track ?? new ScalableBlocks.ScalableItem(ItemKind.BlockKind.Content, null, rows.Width, ItemKind.AccentColor, ItemKind.PrimaryColor);
        }

        /// <summary>
        /// Shows the clip rows of the album (its Layout) on the page.
        /// </summary>
        public void LoadAlbum(PhotoAlbum album)
        {
            AddEntry(album);
            rows.Children.Clear();
            if (album.Layout != null && album.Layout.Parent == null) rows.Children.Add(album.Layout);
        }

        public ColumnFormula FindEntry(object item)
        {
            ColumnFormula entry;
            return entries.TryGetValue(item, out entry) ? entry : null;
        }

        /// <summary>
        /// Marks the item's clip as the picked one; the property panel shows the item.
        /// </summary>
        public void SelectItem(object item)
        {
            if (ItemKind.Source != null) ItemKind.Source.SelectItem(item);
            if (selectedClip != null) selectedClip.Background = rowBrush;
            selectedClip = null;
            ClipControl clip;
            if (item != null && clips.TryGetValue(item, out clip))
            {
                clip.Background = selectedBrush;
                selectedClip = clip;
            }
        }

        /// <summary>
        /// Shows the item's clip again after the item changed (moved or resized).
        /// </summary>
        public void RefreshItem(object item)
        {
            ClipControl clip;
            if (item == null || !clips.TryGetValue(item, out clip)) return;
            clip.Background = clip == selectedClip ? selectedBrush : rowBrush;
            clip.BringIntoView();
        }

        /// <summary>
        /// The time (in seconds) at which the video starts on the timeline.
        /// </summary>
        public double GetStartSeconds(LayoutItem item)
        {
            return item.StartOffset.TotalSeconds;
        }

        /// <summary>
        /// Shows the canvas as it is at the time, the image effects put on its items too.
        /// </summary>
        public void SeekTo(TimeSpan time)
        {
            SeekEffects(time);
            Storyboard storyboard = Animator.GetStoryboard();
            if (host == null || storyboard.Children.Count == 0) return;
            // Changes added since the storyboard began only play once it begins again.
            if (!isBegun || begunCount != storyboard.Children.Count)
            {
                storyboard.Begin(host, true);
                storyboard.Pause(host);
                isBegun = true;
                begunCount = storyboard.Children.Count;
            }
            storyboard.Seek(host, time, TimeSeekOrigin.BeginTime);
        }

        /// <summary>
        /// Hands the time on to the image effects of the entries. Each section of an entry starts
        /// at its time; an effect of a section begun runs from its own values toward those of the
        /// effect of its kind in the next section that has one (its own values when none has), so
        /// the sections begun last are shown over the earlier ones.
        /// </summary>
        private void SeekEffects(TimeSpan time)
        {
            foreach (ColumnFormula entry in entries.Values)
            {
                List<FormulaSection> sections = entry.ElZBHiYly.vQBKv4eSI;
                for (int i = 0; i < sections.Count; i++)
                {
                    if (sections[i].tkBQrxSqy > time) continue;
                    foreach (AnimationBase effect in sections[i].mOwlwX0JW.f9loQDyby)
                        SeekEffect(effect, entry.Item, NextOfKind(sections, i, effect), time - sections[i].tkBQrxSqy);
                }
            }
        }

        private static AnimationBase NextOfKind(List<FormulaSection> sections, int index, AnimationBase effect)
        {
            for (int i = index + 1; i < sections.Count; i++)
            {
                foreach (AnimationBase other in sections[i].mOwlwX0JW.f9loQDyby)
                    if (other.GetType() == effect.GetType()) return other;
            }
            return effect;
        }

        /// <summary>
        /// Shows the effect on the item the time after its section began: the item is made its
        /// target (what SetTarget sets, without SetTarget's own timed run), its start and end
        /// values are captured, then it is moved to the time.
        /// </summary>
        internal static void SeekEffect(AnimationBase effect, object item, AnimationBase to, TimeSpan time)
        {
            effect.TargetObject = item;
            if (effect.GetType() == typeof(BloomAnimations.BloomAnimation))
            {
                ((BloomAnimations.BloomAnimation)effect).CaptureFrom(to);
                ((BloomAnimations.BloomAnimation)effect).SeekTo(time);
            }
            if (effect.GetType() == typeof(ShadowEffects.DropShadowAnimator))
            {
                ((ShadowEffects.DropShadowAnimator)effect).CaptureAnimationRange(to);
                ((ShadowEffects.DropShadowAnimator)effect).SeekTo(time);
            }
            if (effect.GetType() == typeof(ColorToneEffects.ColorToneAnimator))
            {
                ((ColorToneEffects.ColorToneAnimator)effect).CaptureAnimationRange(to);
                ((ColorToneEffects.ColorToneAnimator)effect).SeekTo(time);
            }
        }

        /// <summary>
        /// Forgets every item, clip and document and stops the storyboard.
        /// </summary>
        public void Clear()
        {
            Storyboard storyboard = Animator.GetStoryboard();
            if (isBegun && host != null) storyboard.Stop(host);
            storyboard.Children.Clear();
            isBegun = false;
            entries.Clear();
            clips.Clear();
            tracks.Clear();
            rows.Children.Clear();
            selectedClip = null;
            Tag = null;
        }

        private void OnClipPicked(object sender, MouseButtonEventArgs e)
        {
            object item = ((ClipControl)sender).Tag;
            SelectItem(item);
            if (vGk3dJ31pS != null) vGk3dJ31pS(this, new ItemChangeArgs(item));
        }

        /// <summary>
        /// Takes the item's clip off its track and forgets the item.
        /// </summary>
        public void RemoveClip(object item)
        {
            ClipControl clip;
            if (item == null || !clips.TryGetValue(item, out clip)) return;
            Panel owner = clip.Parent as Panel;
            if (owner != null) owner.Children.Remove(clip);
            clips.Remove(item);
            entries.Remove(item);
            if (selectedClip == clip) selectedClip = null;
        }

        private void OnClipRemoved(object sender, MouseButtonEventArgs e)
        {
            object item = ((ClipControl)sender).Tag;
            RemoveClip(item);
            if (QAb3QfPb5o != null) QAb3QfPb5o(this, new ItemChangeArgs(item));
        }
    }
}
