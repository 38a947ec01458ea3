/*
 * Pushes a new size down through a tree of WPF elements and attaches values to clips in six
 * groups. ArrangeContent sizes hostPanel, then walks a StackPanel root into its ScalableItem
 * children, their content, group panels and the pages inside those groups. At each step it gives
 * the matching element a width, and each clip control is handed to ResizeItem. ResizeItem chooses
 * which part of a clip gets that width from the clip's kind. The ApplyPropertyTo methods attach
 * one value to every clip in a group that is bound to a given dependency property. An event-args
 * type for item mouse events is also declared.
 */
using System.Windows;
using System.Windows.Controls;

namespace App.Dashboard
{
    using EditorPages;
    using Albums;
    using ScalableBlocks;
    using GroupPanels;
    using StripControls;
    using ItemChanges;
    using ShapeEntries;
    using Bitmaps;
    using PhotoSlideshow;
    using TextEntries;
    using LayoutItems;

    internal partial class GaugePanel : EditorPageBase
    {
        /// <summary>
        /// Handler shape for item size change notifications: a sender plus an ItemChangeArgs.
        /// </summary>
        public delegate void ItemSizeChangedHandler(object sender, ItemChangeArgs e);

        /// <summary>
        /// Attaches the slide to every clip in FirstGroup whose eJt3UIxuZE.bdf is the given
        /// property. DependencyProperty has no == overload, so this compares references and only
        /// that registered property matches. Several matching clips each get the value, and with no
        /// match nothing changes.
        /// </summary>
        private void ApplyPropertyToFirstGroup(PhotoSlide value, System.Windows.DependencyProperty property)
        {
            foreach (BoardLayout.ClipControl clip in FirstGroup)
            {
                if (clip.eJt3UIxuZE.bdf == property)
                {
                    clip.Attach(value);
                }
            }
        }

        /// <summary>
        /// Same matching as for FirstGroup, applied to SecondGroup with a PhotoAlbum.
        /// </summary>
        private void ApplyPropertyToSecondGroup(PhotoAlbum value, System.Windows.DependencyProperty property)
        {
            foreach (BoardLayout.ClipControl clip in SecondGroup)
            {
                if (clip.eJt3UIxuZE.bdf == property)
                {
                    clip.Attach(value);
                }
            }
        }

        /// <summary>
        /// Same matching, applied to ThirdGroup with a BitmapItem.
        /// </summary>
        private void ApplyPropertyToThirdGroup(BitmapItem value, System.Windows.DependencyProperty property)
        {
            foreach (BoardLayout.ClipControl clip in ThirdGroup)
            {
                if (clip.eJt3UIxuZE.bdf == property)
                {
                    clip.Attach(value);
                }
            }
        }

        /// <summary>
        /// Same matching, applied to FourthGroup with a FourthGroupEntry.
        /// </summary>
        private void ApplyPropertyToFourthGroup(FourthGroupEntry value, System.Windows.DependencyProperty property)
        {
            foreach (BoardLayout.ClipControl clip in FourthGroup)
            {
                if (clip.eJt3UIxuZE.bdf == property)
                {
                    clip.Attach(value);
                }
            }
        }

        /// <summary>
        /// Same matching, applied to FifthGroup with a FifthGroupEntry.
        /// </summary>
        private void ApplyPropertyToFifthGroup(FifthGroupEntry value, System.Windows.DependencyProperty property)
        {
            foreach (BoardLayout.ClipControl clip in FifthGroup)
            {
                if (clip.eJt3UIxuZE.bdf == property)
                {
                    clip.Attach(value);
                }
            }
        }

        /// <summary>
        /// Same matching, applied to SixthGroup with a LayoutItem.
        /// </summary>
        private void ApplyPropertyToSixthGroup(LayoutItem value, System.Windows.DependencyProperty property)
        {
            foreach (BoardLayout.ClipControl clip in SixthGroup)
            {
                if (clip.eJt3UIxuZE.bdf == property)
                {
                    clip.Attach(value);
                }
            }
        }

        /// <summary>
        /// Hands the width to one member of the clip, chosen by eJt3UIxuZE.FT8wE6DTm. A null clip
        /// or a null eJt3UIxuZE does nothing, so callers may pass any element cast to ClipControl.
        /// </summary>
        private void ResizeItem(BoardLayout.ClipControl clip, double width)
        {
            if (clip != null && clip.eJt3UIxuZE != null)
            {
                // Each kind test is a separate if, not else-if. A kind that none of the tests
                // names leaves the clip untouched.
                if (clip.eJt3UIxuZE.FT8wE6DTm == App.Tree.ItemKind.ClipKind.vjKvNMyfu5keBCH7EHl)
                {
                    clip.WAG3nUGwHy.X57mOJyXM(width);
                }
                if (clip.eJt3UIxuZE.FT8wE6DTm == App.Tree.ItemKind.ClipKind.nlu1CuyKylnoJXuNHkp)
                {
                    clip.saG3RasTyp.WlIIfVEBc(width);
                }
                if (clip.eJt3UIxuZE.FT8wE6DTm == App.Tree.ItemKind.ClipKind.saElQYCvdEFHkdLaZZx)
                {
                    clip.HLH3oNY0UQ.RopbmGVPf(width);
                }
                if (clip.eJt3UIxuZE.FT8wE6DTm == App.Tree.ItemKind.ClipKind.uLFm4yAGnDGCc9mQaUE)
                {
                    clip.iRL3bHaryL.hg(width);
                }
                if (clip.eJt3UIxuZE.FT8wE6DTm == App.Tree.ItemKind.ClipKind.vjKvNMyfu5keBCH7EHl)
                {
                    clip.WAG3nUGwHy.X57mOJyXM(width);
                }
                if (clip.eJt3UIxuZE.FT8wE6DTm == App.Tree.ItemKind.ClipKind.zA5MSSKvvb)
                {
                    clip.FFU3Ec0HaU.JbeNTyrTk(width);
                }
            }
        }

