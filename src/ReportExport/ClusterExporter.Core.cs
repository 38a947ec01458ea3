using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Animation;
using App.Strings;
using Playback;
using ScheduleBookmarks;
using ElementModels;

namespace ReportExport
{
    /// <summary>
    /// The parts of the description that several item writers share. Each is written in the form
    /// PackageReader.PackageLoader and Slides.SlideLoader read back.
    /// </summary>
    internal partial class ClusterExporter
    {
        /// <summary>
        /// One mark: its time span under Time, or its date under Frame.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WriteMark(Bookmark mark)
        {
            writer.WriteStartElement(AttributeNames.Bookmark);
            if (mark.UsesTime)
                writer.WriteAttributeString(AttributeNames.Time, mark.Time.ToString());
            else
                writer.WriteAttributeString(AttributeNames.Frame, mark.Frame.ToString());
            writer.WriteEndElement();
        }

        /// <summary>
        /// A cluster's marks, in the list element the loader reads into the cluster's State.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WriteState(List<Bookmark> marks)
        {
            WriteAttachedItems(marks);
        }

        /// <summary>
        /// An item's marks in their list element. An empty or missing list writes nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WriteAttachedItems(List<Bookmark> marks)
        {
            if (marks == null || marks.Count < 1) return;
            writer.WriteStartElement(AttributeNames.aau);
            foreach (Bookmark mark in marks)
                WriteMark(mark);
            writer.WriteEndElement();
        }

