/*
 * Writes one effect host as an XML element through the class's shared `writer`, leaving nothing
 * behind when the host has no parent or is stopped. The element is named after the parent's kind.
 * It carries fixed attributes (bounds, label, loop count, an optional asset source), then one
 * attribute for each entry in the parent's strip-code list, read from the parent's model or render
 * state. After the attributes come child content: a timeline (from a frame animation or else a
 * clock), a storyboard, triggers, the controller reference, the deferred items and an Animators
 * wrapper. Every attribute write happens before the first child element is started, so each one
 * attaches to the element opened here.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
namespace ReportExport
{
    internal partial class ClusterExporter
    {
        /// <summary>
        /// NoInlining keeps the JIT from inlining this large method into its callers, so it always
        /// runs as its own stack frame.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WriteEffectHost(AnimatedLayout.EffectHostBase host)
        {
            // The element name, the strip codes, the model and the render state are all read
            // through Parent. A host without one therefore writes nothing at all: no element, no
            // attributes and no children.
            if (host.Parent == null) return;
            // A stopped host is skipped completely. This check runs after the parent check, so
            // both conditions lead to the same silent return with no output.
            if (host.IsStopped) return;
            // The strip codes decide which optional attributes appear and in what order. A null
            // list writes none of them, while the fixed attributes and all child content are still
            // written. A code that appears twice in the list causes a second write of the same
            // attribute name.
            List<App.Tree.ItemKind.ClipDirection> codes = host.Parent.StripCodes;
            // This opens the host element, which stays open until the final WriteEndElement at the
            // bottom of the method. Every attribute and child below belongs to it.
            writer.WriteStartElement(host.Parent.GetKindName());
            // Bounds is written with its own ToString form, so the output text is whatever that
            // type produces.
            writer.WriteAttributeString(App.Strings.AttributeNames.Bounds, host.Bounds.ToString());
            // Label is written as-is, with no conversion.
            writer.WriteAttributeString(App.Strings.AttributeNames.Label, host.Label);
            // The loop count is converted to text here. It is a different value from the
            // timeline's RepeatCount, which is written on the Timeline child further down.
            writer.WriteAttributeString(App.Strings.AttributeNames.LoopCount, host.LoopCount.ToString());
            // The existence check joins folder and file by plain string concatenation, with no
            // separator added. The folder must already end in a separator; for example, "assets\"
            // + "a.png" checks "assets\a.png", whereas "assets" + "a.png" checks "assetsa.png". A
            // null folder concatenates as empty. A missing file simply leaves out the Source
            // attribute, because File.Exists returns false rather than throwing.
            if (host.AssetFile != null && File.Exists(host.AssetFolder + host.AssetFile))
            {
                // The written value is whatever ResolveAssetPath returns for the folder and file
                // pair. This need not equal the concatenated path that was tested for existence
                // just above.
                string assetPath = ResolveAssetPath(host.AssetFolder, host.AssetFile);
                writer.WriteAttributeString(App.Strings.AttributeNames.Source, assetPath);
            }
            // Everything inside this block runs only when a strip-code list exists. The block does
            // not affect the element name or the child content written later.
            if (codes != null)
            {
                // The model is fetched once and reused by every model-backed branch. It is
                // dereferenced only when a matching code comes up, so a null model is reached only
                // if such a code is listed, and then the property read throws.
                EffectModels.EffectModel model = host.Parent.Model;
                // Each code is compared against every branch below in turn, using separate ifs
                // rather than else-if. Attributes come out in the order of the list, not the order
                // of the branches. A code that no branch names writes nothing.
                foreach (App.Tree.ItemKind.ClipDirection code in codes)
                {
                    // The first model-backed attributes are converted with ToString. The Ellipsis
                    // branch and the six after it pass their model values straight through without
                    // conversion.
                    if (code == App.Tree.ItemKind.ClipDirection.Property23)
                    {
                        writer.WriteAttributeString(
                            App.Strings.AttributeNames.Property23, model.Property23.ToString());
                    }
                    if (code == App.Tree.ItemKind.ClipDirection.Property29)
                    {
                        writer.WriteAttributeString(
                            App.Strings.AttributeNames.Property29, model.Property29.ToString());
                    }
                    if (code == App.Tree.ItemKind.ClipDirection.Property10)
                    {
                        writer.WriteAttributeString(
                            App.Strings.AttributeNames.Property10, model.Property10.ToString());
                    }
                    // Ellipsis and the string-valued properties up to Property76 are handed to the
                    // writer unchanged, so the text in the file is exactly the model's value.
                    if (code == App.Tree.ItemKind.ClipDirection.Ellipsis)
                    {
                        writer.WriteAttributeString(
                            App.Strings.AttributeNames.Ellipsis, model.Ellipsis);
                    }
                    if (code == App.Tree.ItemKind.ClipDirection.Property52)
                    {
                        writer.WriteAttributeString(
                            App.Strings.AttributeNames.Property52, model.Property52);
                    }
                    if (code == App.Tree.ItemKind.ClipDirection.Property45)
                    {
                        writer.WriteAttributeString(
                            App.Strings.AttributeNames.Property45, model.Property45);
                    }
                    if (code == App.Tree.ItemKind.ClipDirection.Property11)
                    {
                        writer.WriteAttributeString(App.Strings.AttributeNames.Property11, model.Property11);
                    }
                    if (code == App.Tree.ItemKind.ClipDirection.Property17)
                    {
                        writer.WriteAttributeString(App.Strings.AttributeNames.Property17, model.Property17);
                    }
                    if (code == App.Tree.ItemKind.ClipDirection.Property24)
                    {
                        writer.WriteAttributeString(
                            App.Strings.AttributeNames.Property24, model.Property24);
                    }
                    if (code == App.Tree.ItemKind.ClipDirection.Property76)
                    {
                        writer.WriteAttributeString(
                            App.Strings.AttributeNames.Property76, model.Property76);
                    }
                    // These four codes read from the parent's RenderState instead of the model.
                    // They depend on RenderState being present rather than Model. Property38's
                    // attribute name is used again later, on the Timeline child for the rate; the
                    // two never clash because they sit on different elements.
                    if (code == App.Tree.ItemKind.ClipDirection.Property41)
                    {
                        writer.WriteAttributeString(
                            App.Strings.AttributeNames.Property41,
                            host.Parent.RenderState.Property41.ToString()
                        );
                    }
                    // Property38 on the host element carries the render-state value. The Timeline
                    // child's attribute of the same name carries host.Rate instead.
                    if (code == App.Tree.ItemKind.ClipDirection.Property38)
                    {
                        writer.WriteAttributeString(
                            App.Strings.AttributeNames.Property38,
                            host.Parent.RenderState.Property38.ToString()
                        );
                    }
                    if (code == App.Tree.ItemKind.ClipDirection.Property35)
                    {
                        writer.WriteAttributeString(
                            App.Strings.AttributeNames.Property35,
                            host.Parent.RenderState.Property35.ToString()
                        );
                    }
                    if (code == App.Tree.ItemKind.ClipDirection.Property59)
                    {
                        writer.WriteAttributeString(
                            App.Strings.AttributeNames.Property59,
                            host.Parent.RenderState.Property59.ToString()
                        );
                    }
                    // From here on, each branch reads one model property, converts it with
                    // ToString, and writes it under the attribute name of the same suffix. The
                    // exceptions are the Property34 branch and the 200–203 group, whose names are
                    // built differently.
                    if (code == App.Tree.ItemKind.ClipDirection.Property44)
                    {
                        writer.WriteAttributeString(
                            App.Strings.AttributeNames.Property44,
                            model.Property44.ToString()
                        );
                    }
                    if (code == App.Tree.ItemKind.ClipDirection.Property56)
                    {
                        writer.WriteAttributeString(
                            App.Strings.AttributeNames.Property56,
                            model.Property56.ToString()
                        );
                    }
                    if (code == App.Tree.ItemKind.ClipDirection.Property43)
                    {
                        writer.WriteAttributeString(
                            App.Strings.AttributeNames.Property43, model.Property43.ToString());
                    }
                    if (code == App.Tree.ItemKind.ClipDirection.Property46)
                    {
                        writer.WriteAttributeString(
                            App.Strings.AttributeNames.Property46, model.Property46.ToString());
                    }
                    if (code == App.Tree.ItemKind.ClipDirection.Property47)
                    {
                        writer.WriteAttributeString(
                            App.Strings.AttributeNames.Property47, model.Property47.ToString());
                    }
                    if (code == App.Tree.ItemKind.ClipDirection.Property53)
                    {
                        writer.WriteAttributeString(
                            App.Strings.AttributeNames.Property53, model.Property53.ToString());
                    }
                    if (code == App.Tree.ItemKind.ClipDirection.Property54)
                    {
                        writer.WriteAttributeString(
                            App.Strings.AttributeNames.Property54, model.Property54.ToString());
                    }
                    if (code == App.Tree.ItemKind.ClipDirection.Property55)
                    {
                        writer.WriteAttributeString(
                            App.Strings.AttributeNames.Property55, model.Property55.ToString());
                    }
                    if (code == App.Tree.ItemKind.ClipDirection.Property60)
                    {
                        writer.WriteAttributeString(App.Strings.AttributeNames.Property60, model.Property60.ToString());
                    }
                    if (code == App.Tree.ItemKind.ClipDirection.Property61)
                    {
                        writer.WriteAttributeString(
                            App.Strings.AttributeNames.Property61, model.Property61.ToString());
                    }
                    if (code == App.Tree.ItemKind.ClipDirection.Property49)
                    {
                        writer.WriteAttributeString(
                            App.Strings.AttributeNames.Property49, model.Property49.ToString());
                    }
                    if (code == App.Tree.ItemKind.ClipDirection.Property50)
                    {
                        writer.WriteAttributeString(App.Strings.AttributeNames.Property50,
                            model.Property50.ToString());
                    }
                    if (code == App.Tree.ItemKind.ClipDirection.Property51)
                    {
                        writer.WriteAttributeString(
                            App.Strings.AttributeNames.Property51, model.Property51.ToString());
                    }
                    if (code == App.Tree.ItemKind.ClipDirection.Property12)
                    {
                        writer.WriteAttributeString(App.Strings.AttributeNames.Property12, model.Property12.ToString());
                    }
                    if (code == App.Tree.ItemKind.ClipDirection.Property13)
                    {
                        writer.WriteAttributeString(
                            App.Strings.AttributeNames.Property13, model.Property13.ToString());
                    }
                    if (code == App.Tree.ItemKind.ClipDirection.Property14)
                    {
                        writer.WriteAttributeString(
                            App.Strings.AttributeNames.Property14, model.Property14.ToString());
                    }
                    if (code == App.Tree.ItemKind.ClipDirection.Property19)
                    {
                        writer.WriteAttributeString(
                            App.Strings.AttributeNames.Property19, model.Property19.ToString());
                    }
                    if (code == App.Tree.ItemKind.ClipDirection.Property20)
                    {
                        writer.WriteAttributeString(
                            App.Strings.AttributeNames.Property20, model.Property20.ToString());
                    }
                    if (code == App.Tree.ItemKind.ClipDirection.Property21)
                    {
                        writer.WriteAttributeString(
                            App.Strings.AttributeNames.Property21, model.Property21.ToString());
                    }
                    if (code == App.Tree.ItemKind.ClipDirection.Property25)
                    {
                        writer.WriteAttributeString(
                            App.Strings.AttributeNames.Property25, model.Property25.ToString());
                    }
                    if (code == App.Tree.ItemKind.ClipDirection.Property26)
                    {
                        writer.WriteAttributeString(App.Strings.AttributeNames.Property26,
                            model.Property26.ToString());
                    }
                    if (code == App.Tree.ItemKind.ClipDirection.Property27)
                    {
                        writer.WriteAttributeString(
                            App.Strings.AttributeNames.Property27, model.Property27.ToString());
                    }
                    if (code == App.Tree.ItemKind.ClipDirection.Property22)
                    {
                        writer.WriteAttributeString(
                            App.Strings.AttributeNames.Property22, model.Property22.ToString());
                    }
                    if (code == App.Tree.ItemKind.ClipDirection.Property80)
                    {
                        writer.WriteAttributeString(
                            App.Strings.AttributeNames.Property80, model.Property80.ToString());
                    }
                    if (code == App.Tree.ItemKind.ClipDirection.Property81)
                    {
                        writer.WriteAttributeString(
                            App.Strings.AttributeNames.Property81, model.Property81.ToString());
                    }
                    if (code == App.Tree.ItemKind.ClipDirection.Property82)
                    {
                        writer.WriteAttributeString(
                            App.Strings.AttributeNames.Property82, model.Property82.ToString());
                    }
                    if (code == App.Tree.ItemKind.ClipDirection.Property28)
                    {
                        writer.WriteAttributeString(App.Strings.AttributeNames.Property28,
                            model.Property28.ToString());
                    }
                    if (code == App.Tree.ItemKind.ClipDirection.Property84)
                    {
                        writer.WriteAttributeString(
                            App.Strings.AttributeNames.Property84, model.Property84.ToString());
                    }
                    if (code == App.Tree.ItemKind.ClipDirection.Property85)
                    {
                        writer.WriteAttributeString(
                            App.Strings.AttributeNames.Property85, model.Property85.ToString());
                    }
                    if (code == App.Tree.ItemKind.ClipDirection.Property62)
                    {
                        writer.WriteAttributeString(
                            App.Strings.AttributeNames.Property62, model.Property62.ToString());
                    }
                    if (code == App.Tree.ItemKind.ClipDirection.Property63)
                    {
                        writer.WriteAttributeString(
                            App.Strings.AttributeNames.Property63, model.Property63.ToString());
                    }
                    if (code == App.Tree.ItemKind.ClipDirection.Property86)
                    {
                        writer.WriteAttributeString(
                            App.Strings.AttributeNames.Property86, model.Property86.ToString());
                    }
                    if (code == App.Tree.ItemKind.ClipDirection.Property87)
                    {
                        writer.WriteAttributeString(
                            App.Strings.AttributeNames.Property87,
                            model.Property87.ToString()
                        );
                    }
                    if (code == App.Tree.ItemKind.ClipDirection.Property88)
                    {
                        writer.WriteAttributeString(
                            App.Strings.AttributeNames.Property88, model.Property88.ToString());
                    }
                    if (code == App.Tree.ItemKind.ClipDirection.Property90)
                    {
                        writer.WriteAttributeString(
                            App.Strings.AttributeNames.Property90, model.Property90.ToString());
                    }
                    if (code == App.Tree.ItemKind.ClipDirection.Property89)
                    {
                        writer.WriteAttributeString(
                            App.Strings.AttributeNames.Property89, model.Property89.ToString());
                    }
                    if (code == App.Tree.ItemKind.ClipDirection.Property91)
                    {
                        writer.WriteAttributeString(
                            App.Strings.AttributeNames.Property91, model.Property91.ToString());
                    }
                    if (code == App.Tree.ItemKind.ClipDirection.Property92)
                    {
                        writer.WriteAttributeString(
                            App.Strings.AttributeNames.Property92, model.Property92.ToString());
                    }
                    if (code == App.Tree.ItemKind.ClipDirection.Property93)
                    {
                        writer.WriteAttributeString(
                            App.Strings.AttributeNames.Property93, model.Property93.ToString());
                    }
                    if (code == App.Tree.ItemKind.ClipDirection.Property94)
                    {
                        writer.WriteAttributeString(
                            App.Strings.AttributeNames.Property94, model.Property94.ToString());
                    }
                    if (code == App.Tree.ItemKind.ClipDirection.Property95)
                    {
                        writer.WriteAttributeString(
                            App.Strings.AttributeNames.Property95, model.Property95.ToString());
                    }
                    if (code == App.Tree.ItemKind.ClipDirection.Property109)
                    {
                        writer.WriteAttributeString(
                            App.Strings.AttributeNames.Property109, model.Property109.ToString());
                    }
                    if (code == App.Tree.ItemKind.ClipDirection.Property110)
                    {
                        writer.WriteAttributeString(
                            App.Strings.AttributeNames.Property110, model.Property110.ToString());
                    }
                    if (code == App.Tree.ItemKind.ClipDirection.Property111)
                    {
                        writer.WriteAttributeString(
                            App.Strings.AttributeNames.Property111, model.Property111.ToString());
                    }
                    if (code == App.Tree.ItemKind.ClipDirection.Property30)
                    {
                        writer.WriteAttributeString(
                            App.Strings.AttributeNames.Property30, model.Property30.ToString());
                    }
                    if (code == App.Tree.ItemKind.ClipDirection.Property31)
                    {
                        writer.WriteAttributeString(
                            App.Strings.AttributeNames.Property31, model.Property31.ToString());
                    }
                    if (code == App.Tree.ItemKind.ClipDirection.Property130)
                    {
                        writer.WriteAttributeString(
                            App.Strings.AttributeNames.Property130, model.Property130.ToString());
                    }
                    // The Property34 code does not use its own attribute name. It writes
                    // model.Property34 under SecondaryPrefix joined to Property35's name. If the
                    // list also holds Property35, the two attributes still differ, because the
                    // prefix is prepended to one of them.
                    if (code == App.Tree.ItemKind.ClipDirection.Property34)
                    {
                        writer.WriteAttributeString(
                            App.Strings.AttributeNames.SecondaryPrefix + App.Strings.AttributeNames.Property35,
                            model.Property34.ToString());
                    }
                    // Codes 198 and 199 write the base values under their own names. Codes 200–203
                    // reuse these two names plus a suffix, so each base name can carry up to three
                    // attributes: the value, a text form and a mode.
                    if (code == App.Tree.ItemKind.ClipDirection.Property198)
                    {
                        writer.WriteAttributeString(
                            App.Strings.AttributeNames.Property198, model.Property198.ToString());
                    }
                    if (code == App.Tree.ItemKind.ClipDirection.Property199)
                    {
                        writer.WriteAttributeString(
                            App.Strings.AttributeNames.Property199, model.Property199.ToString());
                    }
                    // Property200 is written under Property198's name with TextSuffix appended,
                    // passed without conversion. Property201 below does the same with
                    // Property199's name.
                    if (code == App.Tree.ItemKind.ClipDirection.Property200)
                    {
                        writer.WriteAttributeString(
                            App.Strings.AttributeNames.Property198 + App.Strings.AttributeNames.TextSuffix,
                            model.Property200);
                    }
                    if (code == App.Tree.ItemKind.ClipDirection.Property201)
                    {
                        writer.WriteAttributeString(
                            App.Strings.AttributeNames.Property199 + App.Strings.AttributeNames.TextSuffix,
                            model.Property201);
                    }
                    // The mode values reuse the 198 and 199 base names with ModeSuffix appended,
                    // converted with ToString. For example, a list containing 198, 200 and 202
                    // yields three attributes that all share the 198 base name.
                    if (code == App.Tree.ItemKind.ClipDirection.Property202)
                    {
                        writer.WriteAttributeString(
                            App.Strings.AttributeNames.Property198 + App.Strings.AttributeNames.ModeSuffix,
                            model.Property202.ToString());
                    }
                    if (code == App.Tree.ItemKind.ClipDirection.Property203)
                    {
                        writer.WriteAttributeString(
                            App.Strings.AttributeNames.Property199 + App.Strings.AttributeNames.ModeSuffix,
                            model.Property203.ToString());
                    }
                    // These eight codes, 151 to 158, follow the plain pattern again: each has its
                    // own name and its model value converted with ToString.
                    if (code == App.Tree.ItemKind.ClipDirection.Property151)
                    {
                        writer.WriteAttributeString(
                            App.Strings.AttributeNames.Property151,
                            model.Property151.ToString());
                    }
                    if (code == App.Tree.ItemKind.ClipDirection.Property152)
                    {
                        writer.WriteAttributeString(
                            App.Strings.AttributeNames.Property152,
                            model.Property152.ToString());
                    }
                    if (code == App.Tree.ItemKind.ClipDirection.Property153)
                    {
                        writer.WriteAttributeString(
                            App.Strings.AttributeNames.Property153,
                            model.Property153.ToString());
                    }
                    if (code == App.Tree.ItemKind.ClipDirection.Property154)
                    {
                        writer.WriteAttributeString(
                            App.Strings.AttributeNames.Property154,
                            model.Property154.ToString());
                    }
                    if (code == App.Tree.ItemKind.ClipDirection.Property155)
                    {
                        writer.WriteAttributeString(
                            App.Strings.AttributeNames.Property155,
                            model.Property155.ToString());
                    }
                    if (code == App.Tree.ItemKind.ClipDirection.Property156)
                    {
                        writer.WriteAttributeString(
                            App.Strings.AttributeNames.Property156,
                            model.Property156.ToString());
                    }
                    if (code == App.Tree.ItemKind.ClipDirection.Property157)
                    {
                        writer.WriteAttributeString(
                            App.Strings.AttributeNames.Property157,
                            model.Property157.ToString());
                    }
                    if (code == App.Tree.ItemKind.ClipDirection.Property158)
                    {
                        writer.WriteAttributeString(
                            App.Strings.AttributeNames.Property158,
                            model.Property158.ToString());
                    }
                }
            }
            // A frame animation takes precedence. The clock is looked at only when FrameAnimation
            // is null, and when both are null no Timeline element is written. Both branches emit
            // the same attributes and bookmark layout and differ only in the WriteAnimation or
            // WriteClock call, so a change to one should be mirrored in the other.
            if (host.FrameAnimation != null)
            {
                // The Timeline is a child element, so it must come after every host attribute
                // above. From this point on, any attribute written belongs to the Timeline until
                // it is closed.
                writer.WriteStartElement(App.Strings.AttributeNames.Timeline);
                // The Property46 name is reused here for the host's RepeatCount. It does not
                // collide with the model's Property46 attribute, which sits on the host element.
                writer.WriteAttributeString(
                    App.Strings.AttributeNames.Property46, host.RepeatCount.ToString());
                writer.WriteAttributeString(App.Strings.AttributeNames.Kind,
                    App.Tree.ItemKind.GetKindLabel(host.TimelineKind));
                // The Property38 name is reused here for the host's Rate, on the Timeline rather
                // than on the host element.
                writer.WriteAttributeString(
                    App.Strings.AttributeNames.Property38, host.Rate.ToString());
                // Whatever WriteAnimation emits lands inside the open Timeline element, ahead of
                // any bookmark elements.
                WriteAnimation(host.FrameAnimation);
                // Bookmarks are written only for an active host. An inactive host gets a Timeline
                // with no bookmark children, even when its Bookmarks collection has entries.
                if (host.IsActive)
                {
                    // Each bookmark becomes its own empty element, written in the collection's
                    // order.
                    foreach (ScheduleBookmarks.Bookmark bookmark in host.Bookmarks)
                    {
                        writer.WriteStartElement(App.Strings.AttributeNames.Bookmark);
                        // A bookmark records either a time or a frame, never both. UsesTime
                        // selects which one, and the other value is not written.
                        if (bookmark.UsesTime)
                        {
                            writer.WriteAttributeString(
                                App.Strings.AttributeNames.BookmarkTime, bookmark.Time.ToString());
                        }
                        else
                        {
                            writer.WriteAttributeString(
                                App.Strings.AttributeNames.BookmarkFrame, bookmark.Frame.ToString());
                        }
                        // This closes the single bookmark element before the next one is started,
                        // so bookmarks are siblings rather than nested.
                        writer.WriteEndElement();
                    }
                }
                // This closes the Timeline, so the storyboard and everything after it become
                // siblings of the Timeline under the host element.
                writer.WriteEndElement();
            }
            else
            {
                // The clock path is reached only when FrameAnimation is null. It mirrors the
                // branch above, with WriteClock in place of WriteAnimation.
                if (host.Clock != null)
                {
                    writer.WriteStartElement(App.Strings.AttributeNames.Timeline);
                    writer.WriteAttributeString(
                        App.Strings.AttributeNames.Property46, host.RepeatCount.ToString());
                    writer.WriteAttributeString(App.Strings.AttributeNames.Kind,
                        App.Tree.ItemKind.GetKindLabel(host.TimelineKind));
                    writer.WriteAttributeString(
                        App.Strings.AttributeNames.Property38, host.Rate.ToString());
                    // The clock's output is nested inside this Timeline, before any bookmarks,
                    // just as the animation's output is in the other branch.
                    WriteClock(host.Clock);
                    if (host.IsActive)
                    {
                        foreach (ScheduleBookmarks.Bookmark bookmark in host.Bookmarks)
                        {
                            writer.WriteStartElement(App.Strings.AttributeNames.Bookmark);
                            if (bookmark.UsesTime)
                            {
                                writer.WriteAttributeString(
                                    App.Strings.AttributeNames.BookmarkTime, bookmark.Time.ToString());
                            }
                            else
                            {
                                writer.WriteAttributeString(
                                    App.Strings.AttributeNames.BookmarkFrame, bookmark.Frame.ToString());
                            }
                            writer.WriteEndElement();
                        }
                    }
                    // This closes the clock-based Timeline, the counterpart of the close in the
                    // animation branch.
                    writer.WriteEndElement();
                }
            }
            // A storyboard is written only when it exists and has at least one child. An empty
            // storyboard adds nothing to the output.
            if (host.MainStoryboard != null && host.MainStoryboard.Children.Count > 0)
            {
                WriteStoryboard(host.MainStoryboard);
            }
            // Triggers are handed over with no check here, so their output always follows the
            // timeline and storyboard inside the host element.
            WriteTriggers(host.Triggers);
            // The controller reference is written next, before any deferred items or animators.
            WriteFileReference(host.Controller);
            // Deferred items are written straight into the host element with no wrapper. Each one
            // is matched by exact runtime type, so a subclass of a listed type matches nothing and
            // is skipped, as is any other type. PhotoAlbum is not handled in this loop; it is
            // handled only among the animators.
            foreach (object item in host.DeferredItems)
            {
                // The comparison is GetType() == typeof(...), not `is`. Only instances whose
                // runtime type is exactly BitmapItem take this path.
                if (item.GetType() == typeof (Bitmaps.BitmapItem))
                {
                    Bitmaps.BitmapItem bitmap = (Bitmaps.BitmapItem) item;
                    // Bitmaps flagged as skipped are left out of the output entirely, with nothing
                    // written in their place.
                    if (!bitmap.IsSkipped)
                    {
                        WriteTransformedElement(bitmap);
                    }
                }
                // Fourth-group shape entries are matched by exact type and written unless they are
                // flagged as skipped.
                if (item.GetType() == typeof (ShapeEntries.FourthGroupEntry))
                {
                    ShapeEntries.FourthGroupEntry fourthEntry =
                        (ShapeEntries.FourthGroupEntry) item;
                    if (!fourthEntry.IsSkipped)
                    {
                        WriteFourthGroupEntry(fourthEntry);
                    }
                }
                // Fifth-group text entries follow the same pattern: exact type match, and omitted
                // when skipped.
                if (item.GetType() == typeof (TextEntries.FifthGroupEntry))
                {
                    TextEntries.FifthGroupEntry fifthEntry =
                        (TextEntries.FifthGroupEntry) item;
                    if (!fifthEntry.IsSkipped)
                    {
                        WriteFifthGroupEntry(fifthEntry);
                    }
                }
                // Path nodes are dropped when IsDegenerate is set, rather than when an IsSkipped
                // flag is set.
                if (item.GetType() == typeof (PathEditor.PathNode))
                {
                    PathEditor.PathNode pathNode =
                        (PathEditor.PathNode) item;
                    // Only non-degenerate path nodes reach WriteCanvasItem.
                    if (!pathNode.IsDegenerate)
                    {
                        WriteCanvasItem(pathNode);
                    }
                }
            }
            // The Animators wrapper is opened only for a non-empty collection. If every item turns
            // out to be skipped, degenerate or of an unhandled type, an empty Animators element is
            // still written.
            if (host.Animators.Count > 0)
            {
                // Unlike deferred items, animator entries are nested inside this wrapper element.
                writer.WriteStartElement(App.Strings.AttributeNames.Animators);
                // The same exact-type dispatch as the deferred loop is used here, with one extra
                // case, PhotoAlbum, which goes through WriteVisual.
                foreach (object item in host.Animators)
                {
                    if (item.GetType() == typeof (Bitmaps.BitmapItem))
                    {
                        Bitmaps.BitmapItem bitmap = (Bitmaps.BitmapItem) item;
                        if (!bitmap.IsSkipped)
                        {
                            WriteTransformedElement(bitmap);
                        }
                    }
                    if (item.GetType() == typeof (ShapeEntries.FourthGroupEntry))
                    {
                        ShapeEntries.FourthGroupEntry fourthEntry =
                            (ShapeEntries.FourthGroupEntry) item;
                        if (!fourthEntry.IsSkipped)
                        {
                            WriteFourthGroupEntry(fourthEntry);
                        }
                    }
                    if (item.GetType() == typeof (TextEntries.FifthGroupEntry))
                    {
                        TextEntries.FifthGroupEntry fifthEntry =
                            (TextEntries.FifthGroupEntry) item;
                        if (!fifthEntry.IsSkipped)
                        {
                            WriteFifthGroupEntry(fifthEntry);
                        }
                    }
                    // A photo album that is not flagged as skipped is written with WriteVisual.
                    // This case exists only in the animator loop.
                    if (item.GetType() == typeof (Albums.PhotoAlbum))
                    {
                        Albums.PhotoAlbum album = (Albums.PhotoAlbum) item;
                        if (!album.IsSkipped)
                        {
                            WriteVisual(album);
                        }
                    }
                    // As in the deferred loop, degenerate path nodes are left out.
                    if (item.GetType() == typeof (PathEditor.PathNode))
                    {
                        PathEditor.PathNode pathNode =
                            (PathEditor.PathNode) item;
                        if (!pathNode.IsDegenerate)
                        {
                            WriteCanvasItem(pathNode);
                        }
                    }
                }
                // This closes the Animators wrapper opened above, only on the path where it was
                // opened.
                writer.WriteEndElement();
            }
            // This closes the host element opened right after the parent and stopped checks,
            // ending all attributes and children written for this host.
            writer.WriteEndElement();
        }
    }
}