        /// <summary>
        /// Sizes the host, then resizes nested items only under ScalableItems whose width differs
        /// from size.Width. For example, at 800x600 a ScalableItem already 800 wide is skipped with
        /// its whole subtree, while one at 640 is resized.
        /// </summary>
        public void ArrangeContent(Size size)
        {
            // Each dimension is written only when it differs, so an unchanged height or width is
            // not assigned again.
            if (hostPanel.Height != size.Height)
            {
                hostPanel.Height = size.Height;
            }
            if (hostPanel.Width != size.Width)
            {
                hostPanel.Width = size.Width;
            }
            // All type tests here use exact GetType() equality, so subclasses of StackPanel,
            // ScalableItem and the other types are not matched. Any other root, or a null one,
            // skips straight to recording LastSize.
            if (dEkcd4lat != null && dEkcd4lat.GetType() == typeof(StackPanel))
            {
                StackPanel stack = (StackPanel)dEkcd4lat;
                foreach (UIElement child in stack.Children)
                {
                    if (child.GetType() == typeof(ScalableItem))
                    {
                        ScalableItem scalable = (ScalableItem)child;
                        if (scalable.Width == size.Width)
                        {
                            continue;
                        }
                        // The children below are sized to ContentPanel.Width, read after this call,
                        // not to size.Width. That is the inner width as it stands once FPa8NIeP9
                        // has run.
                        scalable.FPa8NIeP9(size.Width);
                        foreach (UIElement element in scalable.ContentPanel.Children)
                        {
                            // The group panel is resized first, then the clips in each of its
                            // pages. Only direct children of a page's Grid are reached. Pages
                            // whose root is not exactly a Grid are skipped.
                            if (element.GetType() == typeof(GroupPanel))
                            {
                                GroupPanel groupPanel = (GroupPanel)element;
                                groupPanel.gncZwb7Gs(scalable.ContentPanel.Width);
                                foreach (EditorPageBase page in groupPanel.jyI7H4Vcf)
                                {
                                    if (page.dEkcd4lat != null && page.dEkcd4lat.GetType() == typeof(Grid))
                                    {
                                        Grid grid = (Grid)page.dEkcd4lat;
                                        foreach (UIElement gridChild in grid.Children)
                                        {
                                            if (gridChild.GetType() == typeof(BoardLayout.ClipControl))
                                            {
                                                ResizeItem((BoardLayout.ClipControl)gridChild, scalable.ContentPanel.Width);
                                            }
                                        }
                                    }
                                }
                            }
                            // These are separate ifs, so an element is tested against every type.
                            // Because the tests use exact types, at most one branch runs for it.
                            if (element.GetType() == typeof(ValueItem))
                            {
                                ValueItem valueItem = (ValueItem)element;
                                valueItem.XbuHHLI1P(scalable.ContentPanel.Width);
                            }
                            if (element.GetType() == typeof(SliderItem))
                            {
                                SliderItem sliderItem = (SliderItem)element;
                                sliderItem.WlIIfVEBc(scalable.ContentPanel.Width);
                            }
                            if (element.GetType() == typeof(BoardLayout.ClipControl))
                            {
                                ResizeItem((BoardLayout.ClipControl)element, scalable.ContentPanel.Width);
                            }
                        }
                    }
                }
            }
            // Recorded on every call, whether or not any child was resized.
            LastSize = size;
        }
    }
}
namespace Events
{
    using System;
    using System.Windows.Input;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Mouse event data for an item, carrying the pointer source and the underlying WPF button
    /// event.
    /// </summary>
    internal class ItemMouseEventArgs : EventArgs
    {
        public PointerTools.PointerTool.PointerSource Source;

        /// <summary>
        /// Not set by the constructor, so it stays 0 until a caller assigns it.
        /// </summary>
        public int ItemIndex;

        public MouseButtonEventArgs ButtonArgs;

        /// <summary>
        /// Marked NoInlining, so the JIT keeps this constructor as a separate call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ItemMouseEventArgs(PointerTools.PointerTool.PointerSource source, MouseButtonEventArgs buttonArgs)
        {
            Source = source;
            ButtonArgs = buttonArgs;
        }
    }
}
