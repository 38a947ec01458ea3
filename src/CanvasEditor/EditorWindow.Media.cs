/*
 * Removes an item from the nested timeline model held by Sequencer, and gives newly opened media a
 * default visibility clock. RemoveFromTimeline walks the ButtonModels, then each model's Children,
 * then the Items2 of any BoxItem, and finally the collections owned by PhotoSlide, EffectHostBase,
 * FrameItem and LabelItem children. It stops at the first collection that held the item.
 * OnMediaOpened pauses the opened MediaElement and, if its LayoutItem has no clock yet, builds a
 * two-keyframe clock from the media length and hands the item to UpdateTimeline.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Effects;
using System.Runtime.CompilerServices;
using App.Tree;
using TaskScheduling;
using MediaViewer;
using PhotoSlideshow;
using AnimatedLayout;
using FrameItems;
using LabelItems;
using LayoutItems;
using Playback;

namespace CanvasEditor
{
    partial class EditorWindow : Window
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RemoveFromTimeline(object item)
        {
            // A null item returns at once and nothing is removed.
            if (item == null) return;
            // The GetType comparisons here and below match only the exact runtime type, so an
            // instance of a derived class does not take these branches.
            if (item.GetType() == typeof(ImageItem))
            {
                if (Sequencer.ButtonModels.Contains((ImageItem)item))
                {
                    Sequencer.ButtonModels.Remove((ImageItem)item);
                    return;
                }
            }
            // Models are searched in order, and within each model its direct Children are checked
            // before any nested collection; only the first occurrence found is removed, so a
            // duplicate held elsewhere stays.
            foreach (ImageItem model in Sequencer.ButtonModels)
            {
                if (model.Children.Contains(item))
                {
                    model.Children.Remove(item);
                    return;
                }
                // The search reaches at most BoxItem contents and the collections of their
                // children; a BoxItem inside a BoxItem is not searched further.
                for (int index = 0; index < model.Children.Count; index++)
                {
                    if (model.Children[index].GetType() == typeof(BoxItem))
                    {
                        BoxItem box = (BoxItem)model.Children[index];
                        if (box.Items2.Contains(item))
                        {
                            box.Items2.Remove(item);
                            return;
                        }
                        for (int inner = 0; inner < box.Items2.Count; inner++)
                        {
                            if (box.Items2[inner].GetType() == typeof(PhotoSlide))
                            {
                                PhotoSlide slide = (PhotoSlide)box.Items2[inner];
                                // Each TryRemove call that returns true ends the method, so later
                                // children are not visited.
                                if (TryRemove(slide.Animations, item)) return;
                            }
                            else if (box.Items2[inner].GetType() == typeof(EffectHostBase))
                            {
                                EffectHostBase host = (EffectHostBase)box.Items2[inner];
                                // Animators are searched before DeferredItems, so an item held by
                                // both is removed only from Animators.
                                if (TryRemove(host.Animators, item)) return;
                                if (TryRemove(host.DeferredItems, item)) return;
                            }
                            else if (box.Items2[inner].GetType() == typeof(FrameItem))
                            {
                                FrameItem frame = (FrameItem)box.Items2[inner];
                                if (TryRemove(frame.Children, item)) return;
                            }
                            else if (box.Items2[inner].GetType() == typeof(LabelItem))
                            {
                                LabelItem label = (LabelItem)box.Items2[inner];
                                if (TryRemove(label.Children, item)) return;
                            }
                        }
                    }
                    else if (model.Children[index].GetType() == typeof(PhotoSlide))
                    {
                        PhotoSlide slide = (PhotoSlide)model.Children[index];
                        if (TryRemove(slide.Animations, item)) return;
                    }
                    else if (model.Children[index].GetType() == typeof(EffectHostBase))
                    {
                        EffectHostBase host = (EffectHostBase)model.Children[index];
                        if (TryRemove(host.Animators, item)) return;
                        if (TryRemove(host.DeferredItems, item)) return;
                    }
                    else if (model.Children[index].GetType() == typeof(FrameItem))
                    {
                        FrameItem frame = (FrameItem)model.Children[index];
                        if (TryRemove(frame.Children, item)) return;
                    }
                    else if (model.Children[index].GetType() == typeof(LabelItem))
                    {
                        LabelItem label = (LabelItem)model.Children[index];
                        if (TryRemove(label.Children, item)) return;
                    }
                }
            }
            // Reaching here means no searched collection held the item, and the model is
            // unchanged.
            return;
        }





        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnMediaOpened(object sender, RoutedEventArgs e)
        {
            // The casts expect the sender to be a MediaElement whose Tag is a LayoutItem; anything
            // else throws InvalidCastException.
            MediaElement media = (MediaElement)sender;
            LayoutItem layoutItem = (LayoutItem)media.Tag;
            media.Pause();
            // An existing external or own clock is kept, so opening the same media again does not
            // replace its timing.
            if (layoutItem.ExternalClock != null) return;
            if (layoutItem.Clock != null) return;
            // Media without a finite duration gets no clock and is not passed to UpdateTimeline.
            if (!media.NaturalDuration.HasTimeSpan) return;
            double seconds = media.NaturalDuration.TimeSpan.TotalSeconds;
            layoutItem.Clock = new PlaybackClock();
            layoutItem.Clock.KeyFrames = new List<KeyFrame>();
            // For a 12.5 second clip the item is Visible at 0 s and Hidden at 12.5 s.
            KeyFrame keyFrame = new KeyFrame(TimeSpan.FromSeconds(0), Visibility.Visible);
            layoutItem.Clock.KeyFrames.Add(keyFrame);
            keyFrame = new KeyFrame(TimeSpan.FromSeconds(seconds), Visibility.Hidden);
            layoutItem.Clock.KeyFrames.Add(keyFrame);
            // StartOffset is set to zero before UpdateClock is called.
            layoutItem.StartOffset = TimeSpan.Zero;
            layoutItem.UpdateClock();
            List<object> items = new List<object>();
            items.Add(layoutItem);
            UpdateTimeline(items);
        }


    }
}