        /// <summary>
        /// A clock: its offset as an attribute of the element being written, then one Visibility
        /// element per key frame. It must come before any other child of that element.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WriteClock(PlaybackClock clock)
        {
            writer.WriteAttributeString(AttributeNames.Offset, clock.Offset.ToString());
            if (clock.KeyFrames == null) return;
            foreach (KeyFrame frame in clock.KeyFrames)
            {
                writer.WriteStartElement(AttributeNames.Visibility);
                writer.WriteAttributeString(AttributeNames.Time, frame.Time.ToString());
                writer.WriteAttributeString(AttributeNames.Value, frame.State.ToString());
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// A timeline as XAML, the form the loaders parse back with XamlReader.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WriteAnimation(Timeline animation)
        {
            writer.WriteRaw(XamlWriter.Save(animation));
        }

        /// <summary>
        /// A storyboard as XAML, kept by the loaders as the raw text of its element.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WriteStoryboard(Storyboard storyboard)
        {
            writer.WriteRaw(XamlWriter.Save(storyboard));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WriteTransform(Transform transform)
        {
            writer.WriteRaw(XamlWriter.Save(transform));
        }

        /// <summary>
        /// The canvas of decorations drawn over an item, as XAML.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WriteDecorations(Canvas decorations)
        {
            writer.WriteRaw(XamlWriter.Save(decorations));
        }

        /// <summary>
        /// A box's content, already XML text, written as it is.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WriteContent(string content)
        {
            if (content == null) return;
            writer.WriteRaw(content);
        }

        /// <summary>
        /// An item's triggers, each as XAML, inside their list element. A null or empty list
        /// writes nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WriteTriggers(List<object> triggers)
        {
            if (triggers == null || triggers.Count < 1) return;
            writer.WriteStartElement(AttributeNames.Triggers);
            foreach (object trigger in triggers)
                writer.WriteRaw(XamlWriter.Save(trigger));
            writer.WriteEndElement();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WriteDescriptor(PhotoSlideshow.SlideDescriptor descriptor)
        {
            if (descriptor == null) return;
            writer.WriteStartElement(AttributeNames.k3dlNpkh7v);
            if (descriptor.Name != null)
                writer.WriteAttributeString(AttributeNames.Name, descriptor.Name);
            writer.WriteEndElement();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WriteInputGate(PhotoSlideshow.InputGate gate)
        {
            if (gate == null) return;
            writer.WriteStartElement(AttributeNames.xUdMcePEMK);
            writer.WriteAttributeString(AttributeNames.Enabled, gate.IsEnabled.ToString());
            writer.WriteEndElement();
        }

        /// <summary>
        /// The kind name an animation is created from, the reverse of AnimationBase.Create. Null
        /// for a type Create does not build.
        /// </summary>
        private static string GetEffectName(AnimationBase effect)
        {
            if (effect.GetType() == typeof(BloomAnimations.BloomAnimation)) return AttributeNames.EffectName1;
            if (effect.GetType() == typeof(ShadowEffects.DropShadowAnimator)) return AttributeNames.EffectName2;
            if (effect.GetType() == typeof(ColorToneEffects.ColorToneAnimator)) return AttributeNames.EffectName3;
            if (effect.GetType() == typeof(FadeAnimations.FadeAnimation)) return AttributeNames.Fade;
            if (effect.GetType() == typeof(RotateAnimations.RotateAnimation)) return AttributeNames.Rotate;
            if (effect.GetType() == typeof(ScaleAnimations.ScaleAnimation)) return AttributeNames.Scale;
            if (effect.GetType() == typeof(PathAnimations.PathMotion)) return AttributeNames.Motion;
            return null;
        }

        /// <summary>
        /// One animation: an element named after its kind and the animation suffix, holding its
        /// settings as attributes. An animation of a kind the loader cannot create is left out.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WriteEffect(AnimationBase effect)
        {
            if (effect == null) return;
            string name = GetEffectName(effect);
            if (name == null) return;
            writer.WriteStartElement(name + AttributeNames.WsBhAFkH2);
            foreach (KeyValuePair<string, string> property in effect.Properties)
                writer.WriteAttributeString(property.Key, property.Value);
            writer.WriteEndElement();
        }

        /// <summary>
        /// An entry's storyboard: each of its timelines as XAML, inside the element the loaders
        /// read back with SlideLoader.gg. A missing or empty storyboard writes nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WriteTimelines(Storyboard storyboard)
        {
            if (storyboard == null || storyboard.Children.Count < 1) return;
            writer.WriteStartElement(AttributeNames.IOalT7B4cb);
            foreach (Timeline timeline in storyboard.Children)
                WriteAnimation(timeline);
            writer.WriteEndElement();
        }

        /// <summary>
        /// The settings an overlay and a text entry share, as the last attributes of the entry's
        /// element, followed by its raw decoration parts.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WriteEntrySettings(StoryboardItem entry)
        {
            writer.WriteAttributeString(AttributeNames.sNC3WySmYA + AttributeNames.Tt73X3knmt, entry.TransitionDuration.ToString());
            writer.WriteAttributeString(AttributeNames.ib8py53Ksm, entry.Visible.ToString());
            writer.WriteAttributeString(AttributeNames.ys + AttributeNames.wCakC3v4R, entry.AutoPlay.ToString());
            foreach (string part in entry.Decorations)
                writer.WriteRaw(part);
        }

        /// <summary>
        /// What an overlay or text entry writes last: its marks, node, file reference and the
        /// transform of its visual.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WriteEntryParts(StoryboardItem entry)
        {
            WriteAttachedItems(entry.Bookmarks);
            WriteNodeElement(entry.Schedule);
            WriteFileReference(entry.Transition);
            if (entry.Visual != null && entry.Visual.RenderTransform != null)
                WriteTransform(entry.Visual.RenderTransform);
        }

        /// <summary>
        /// An overlay entry with its attributes, its raw decoration parts, storyboard, triggers,
        /// marks, node and file reference.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WriteFourthGroupEntry(ShapeEntries.FourthGroupEntry entry)
        {
            writer.WriteStartElement(AttributeNames.mB93YwYwq8);
            if (entry.Name != null)
                writer.WriteAttributeString(AttributeNames.NMD1H0ti6N, entry.Name);
            writer.WriteAttributeString(AttributeNames.aej, entry.Bounds.ToString());
            if (entry.Background != null)
                writer.WriteAttributeString(AttributeNames.sr9lA6ccZk, entry.Background.ToString());
            writer.WriteAttributeString(AttributeNames.YSb3ApehFP, entry.Opacity.ToString());
            writer.WriteAttributeString(AttributeNames.s9X3JnWAur, entry.Locked.ToString());
            WriteEntrySettings(entry);
            WriteTimelines(entry.Storyboard);
            if (entry.apu != null)
            {
                writer.WriteStartElement(AttributeNames.zx);
                if (entry.apu.G4ntGUTS6 != null)
                    writer.WriteAttributeString(AttributeNames.Foreground, entry.apu.G4ntGUTS6.ToString());
                writer.WriteAttributeString(AttributeNames.Thickness, entry.apu.bfv.ToString());
                writer.WriteEndElement();
            }
            WriteTriggers(entry.Triggers);
            WriteEntryParts(entry);
            writer.WriteEndElement();
        }

        /// <summary>
        /// A text element entry with its attributes, raw decoration parts, storyboard, runs,
        /// marks, node and file reference.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WriteFifthGroupEntry(TextEntries.FifthGroupEntry entry)
        {
            Markers.ElementItem element = entry;
            writer.WriteStartElement(AttributeNames.EPg33y7OOh);
            if (element.Name != null)
                writer.WriteAttributeString(AttributeNames.NMD1H0ti6N, element.Name);
            if (element.ElementType != null)
                writer.WriteAttributeString(AttributeNames.EPg33y7OOh, element.ElementType);
            if (element.FontFamily != null)
                writer.WriteAttributeString(AttributeNames.XHNlWoR3e0, element.FontFamily);
            if (element.FontSize != null)
                writer.WriteAttributeString(AttributeNames.rkelB0gXw2, element.FontSize);
            if (element.TextAlignment != null)
                writer.WriteAttributeString(AttributeNames.ONWlmeyOOH, element.TextAlignment);
            writer.WriteAttributeString(AttributeNames.WFHlgy5YSc, entry.baa.ToString());
            writer.WriteAttributeString(AttributeNames.aej, element.Bounds.ToString());
            if (element.Background != null)
                writer.WriteAttributeString(AttributeNames.sr9lA6ccZk, element.Background.ToString());
            writer.WriteAttributeString(AttributeNames.YSb3ApehFP, element.Opacity.ToString());
            WriteEntrySettings(element);
            if (element.Border != null)
                writer.WriteRaw(element.Border);
            if (element.Effect != null)
                writer.WriteRaw(element.Effect);
            WriteTimelines(element.Storyboard);
            foreach (System.Windows.Documents.Run run in element.Runs)
            {
                writer.WriteStartElement(AttributeNames.Ps91v8rKO6);
                writer.WriteAttributeString(AttributeNames.FontFamily, run.FontFamily.Source);
                writer.WriteAttributeString(AttributeNames.FontSize, run.FontSize.ToString());
                writer.WriteAttributeString(AttributeNames.Font + AttributeNames.Weight, run.FontWeight.ToString());
                writer.WriteString(run.Text);
                writer.WriteEndElement();
            }
            WriteEntryParts(element);
            writer.WriteEndElement();
        }

        /// <summary>
        /// A name no asset has been declared under yet: the number 1, 2, ... is put before the
        /// extension until the name is free.
        /// </summary>
        private string MakeUniqueName(string fileName)
        {
            string stem = Path.GetFileNameWithoutExtension(fileName);
            string extension = Path.GetExtension(fileName);
            int number = 1;
            string candidate = stem + number + extension;
            while (declaredNames.Contains(candidate))
            {
                number++;
                candidate = stem + number + extension;
            }
            return candidate;
        }
    }
}
