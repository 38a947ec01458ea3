/*
 * Serializes one BoxItem as a single element through the shared writer field. The element holds
 * the box's scalar properties as attributes, then an optional animation element with its
 * bookmarks, then the box's content and child items. Child output comes from other methods of this
 * partial class (WriteAnimation, WriteClock, WriteContent, WriteReferenceElement, WritePhotoSlide,
 * WriteGroup, WriteShapeRoot, WriteEffectHost). Each is called between this method's start and end
 * calls, so whatever it writes is nested inside the box's element.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using ScheduleBookmarks;
using App.Strings;
using PhotoSlideshow;
using LayoutItems;
using MediaViewer;
using App.Tree;
using FrameItems;
using LabelItems;
using AnimatedLayout;

namespace ReportExport
{
    partial class ClusterExporter
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WriteReportItem(BoxItem box)
        {
            // The method returns before the start element is written, so an excluded box leaves no
            // element at all rather than an empty one.
            if (box.IsExcluded) return;


            // The element's name is AttributeNames.ys. Every attribute of this element is written
            // below, before the first nested element opens in the animation block.
            writer.WriteStartElement(AttributeNames.ys);

            writer.WriteAttributeString(AttributeNames.Id, box.Id);
            writer.WriteAttributeString(AttributeNames.Ellipsis, box.BaseName);
            // Values are converted with parameterless ToString(), so each attribute's text follows
            // its type's default format.
            writer.WriteAttributeString(AttributeNames.Bounds, box.Bounds.ToString());
            writer.WriteAttributeString(AttributeNames.Active, box.IsActive.ToString());
            writer.WriteAttributeString(AttributeNames.Rotation, box.Rotation.ToString());
            writer.WriteAttributeString(AttributeNames.Opacity, box.Opacity.ToString());
            writer.WriteAttributeString(AttributeNames.Color, box.AccentColor.ToString());
            writer.WriteAttributeString(AttributeNames.Caption, box.Caption);
            // Several attribute names are built by joining two or three AttributeNames constants,
            // here Adjust followed by Bounds.
            writer.WriteAttributeString(AttributeNames.Adjust + AttributeNames.Bounds, box.AdjustBounds.ToString());
            writer.WriteAttributeString(AttributeNames.Corner + AttributeNames.Value, box.Radius.ToString());
            // The Image attribute appears only when ImageFile is non-null and a file exists at
            // ImageFolder + ImageFile. That check joins the two strings directly, so ImageFolder
            // must already end with a separator. If the file is missing, the attribute is omitted
            // entirely.
            if(!(box.ImageFile == null) && File.Exists(box.ImageFolder + box.ImageFile)) {
                // The stored value is whatever ResolveAssetPath returns for the folder and file,
                // not the joined path used by the existence check.
                string assetPath = ResolveAssetPath(box.ImageFolder, box.ImageFile);
                writer.WriteAttributeString(AttributeNames.Image, assetPath);
            }
            writer.WriteAttributeString(AttributeNames.Hidden, box.IsHidden.ToString());
            writer.WriteAttributeString(AttributeNames.Scale, box.Scale.ToString()); 
            writer.WriteAttributeString(AttributeNames.Padding, box.Padding.ToString());
            writer.WriteAttributeString(AttributeNames.Index, box.Index.ToString());

            writer.WriteAttributeString(
                AttributeNames.Has + AttributeNames.Border,
                box.HasBorder.ToString());
            writer.WriteAttributeString(
               AttributeNames.Border + AttributeNames.Width,
               box.BorderWidth.ToString());
            writer.WriteAttributeString(
                AttributeNames.Border + AttributeNames.Color,
                box.BackgroundColor.ToString());
            writer.WriteAttributeString(
                AttributeNames.Margin,
                box.ItemMargin.ToString());
           
            writer.WriteAttributeString(
                AttributeNames.Spread,
                box.SpreadColumns.ToString());
            
            writer.WriteAttributeString(
              AttributeNames.Duration,
              box.Duration.ToString());
            writer.WriteAttributeString(
                AttributeNames.View + AttributeNames.Size,
                box.ViewWidth.ToString()); 
            
            writer.WriteAttributeString(
                 AttributeNames.View + AttributeNames.Brightness,
                 box.Brightness.ToString() );
       
            writer.WriteAttributeString(
                AttributeNames.Collapsed,
                box.IsCollapsed.ToString());
            writer.WriteAttributeString(
                AttributeNames.Lock + AttributeNames.Collapsed, 
                box.IsPinned.ToString());
            writer.WriteAttributeString(
                AttributeNames.Lock + AttributeNames.ReadOnly,
                box.IsReadOnly.ToString() );
       
            writer.WriteAttributeString(
            AttributeNames.Load + AttributeNames.File + AttributeNames.Path,
            box.LoadFromFile.ToString() );
            writer.WriteAttributeString(
            AttributeNames.File + AttributeNames.Path,
            box.FilePath);
            
            // Animation takes precedence over Timeline. When both are set, only the Animation is
            // written, through WriteAnimation. The Timeline is written through WriteClock only
            // when Animation is null. When neither is set, no animation element is written.
            if (box.Animation != null)
            {
                writer.WriteStartElement(AttributeNames.Animation);
                writer.WriteAttributeString(AttributeNames.Mode, box.AnimationMode.ToString());
                // Kind is stored as the label returned by ItemKind.GetKindLabel, not as ToString()
                // of the value.
                writer.WriteAttributeString(AttributeNames.Kind, ItemKind.GetKindLabel(box.Kind));
                writer.WriteAttributeString(AttributeNames.Speed, box.AnimationSpeed.ToString());
                WriteAnimation(box.Animation);
                // Bookmarks are written only inside the animation element. A box that has
                // bookmarks but neither Animation nor Timeline writes none of them.
                if (box.HasBookmarks)
                {
                    foreach (Bookmark item in box.Bookmarks)
                    {
                        writer.WriteStartElement(AttributeNames.Mark);
                        // Each Mark element carries exactly one of Time or Value, chosen by
                        // UsesTime.
                        if (item.UsesTime)
                        { writer.WriteAttributeString(AttributeNames.Time, item.Time.ToString()); }
                        else
                        {
                            writer.WriteAttributeString(AttributeNames.Value, item.Value.ToString());
                        }

                        writer.WriteEndElement();
                    }
                }
                // This closes the animation element, so the content and child items below become
                // siblings of it under the box's element.
                writer.WriteEndElement();
            }
            else
                if (!(box.Timeline == null))
                {
                    writer.WriteStartElement(AttributeNames.Animation);
                    writer.WriteAttributeString(AttributeNames.Mode, box.AnimationMode.ToString());
                    writer.WriteAttributeString(AttributeNames.Kind, ItemKind.GetKindLabel(box.Kind));
                    writer.WriteAttributeString(AttributeNames.Speed, box.AnimationSpeed.ToString());
                    // This branch writes the same Mode, Kind, Speed and bookmark output as the
                    // Animation branch; only the nested timing data comes from WriteClock instead.
                    WriteClock(box.Timeline);
                    if (box.HasBookmarks)
                    {
                        foreach (Bookmark item in box.Bookmarks)
                        {
                            writer.WriteStartElement(AttributeNames.Mark);
                            if (item.UsesTime)
                            { writer.WriteAttributeString(AttributeNames.Time, item.Time.ToString()); }
                            else
                            {
                                writer.WriteAttributeString(AttributeNames.Value, item.Value.ToString());
                            }

                            writer.WriteEndElement();
                        }
                    }
                    writer.WriteEndElement();
                }
       
           
            // Children are written in a fixed order: content first, then every entry of Items as a
            // reference element, then the typed entries of Items2.
            WriteContent(box.Content);
            foreach (LayoutItem layoutItem in box.Items)
            {
                WriteReferenceElement(layoutItem);
            }

            foreach (Object child in box.Items2)
            {

                // The checks compare exact runtime types with GetType(), so an object whose class
                // derives from one of these four types matches none of them. Such objects, and
                // objects of any type not listed, are skipped without output.
                if (child.GetType() == typeof(PhotoSlide))
                    {
                        WritePhotoSlide((PhotoSlide)child);
                    }
                if (child.GetType() == typeof(FrameItem))
                { 
                    WriteGroup((FrameItem)child);
                }
                if (child.GetType() == typeof(LabelItem))
                {
                    WriteShapeRoot((LabelItem)child);
                }
                if (child.GetType() == typeof(EffectHostBase))
                {
                    WriteEffectHost((EffectHostBase)child);
                }
            }

            // This closes the element opened at the start of the method, after all nested output
            // has been written.
            writer.WriteEndElement();
        }
    }
}
