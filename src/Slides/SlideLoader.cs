using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Xml;
using App.Strings;
using App.Tree;
using AnimationTimelines;
using Playback;
using ScheduleBookmarks;

namespace Slides
{
    /// <summary>
    /// Readers for the parts of a project package that several item kinds share: clocks and their
    /// marks, schedules, transitions, storyboards, triggers, text runs, layout and audio entries,
    /// and the project's timing and resource sections. They read what ReportExport.ClusterExporter
    /// writes. As a loader, it also opens a whole project or the text of a page list.
    /// </summary>
    internal class SlideLoader
    {
        /// <summary>
        /// Only one of Pages and Content is set. The package constructor fills Pages and leaves
        /// Content null, and the text constructor does the reverse.
        /// </summary>
        public List<TaskScheduling.ImageItem> Pages;
        public string Content;

        /// <summary>
        /// Images returns the same list as Pages, not a copy.
        /// </summary>
        public List<TaskScheduling.ImageItem> Images { get { return Pages; } }

        /// <summary>
        /// Opens a project package. A file that does not load as one gives no pages.
        /// </summary>
        public SlideLoader(string path, string workFolder)
        {
            PackageReader.PackageLoader loader = new PackageReader.PackageLoader(path, false);
            // A package that fails to load gives an empty list rather than null, so callers can
            // iterate without a check.
            Pages = loader.IsLoaded ? loader.Records : new List<TaskScheduling.ImageItem>();
        }

        /// <summary>
        /// Reads the whole text of a page list in the given encoding. With detectEncoding set, a
        /// byte order mark at the start of the file overrides it.
        /// </summary>
        public SlideLoader(string path, Encoding encoding, bool detectEncoding)
        {
            // The using block closes the file even when reading throws. A missing file throws
            // before anything is read.
            using (StreamReader reader = new StreamReader(path, encoding, detectEncoding))
            {
                // The whole file is held in one string, so its size is bounded only by memory.
                Content = reader.ReadToEnd();
            }
        }

        private static string Attribute(XmlNode node, string name)
        {
            // Attributes is null for nodes that are not elements, such as text or comments, so
            // those nodes give null just like a missing attribute. Callers treat null as absent.
            XmlAttribute attribute = node.Attributes == null ? null : node.Attributes[name];
            return attribute == null ? null : attribute.Value;
        }

        /// <summary>
        /// The kind whose label, as ItemKind.GetKindLabel gives it, is the text.
        /// </summary>
        private static ItemKind.ItemKind3 ParseKind(string text, ItemKind.ItemKind3 current)
        {
            // If two kinds share a label, the first match wins. The comparison is ordinal and
            // case-sensitive, and every call walks all kinds.
            foreach (ItemKind.ItemKind3 kind in Enum.GetValues(typeof(ItemKind.ItemKind3)))
            {
                if (ItemKind.GetKindLabel(kind) == text)
                    return kind;
            }
            // Text that matches no label keeps the current kind instead of resetting it.
            return current;
        }

        /// <summary>
        /// Parses a timeline, storyboard or trigger saved with XamlWriter.
        /// </summary>
        private static object ReadXaml(XmlNode node)
        {
            // Each call builds new objects from the node's own markup, so two readings never share
            // a timeline. Markup that XamlReader cannot parse throws.
            return XamlReader.Parse(node.OuterXml);
        }

        // ---- Project sections ----

        /// <summary>
        /// The project's timing section: Number, Mode and the Details child's Start, End and
        /// Format.
        /// </summary>
        public static Exporting.ExportMode EKU6wnQsj(XmlNode node)
        {
            Exporting.ExportMode mode = new Exporting.ExportMode();
            string number = Attribute(node, AttributeNames.Number);
            // Without a Number attribute the mode keeps its default number.
            if (number != null) mode.Number = LayoutHelper.ParseInt(number);
            string direction = Attribute(node, AttributeNames.Mode);
            // Value gives Reverse and Default gives Forward. Any other text, or none, leaves the
            // mode's default direction.
            if (direction == AttributeNames.Value) mode.Mode = Exporting.ExportMode.Direction.Reverse;
            if (direction == AttributeNames.Default) mode.Mode = Exporting.ExportMode.Direction.Forward;
            foreach (XmlNode child in node.ChildNodes)
            {
                // If several Details children are present, the last one's Start, End and Format
                // win.
                if (child.Name == AttributeNames.Details)
                {
                    mode.StartText = Attribute(child, AttributeNames.Start);
                    mode.EndText = Attribute(child, AttributeNames.End);
                    mode.Format = Attribute(child, AttributeNames.Format);
                }
            }
            return mode;
        }

        /// <summary>
        /// The project's resource section. The resource file was unpacked into the folder, so the
        /// folder becomes the manifest's folder.
        /// </summary>
        public static Packaging.PackageManifest sGyqDL8fG(XmlNode node, string folder, string packagePath)
        {
            Packaging.PackageManifest manifest = new Packaging.PackageManifest();
            // Folder and FileName are stored apart, and FileName is kept exactly as the Path
            // attribute gives it.
            manifest.Folder = folder;
            manifest.FileName = Attribute(node, AttributeNames.Path);
            manifest.EllipsisText = Attribute(node, AttributeNames.Ellipsis);
            manifest.PinText = Attribute(node, AttributeNames.Pin);
            manifest.Caption = Attribute(node, AttributeNames.Caption);
            manifest.Description = Attribute(node, AttributeNames.Description);
            // The attribute name joins Alternate and Pin, the same joining used for the alternate
            // entry children below.
            manifest.AlternatePin = Attribute(node, AttributeNames.Alternate + AttributeNames.Pin);
            foreach (XmlNode child in node.ChildNodes)
            {
                // A Tag, Entry or alternate entry child without its attribute adds null to its
                // list rather than being skipped.
                if (child.Name == AttributeNames.Tag)
                    manifest.Tags.Add(Attribute(child, AttributeNames.Value));
                if (child.Name == AttributeNames.Entry)
                    manifest.Entries.Add(Attribute(child, AttributeNames.Name));
                if (child.Name == AttributeNames.Alternate + AttributeNames.Entry)
                    manifest.AlternateEntries.Add(Attribute(child, AttributeNames.Name));
                if (child.Name == AttributeNames.Link)
                {
                    Packaging.PackageManifest.LinkEntry link = new Packaging.PackageManifest.LinkEntry();
                    link.Target = Attribute(child, AttributeNames.Target);
                    link.Number = LayoutHelper.ParseInt(Attribute(child, AttributeNames.Number));
                    link.Label = Attribute(child, AttributeNames.Label);
                    manifest.Links.Add(link);
                }
            }
            return manifest;
        }

        // ---- Clocks and marks ----

        /// <summary>
        /// One mark: a time span under Time, Offset or BookmarkTime, otherwise a date under Value,
        /// Frame, Index or BookmarkFrame.
        /// </summary>
        private static Bookmark ReadMark(XmlNode node)
        {
            // Time-span attributes are checked first, so a node with both Time and Value reads as
            // a span. Within each group the first attribute present wins, in the order listed.
            string time = Attribute(node, AttributeNames.Time) ?? Attribute(node, AttributeNames.Offset) ?? Attribute(node, AttributeNames.BookmarkTime);
            if (time != null)
                return new Bookmark(TimeSpan.Parse(time));
            string date = Attribute(node, AttributeNames.Value) ?? Attribute(node, AttributeNames.Frame) ?? Attribute(node, AttributeNames.Index) ?? Attribute(node, AttributeNames.BookmarkFrame);
            // When none of these attributes is present, date is null and DateTime.Parse throws
            // ArgumentNullException. The date is read in the current culture.
            return new Bookmark(DateTime.Parse(date));
        }

        private static bool IsMark(XmlNode node)
        {
            // Three element names count as marks. Every other element under an animation node is
            // taken for XAML.
            return node.Name == AttributeNames.Bookmark || node.Name == AttributeNames.Mark || node.Name == AttributeNames.Marker;
        }

        /// <summary>
        /// Adds a mark for every child element, in order.
        /// </summary>
        public static void CBp7BW81m(XmlNode node, List<Bookmark> list)
        {
            foreach (XmlNode child in node.ChildNodes)
            {
                // Here every element child is read as a mark, without the IsMark check that ge
                // makes. Text and comment nodes are skipped.
                if (child.NodeType == XmlNodeType.Element)
                    list.Add(ReadMark(child));
            }
        }

        /// <summary>
        /// The clock written by ClusterExporter.WriteClock: the Offset attribute and one Visibility
        /// child per key frame. Null when the node has neither.
        /// </summary>
        private static PlaybackClock ReadClock(XmlNode node)
        {
            // The clock is created only when first needed. A node with no Offset and no Visibility
            // children gives null, and the owner keeps its clock.
            PlaybackClock clock = null;
            string offset = Attribute(node, AttributeNames.Offset);
            if (offset != null)
            {
                clock = new PlaybackClock();
                clock.Offset = TimeSpan.Parse(offset);
            }
            foreach (XmlNode child in node.ChildNodes)
            {
                // Only Visibility children count here. Marks and animations are left to ge.
                if (child.Name != AttributeNames.Visibility) continue;
                if (clock == null) clock = new PlaybackClock();
                // Enum.Parse is case-sensitive and throws on an unknown or missing value. Key
                // frames are added in document order and are not sorted by time.
                Visibility state = (Visibility)Enum.Parse(typeof(Visibility), Attribute(child, AttributeNames.Value));
                clock.KeyFrames.Add(new KeyFrame(TimeSpan.Parse(Attribute(child, AttributeNames.Time)), state));
            }
            return clock;
        }

        /// <summary>
        /// Reads an item's Animation (or, for effect hosts, Timeline) element: its timing
        /// attributes, its clock or animation, and its marks, into the item.
        /// </summary>
        public static void ge(object owner, XmlNode node)
        {
            // The clock is read from the same node first, which is why the loop below skips
            // Visibility children.
            PlaybackClock clock = ReadClock(node);
            List<Bookmark> marks = new List<Bookmark>();
            Timeline animation = null;
            foreach (XmlNode child in node.ChildNodes)
            {
                if (child.NodeType != XmlNodeType.Element || child.Name == AttributeNames.Visibility) continue;
                // A mark child goes to marks. Every other element replaces the animation, so only
                // the last one counts, and one that parses to anything but a Timeline leaves it
                // null.
                if (IsMark(child))
                    marks.Add(ReadMark(child));
                else
                    animation = ReadXaml(child) as Timeline;
            }

            // GetType equality matches only the exact type, so a subclass of FrameItem, LabelItem,
            // PhotoSlide or BoxItem gets none of these fields. The effect host test below uses
            // "is" and does take derived types.
            if (owner.GetType() == typeof(FrameItems.FrameItem))
            {
                FrameItems.FrameItem frame = (FrameItems.FrameItem)owner;
                string repeat = Attribute(node, AttributeNames.Repeat);
                if (repeat != null) frame.RepeatCount = LayoutHelper.ParseInt(repeat);
                // A missing or unknown Source keeps the frame's current page source.
                frame.PageSource = ParseKind(Attribute(node, AttributeNames.Source), frame.PageSource);
                string elapsed = Attribute(node, AttributeNames.Elapsed);
                if (elapsed != null) frame.ElapsedTime = TimeSpan.Parse(elapsed);
                if (clock != null) frame.Clock = clock;
                if (animation != null) frame.OpacityAnimation = animation;
                // This method only sets IsReady and never clears it, so a later read without marks
                // leaves an earlier true in place.
                if (marks.Count > 0) frame.IsReady = true;
                // Marks are appended to those the frame already has, so reading the same node
                // twice doubles them.
                frame.Bookmarks.AddRange(marks);
            }
            if (owner.GetType() == typeof(LabelItems.LabelItem))
            {
                LabelItems.LabelItem label = (LabelItems.LabelItem)owner;
                string duration = Attribute(node, AttributeNames.Duration);
                if (duration != null) label.AnimationDuration = LayoutHelper.ParseInt(duration);
                label.AnimationKind = ParseKind(Attribute(node, AttributeNames.Kind), label.AnimationKind);
                string delay = Attribute(node, AttributeNames.Delay);
                if (delay != null) label.AnimationDelay = TimeSpan.Parse(delay);
                if (clock != null) label.Clock = clock;
                // A storyboard goes to Animation and any other timeline to AlternateAnimation, so
                // this node sets at most one of the two.
                if (animation is Storyboard) label.Animation = (Storyboard)animation;
                else if (animation != null) label.AlternateAnimation = animation;
                label.Bookmarks.AddRange(marks);
            }
            if (owner.GetType() == typeof(PhotoSlideshow.PhotoSlide))
            {
                PhotoSlideshow.PhotoSlide slide = (PhotoSlideshow.PhotoSlide)owner;
                string repeat = Attribute(node, AttributeNames.Repeat);
                if (repeat != null) slide.RepeatCount = LayoutHelper.ParseInt(repeat);
                slide.pageSource = ParseKind(Attribute(node, AttributeNames.Source), slide.pageSource);
                string elapsed = Attribute(node, AttributeNames.Elapsed);
                if (elapsed != null) slide.elapsedTime = TimeSpan.Parse(elapsed);
                if (clock != null) slide.Clock = clock;
                if (animation != null) slide.opacityAnimation = animation;
                if (marks.Count > 0) slide.isReady = true;
                slide.pageBookmarks.AddRange(marks);
            }
            if (owner.GetType() == typeof(MediaViewer.BoxItem))
            {
                MediaViewer.BoxItem box = (MediaViewer.BoxItem)owner;
                string mode = Attribute(node, AttributeNames.Mode);
                if (mode != null) box.AnimationMode = LayoutHelper.ParseInt(mode);
                box.Kind = ParseKind(Attribute(node, AttributeNames.Kind), box.Kind);
                string speed = Attribute(node, AttributeNames.Speed);
                if (speed != null) box.AnimationSpeed = TimeSpan.Parse(speed);
                // For a box, the clock goes to its Timeline property and the parsed timeline goes
                // to Animation.
                if (clock != null) box.Timeline = clock;
                if (animation != null) box.Animation = animation;
                if (marks.Count > 0) box.HasBookmarks = true;
                box.Bookmarks.AddRange(marks);
            }
            if (owner is AnimatedLayout.EffectHostBase)
            {
                AnimatedLayout.EffectHostBase host = (AnimatedLayout.EffectHostBase)owner;
                // Effect hosts read their repeat count from the Property46 attribute and their
                // rate from Property38, not from Repeat and Elapsed as frames and slides do.
                string repeat = Attribute(node, AttributeNames.Property46);
                if (repeat != null) host.RepeatCount = LayoutHelper.ParseInt(repeat);
                host.TimelineKind = ParseKind(Attribute(node, AttributeNames.Kind), host.TimelineKind);
                string rate = Attribute(node, AttributeNames.Property38);
                if (rate != null) host.Rate = LayoutHelper.ParseNumber(rate);
                if (clock != null) host.Clock = clock;
                if (animation != null) host.FrameAnimation = animation;
                // Hosts have no ready flag here, and their marks are only appended.
                host.Bookmarks.AddRange(marks);
            }
        }

        // ---- Entries of boxes, frames and labels ----

        /// <summary>
        /// A box's reference entry: a layout item with its bounds.
        /// </summary>
        public static LayoutItems.LayoutItem NMaCrmvvW(XmlNode node)
        {
            LayoutItems.LayoutItem item = new LayoutItems.LayoutItem();
            string bounds = Attribute(node, AttributeNames.Bounds);
            // Without Bounds the item keeps its default bounds.
            if (bounds != null) item.Bounds = LayoutHelper.ParseBounds(bounds);
            return item;
        }

        /// <summary>
        /// The common part of a layout or audio group: its Animation child's timing, animation and
        /// markers.
        /// </summary>
        private static void ReadGroupAnimation(XmlNode node, PlayerItem item)
        {
            // The kind is reset to None first, so a group without an Animation child ends with
            // None rather than any earlier kind.
            item.AnimationKind = ItemKind.ItemKind3.None;
            Timeline animation = null;
            foreach (XmlNode child in node.ChildNodes)
            {
                // With several Animation children, each one overrides the timing values it
                // carries, while the marks from all of them are kept.
                if (child.Name != AttributeNames.Animation) continue;
                string value = Attribute(child, AttributeNames.Duration);
                if (value != null) item.AnimationDuration = LayoutHelper.ParseInt(value);
                item.AnimationKind = ParseKind(Attribute(child, AttributeNames.Kind), item.AnimationKind);
                value = Attribute(child, AttributeNames.Delay);
                if (value != null) item.AnimationDelay = TimeSpan.Parse(value);
                foreach (XmlNode inner in child.ChildNodes)
                {
                    if (inner.NodeType != XmlNodeType.Element) continue;
                    if (IsMark(inner)) item.Bookmarks.Add(ReadMark(inner));
                    else animation = ReadXaml(inner) as Timeline;
                }
            }
            // When no timeline was found, AlternateAnimation is set to null and Animation is left
            // as it was.
            if (animation is Storyboard) item.Animation = (Storyboard)animation;
            else item.AlternateAnimation = animation;
        }

        /// <summary>
        /// An audio group of a frame: file, name, bounds and its animation.
        /// </summary>
        public static AudioItems.AudioItem kAl4DEunq(XmlNode node)
        {
            AudioItems.AudioItem audio = new AudioItems.AudioItem();
            audio.File = Attribute(node, AttributeNames.File);
            audio.Name = Attribute(node, AttributeNames.Name);
            string bounds = Attribute(node, AttributeNames.Bounds);
            if (bounds != null) audio.Bounds = LayoutHelper.ParseBounds(bounds);
            // The group's Item children are not read here; ReadItem adds them one at a time.
            ReadGroupAnimation(node, audio);
            return audio;
        }

        /// <summary>
        /// A layout group of a label: file, name, index, its animation and its node.
        /// </summary>
        public static LayoutItems.LayoutItem td8PpMxQI(XmlNode node, string packagePath)
        {
            LayoutItems.LayoutItem layout = new LayoutItems.LayoutItem();
            layout.File = Attribute(node, AttributeNames.File);
            layout.Name = Attribute(node, AttributeNames.Name);
            string index = Attribute(node, AttributeNames.Index);
            if (index != null) layout.Index = LayoutHelper.ParseInt(index);
            ReadGroupAnimation(node, layout);
            foreach (XmlNode child in node.ChildNodes)
            {
                // If there are several Node children, the last one becomes the schedule.
                if (child.Name == AttributeNames.Node)
                    layout.Schedule = j4Jydio9Y(child, packagePath);
            }
            return layout;
        }

        /// <summary>
        /// Adds the file of an Item child to a layout or audio item's list.
        /// </summary>
        public static void ReadItem(object owner, XmlNode node)
        {
            string file = Attribute(node, AttributeNames.File);
            // Owners of any other type are ignored, and a child without File adds null.
            if (owner is LayoutItems.LayoutItem)
                ((LayoutItems.LayoutItem)owner).Items.Add(file);
            if (owner is AudioItems.AudioItem)
                ((AudioItems.AudioItem)owner).Items.Add(file);
        }

        /// <summary>
        /// A layout's grid, "columns,rows".
        /// </summary>
        public static Size ReadGrid(XmlAttribute attribute)
        {
            // Size.Parse uses the invariant culture and throws on a negative value. For example,
            // "4,3" gives Width 4 columns and Height 3 rows.
            return Size.Parse(attribute.Value);
        }

        /// <summary>
        /// One playlist entry per child element.
        /// </summary>
        public static void ReadPlaylist(XmlNode node, List<Playlists.PlaylistItem> playlist)
        {
            foreach (XmlNode child in node.ChildNodes)
            {
                // The entries take nothing from the child, so only their number reflects the file.
                if (child.NodeType == XmlNodeType.Element)
                    playlist.Add(new Playlists.PlaylistItem());
            }
        }

        // ---- Schedules, transitions, storyboards and text ----

        /// <summary>
        /// An item's node, written by ClusterExporter.WriteNodeElement.
        /// </summary>
        public static ElementNodes.ItemBase j4Jydio9Y(XmlNode node, string packagePath)
        {
            ElementNodes.ItemBase item = new ElementNodes.ItemBase();
            // Missing number, enum and font attributes below leave the item's defaults. The plain
            // string attributes, Id from Grip among them, become null when missing.
            item.Id = Attribute(node, AttributeNames.Grip);
            item.Caption = Attribute(node, AttributeNames.Caption);
            string value = Attribute(node, AttributeNames.Left);
            if (value != null) item.Left = LayoutHelper.ParseNumber(value);
            value = Attribute(node, AttributeNames.Top);
            if (value != null) item.Top = LayoutHelper.ParseNumber(value);
            value = Attribute(node, AttributeNames.Width);
            if (value != null) item.Width = LayoutHelper.ParseNumber(value);
            item.Source = Attribute(node, AttributeNames.Source);
            value = Attribute(node, AttributeNames.Text + AttributeNames.Alignment);
            // Enum.Parse is case-sensitive and throws on a name that is not a TextAlignment
            // member.
            if (value != null) item.TextAlignment = (TextAlignment)Enum.Parse(typeof(TextAlignment), value);
            // TextFont and FontName come from two different attributes, Text plus Font and Font
            // alone, and are kept apart.
            item.TextFont = Attribute(node, AttributeNames.Text + AttributeNames.Font);
            item.FontName = Attribute(node, AttributeNames.Font);
            value = Attribute(node, AttributeNames.Font + AttributeNames.Size);
            if (value != null) item.FontSize = LayoutHelper.ParseNumber(value);
            value = Attribute(node, AttributeNames.Font + AttributeNames.Weight);
            // The converter throws on a weight name it does not know, and the style converter
            // below does the same.
            if (value != null) item.FontWeight = (FontWeight)new FontWeightConverter().ConvertFromString(value);
            value = Attribute(node, AttributeNames.Font + AttributeNames.Style);
            if (value != null) item.FontStyle = (FontStyle)new FontStyleConverter().ConvertFromString(value);
            value = Attribute(node, AttributeNames.Font + AttributeNames.Foreground);
            if (value != null) item.FontColor = LayoutHelper.ParseColor(value);
            item.Link = Attribute(node, AttributeNames.Link);
            item.Tooltip = Attribute(node, AttributeNames.Tooltip);
            return item;
        }

        public static ElementNodes.ItemBase ReadSchedule(XmlNode node, string packagePath)
        {
            // Only forwards to j4Jydio9Y, so the two always read alike.
            return j4Jydio9Y(node, packagePath);
        }

        /// <summary>
        /// A file reference, written by ClusterExporter.WriteFileReference: the Path attribute
        /// names a file unpacked into the folder.
        /// </summary>
        public static App.Layout.AnimationController Pcjr8BndI(XmlNode node, string folder)
        {
            App.Layout.AnimationController controller = new App.Layout.AnimationController();
            controller.Folder = folder;
            // FilePath is kept as written, and only Folder ties it to the unpacked files.
            controller.FilePath = Attribute(node, AttributeNames.Path);
            return controller;
        }

        public static App.Layout.AnimationController ReadTransition(XmlNode node, string folder)
        {
            // Only forwards to Pcjr8BndI.
            return Pcjr8BndI(node, folder);
        }

        /// <summary>
        /// A storyboard whose children are the element's timelines saved with XamlWriter. The
        /// host, when given, becomes the target of timelines that name none.
        /// </summary>
        public static Storyboard gg(XmlNode node, FrameworkElement host)
        {
            Storyboard storyboard = new Storyboard();
            foreach (XmlNode child in node.ChildNodes)
            {
                if (child.NodeType != XmlNodeType.Element) continue;
                Timeline timeline = ReadXaml(child) as Timeline;
                // Children that do not parse to a Timeline are dropped without notice.
                if (timeline == null) continue;
                // Only timelines with neither a target object nor a target name get the host, so
                // those that name a target keep it.
                if (host != null && Storyboard.GetTarget(timeline) == null && Storyboard.GetTargetName(timeline) == null)
                    Storyboard.SetTarget(timeline, host);
                // ReadXaml builds a new timeline for each child, so none of them is already in
                // another storyboard.
                storyboard.Children.Add(timeline);
            }
            return storyboard;
        }

        public static Storyboard ReadStoryboard(XmlNode node, FrameworkElement host)
        {
            // Only forwards to gg.
            return gg(node, host);
        }

        /// <summary>
        /// An overlay entry's stroke: its brush and thickness.
        /// </summary>
        public static ShapeEntries.FourthGroupEntry.Stroke MLRfU7bQL(XmlNode node, FrameworkElement host)
        {
            ShapeEntries.FourthGroupEntry.Stroke stroke = new ShapeEntries.FourthGroupEntry.Stroke();
            string value = Attribute(node, AttributeNames.Foreground);
            // Missing attributes leave the stroke's defaults.
            if (value != null) stroke.G4ntGUTS6 = LayoutHelper.ParseBrush(value);
            value = Attribute(node, AttributeNames.Thickness);
            if (value != null) stroke.bfv = LayoutHelper.ParseNumber(value);
            return stroke;
        }

        /// <summary>
        /// The element's triggers, each saved with XamlWriter.
        /// </summary>
        public static List<object> ReadTriggers(XmlNode node, FrameworkElement host)
        {
            List<object> triggers = new List<object>();
            foreach (XmlNode child in node.ChildNodes)
            {
                // Every element is kept as whatever object XamlReader builds, with no type check
                // here.
                if (child.NodeType == XmlNodeType.Element)
                    triggers.Add(ReadXaml(child));
            }
            return triggers;
        }

        /// <summary>
        /// A text run: the node's text with its font family, size and weight when given.
        /// </summary>
        public static Run gf(XmlNode node)
        {
            // InnerText joins the text of all descendant nodes, so any markup nested in the run is
            // flattened into its text.
            Run run = new Run(node.InnerText);
            string value = Attribute(node, AttributeNames.FontFamily);
            if (value != null) run.FontFamily = new FontFamily(value);
            value = Attribute(node, AttributeNames.FontSize);
            // Run rejects a font size that is not positive, so a zero or negative value throws
            // here.
            if (value != null) run.FontSize = LayoutHelper.ParseNumber(value);
            value = Attribute(node, AttributeNames.Font + AttributeNames.Weight);
            if (value != null) run.FontWeight = (FontWeight)new FontWeightConverter().ConvertFromString(value);
            return run;
        }

        public static Run ReadRun(XmlNode node)
        {
            // Only forwards to gf.
            return gf(node);
        }

        /// <summary>
        /// Copies every attribute of the node into the settings by name.
        /// </summary>
        public static void llMaLeRUl(XmlNode node, Dictionary<string, string> properties)
        {
            // The indexer overwrites keys already in the dictionary, where Add would throw.
            // Attributes is null for nodes that are not elements, and the loop fails on those.
            foreach (XmlAttribute attribute in node.Attributes)
                properties[attribute.Name] = attribute.Value;
        }

        public static void ReadAnimationProperties(XmlNode node, Dictionary<string, string> properties)
        {
            // Only forwards to llMaLeRUl.
            llMaLeRUl(node, properties);
        }

        // ---- Slide and effect-host parts ----

        /// <summary>
        /// A slide's enter or exit animation: time and the fade, slide and zoom flags.
        /// </summary>
        public static PhotoSlideshow.PhotoSlide.SlideAnimation SGygLBgyA(XmlNode node)
        {
            PhotoSlideshow.PhotoSlide.SlideAnimation animation = new PhotoSlideshow.PhotoSlide.SlideAnimation();
            string value = Attribute(node, AttributeNames.Duration);
            // Each attribute is optional, and a missing one leaves that part of the animation at
            // its default.
            if (value != null) animation.AnimationTime = LayoutHelper.ParseNumber(value);
            value = Attribute(node, AttributeNames.Fade);
            if (value != null) animation.FadeIn = LayoutHelper.ParseFlag(value);
            value = Attribute(node, AttributeNames.Slide);
            if (value != null) animation.SlideIn = LayoutHelper.ParseFlag(value);
            value = Attribute(node, AttributeNames.Zoom);
            if (value != null) animation.ZoomIn = LayoutHelper.ParseFlag(value);
            return animation;
        }

        /// <summary>
        /// A slide's input gate, written by ClusterExporter.WriteInputGate.
        /// </summary>
        public static PhotoSlideshow.InputGate MIaikBmPl(XmlNode node)
        {
            PhotoSlideshow.InputGate gate = new PhotoSlideshow.InputGate();
            string value = Attribute(node, AttributeNames.Enabled);
            // Without Enabled the gate keeps its default state.
            if (value != null) gate.IsEnabled = LayoutHelper.ParseFlag(value);
            return gate;
        }

        /// <summary>
        /// Fills a slide's descriptor, written by ClusterExporter.WriteDescriptor.
        /// </summary>
        public static void kgcAks9Fx(XmlNode node, PhotoSlideshow.SlideDescriptor descriptor)
        {
            // The name is always overwritten, with null when the attribute is missing.
            descriptor.Name = Attribute(node, AttributeNames.Name);
        }

        /// <summary>
        /// A loader style, written by ClusterExporter.WriteLayoutElement.
        /// </summary>
        public static App.Styling.LoaderStyle ZNZR7mn7M(XmlNode node)
        {
            App.Styling.LoaderStyle style = new App.Styling.LoaderStyle();
            // Each attribute is tested against every name with separate ifs, and an attribute that
            // matches none is ignored.
            foreach (XmlAttribute attribute in node.Attributes)
            {
                string name = attribute.Name;
                string value = attribute.Value;
                // Attribute names and field names do not line up one to one. For example, Track
                // plus Color sets BackgroundColor and Indicator plus Thickness sets DotSpacing, so
                // this list is the mapping.
                if (name == AttributeNames.Loader + AttributeNames.Color) style.ShadowColor = LayoutHelper.ParseColor(value);
                if (name == AttributeNames.Loader + AttributeNames.Border + AttributeNames.Color) style.BorderColor = LayoutHelper.ParseColor(value);
                if (name == AttributeNames.Loader + AttributeNames.Padding) style.BorderPadding = LayoutHelper.ParseThickness(value);
                if (name == AttributeNames.Loader + AttributeNames.Thickness) style.StrokeWidth = LayoutHelper.ParseNumber(value);
                if (name == AttributeNames.Track + AttributeNames.Length) style.TrackLength = LayoutHelper.ParseNumber(value);
                if (name == AttributeNames.Track + AttributeNames.Color) style.BackgroundColor = LayoutHelper.ParseColor(value);
                // These two names differ only in the looked-up suffix at the end.
                if (name == AttributeNames.Trail + AttributeNames.Color + TextCatalog.GetString(47188)) style.TrackColor = LayoutHelper.ParseColor(value);
                if (name == AttributeNames.Trail + AttributeNames.Color + TextCatalog.GetString(47194)) style.StrokeColor = LayoutHelper.ParseColor(value);
                if (name == AttributeNames.Trail + AttributeNames.Length) style.TrailWidth = LayoutHelper.ParseNumber(value);
                // Diameters are read as sizes, "width,height", not as single numbers.
                if (name == AttributeNames.Indicator + AttributeNames.Diameter) style.IndicatorSize = Size.Parse(value);
                if (name == AttributeNames.Indicator + AttributeNames.Color) style.GlowColor = LayoutHelper.ParseColor(value);
                if (name == AttributeNames.Indicator + AttributeNames.Border + AttributeNames.Color) style.AccentBorderColor = LayoutHelper.ParseColor(value);
                if (name == AttributeNames.Indicator + AttributeNames.Padding) style.AccentBorderPadding = LayoutHelper.ParseThickness(value);
                if (name == AttributeNames.Indicator + AttributeNames.Thickness) style.DotSpacing = LayoutHelper.ParseNumber(value);
                if (name == AttributeNames.Dot + AttributeNames.Diameter) style.DotSize = Size.Parse(value);
                if (name == AttributeNames.Speed + AttributeNames.Factor) style.SpeedFactor = LayoutHelper.ParseNumber(value);
                if (name == AttributeNames.Arc + AttributeNames.Factor) style.ArcWidth = LayoutHelper.ParseNumber(value);
                if (name == AttributeNames.Visual + AttributeNames.Visible) style.IsVisible = LayoutHelper.ParseFlag(value);
                if (name == AttributeNames.Visual + AttributeNames.Track) style.IsAnimated = LayoutHelper.ParseFlag(value);
                if (name == AttributeNames.Show + AttributeNames.Guide) style.ShowTrack = LayoutHelper.ParseFlag(value);
                if (name == AttributeNames.Label) style.LabelText = value;
            }
            return style;
        }

        /// <summary>
        /// A layout state with its media items, written by ClusterExporter.WriteConnectorElement.
        /// The items' files were unpacked into the folder.
        /// </summary>
        public static App.Layout.LayoutState hBKSn5792(XmlNode node, string folder)
        {
            App.Layout.LayoutState state = new App.Layout.LayoutState();
            string value = Attribute(node, AttributeNames.Bounds);
            if (value != null) state.Bounds = LayoutHelper.ParseBounds(value);
            value = Attribute(node, AttributeNames.Offset);
            if (value != null) state.ScrollOffset = LayoutHelper.ParseNumber(value);
            value = Attribute(node, AttributeNames.Height);
            if (value != null) state.ViewportHeight = LayoutHelper.ParseNumber(value);
            value = Attribute(node, AttributeNames.Loaded);
            if (value != null) state.IsLoaded = LayoutHelper.ParseFlag(value);
            value = Attribute(node, AttributeNames.Collapsed);
            if (value != null) state.IsCollapsed = LayoutHelper.ParseFlag(value);
            // Items is always a new list, so a state without item children has an empty list
            // rather than null.
            state.Items = new List<App.Layout.ItemModel>();
            foreach (XmlNode child in node.ChildNodes)
            {
                // Only children named with the looked-up prefix plus Item are read, and other
                // children are skipped.
                if (child.Name != TextCatalog.GetString(47182) + AttributeNames.Item) continue;
                App.Layout.ItemModel item = new App.Layout.ItemModel();
                // The kind comes from the Ellipsis attribute. A value that matches none of the
                // three types leaves the item's default kind.
                string kind = Attribute(child, AttributeNames.Ellipsis);
                if (kind == AttributeNames.ImageType) item.Kind = App.Layout.ItemModel.SourceKind.Image;
                if (kind == AttributeNames.VideoType) item.Kind = App.Layout.ItemModel.SourceKind.Video;
                if (kind == AttributeNames.AudioType) item.Kind = App.Layout.ItemModel.SourceKind.Audio;
                // Every item gets the same folder, and FilePath stays as the Path attribute gives
                // it.
                item.Folder = folder;
                item.FilePath = Attribute(child, AttributeNames.Path);
                value = Attribute(child, AttributeNames.Duration);
                if (value != null) item.Duration = LayoutHelper.ParseNumber(value);
                value = Attribute(child, AttributeNames.Offset);
                if (value != null) item.Offset = LayoutHelper.ParseNumber(value);
                value = Attribute(child, AttributeNames.Height);
                if (value != null) item.Height = LayoutHelper.ParseNumber(value);
                state.Items.Add(item);
            }
            return state;
        }

        /// <summary>
        /// An effect host's model settings, from the attributes ClusterExporter.WriteEffectHost
        /// writes for the model. Attributes the model has no setting for are left alone.
        /// </summary>
        public static EffectModels.EffectModel anNwAcPbN(XmlNode node)
        {
            // Each call starts from a fresh model, so settings whose attributes are absent stay at
            // null, zero or false.
            EffectModels.EffectModel model = new EffectModels.EffectModel();
            foreach (XmlAttribute attribute in node.Attributes)
            {
                string name = attribute.Name;
                // Several targets are aliases. Property26 writes Value26, which writes IL63WIMATH,
                // so an attribute value of 2.5 shows under all three names.
                if (name == AttributeNames.Property23) model.Property23 = LayoutHelper.ParseNumber(attribute.Value);
                if (name == AttributeNames.Property29) model.Property29 = LayoutHelper.ParseNumber(attribute.Value);
                if (name == AttributeNames.Property10) model.Property10 = LayoutHelper.ParseNumber(attribute.Value);
                if (name == AttributeNames.Ellipsis) model.Ellipsis = attribute.Value;
                if (name == AttributeNames.Property52) model.Property52 = attribute.Value;
                if (name == AttributeNames.Property45) model.Property45 = attribute.Value;
                if (name == AttributeNames.Property11) model.Property11 = attribute.Value;
                if (name == AttributeNames.Property17) model.Property17 = attribute.Value;
                if (name == AttributeNames.Property24) model.Property24 = attribute.Value;
                if (name == AttributeNames.Property76) model.Property76 = attribute.Value;
                if (name == AttributeNames.Property44) model.Property44 = LayoutHelper.ParseNumber(attribute.Value);
                if (name == AttributeNames.Property56) model.Property56 = LayoutHelper.ParseNumber(attribute.Value);
                if (name == AttributeNames.Property43) model.Property43 = LayoutHelper.ParseNumber(attribute.Value);
                if (name == AttributeNames.Property46) model.Property46 = LayoutHelper.ParseNumber(attribute.Value);
                if (name == AttributeNames.Property47) model.Property47 = LayoutHelper.ParseNumber(attribute.Value);
                if (name == AttributeNames.Property53) model.Property53 = LayoutHelper.ParseNumber(attribute.Value);
                if (name == AttributeNames.Property54) model.Property54 = LayoutHelper.ParseNumber(attribute.Value);
                if (name == AttributeNames.Property55) model.Property55 = LayoutHelper.ParseNumber(attribute.Value);
                if (name == AttributeNames.Property60) model.Property60 = LayoutHelper.ParseNumber(attribute.Value);
                if (name == AttributeNames.Property61) model.Property61 = LayoutHelper.ParseNumber(attribute.Value);
                if (name == AttributeNames.Property49) model.Property49 = LayoutHelper.ParseNumber(attribute.Value);
                if (name == AttributeNames.Property50) model.Property50 = LayoutHelper.ParseNumber(attribute.Value);
                if (name == AttributeNames.Property51) model.Property51 = LayoutHelper.ParseNumber(attribute.Value);
                if (name == AttributeNames.Property12) model.Property12 = LayoutHelper.ParseNumber(attribute.Value);
                if (name == AttributeNames.Property13) model.Property13 = LayoutHelper.ParseNumber(attribute.Value);
                if (name == AttributeNames.Property14) model.Property14 = LayoutHelper.ParseNumber(attribute.Value);
                if (name == AttributeNames.Property19) model.Property19 = LayoutHelper.ParseNumber(attribute.Value);
                if (name == AttributeNames.Property20) model.Property20 = LayoutHelper.ParseNumber(attribute.Value);
                if (name == AttributeNames.Property21) model.Property21 = LayoutHelper.ParseNumber(attribute.Value);
                if (name == AttributeNames.Property25) model.Property25 = LayoutHelper.ParseNumber(attribute.Value);
                if (name == AttributeNames.Property26) model.Property26 = LayoutHelper.ParseNumber(attribute.Value);
                if (name == AttributeNames.Property27) model.Property27 = LayoutHelper.ParseNumber(attribute.Value);
                if (name == AttributeNames.Property28) model.Property28 = LayoutHelper.ParseNumber(attribute.Value);
                if (name == AttributeNames.Property22) model.Property22 = LayoutHelper.ParseNumber(attribute.Value);
                // Property80 to Property82, Property109 to Property111, Property130, Property198
                // and Property199 have no second name, so only this reader and direct access reach
                // them.
                if (name == AttributeNames.Property80) model.Property80 = LayoutHelper.ParseNumber(attribute.Value);
                if (name == AttributeNames.Property81) model.Property81 = LayoutHelper.ParseNumber(attribute.Value);
                if (name == AttributeNames.Property82) model.Property82 = LayoutHelper.ParseNumber(attribute.Value);
                if (name == AttributeNames.Property84) model.Property84 = LayoutHelper.ParseNumber(attribute.Value);
                if (name == AttributeNames.Property85) model.Property85 = LayoutHelper.ParseNumber(attribute.Value);
                if (name == AttributeNames.Property62) model.Property62 = LayoutHelper.ParseNumber(attribute.Value);
                if (name == AttributeNames.Property63) model.Property63 = LayoutHelper.ParseNumber(attribute.Value);
                if (name == AttributeNames.Property86) model.Property86 = LayoutHelper.ParseNumber(attribute.Value);
                if (name == AttributeNames.Property87) model.Property87 = LayoutHelper.ParseNumber(attribute.Value);
                if (name == AttributeNames.Property88) model.Property88 = LayoutHelper.ParseNumber(attribute.Value);
                if (name == AttributeNames.Property90) model.Property90 = LayoutHelper.ParseNumber(attribute.Value);
                if (name == AttributeNames.Property89) model.Property89 = LayoutHelper.ParseNumber(attribute.Value);
                if (name == AttributeNames.Property91) model.Property91 = LayoutHelper.ParseNumber(attribute.Value);
                if (name == AttributeNames.Property92) model.Property92 = LayoutHelper.ParseNumber(attribute.Value);
                if (name == AttributeNames.Property93) model.Property93 = LayoutHelper.ParseNumber(attribute.Value);
                if (name == AttributeNames.Property94) model.Property94 = LayoutHelper.ParseNumber(attribute.Value);
                if (name == AttributeNames.Property95) model.Property95 = LayoutHelper.ParseNumber(attribute.Value);
                if (name == AttributeNames.Property109) model.Property109 = LayoutHelper.ParseNumber(attribute.Value);
                if (name == AttributeNames.Property110) model.Property110 = LayoutHelper.ParseNumber(attribute.Value);
                if (name == AttributeNames.Property111) model.Property111 = LayoutHelper.ParseNumber(attribute.Value);
                if (name == AttributeNames.Property30) model.Property30 = LayoutHelper.ParseNumber(attribute.Value);
                if (name == AttributeNames.Property31) model.Property31 = LayoutHelper.ParseNumber(attribute.Value);
                if (name == AttributeNames.Property130) model.Property130 = LayoutHelper.ParseNumber(attribute.Value);
                if (name == AttributeNames.Property198) model.Property198 = LayoutHelper.ParseNumber(attribute.Value);
                if (name == AttributeNames.Property199) model.Property199 = LayoutHelper.ParseNumber(attribute.Value);
                if (name == AttributeNames.Property151) model.Property151 = LayoutHelper.ParseNumber(attribute.Value);
                if (name == AttributeNames.Property152) model.Property152 = LayoutHelper.ParseNumber(attribute.Value);
                if (name == AttributeNames.Property153) model.Property153 = LayoutHelper.ParseNumber(attribute.Value);
                if (name == AttributeNames.Property154) model.Property154 = LayoutHelper.ParseNumber(attribute.Value);
                if (name == AttributeNames.Property155) model.Property155 = LayoutHelper.ParseNumber(attribute.Value);
                if (name == AttributeNames.Property156) model.Property156 = LayoutHelper.ParseNumber(attribute.Value);
                if (name == AttributeNames.Property157) model.Property157 = LayoutHelper.ParseNumber(attribute.Value);
                if (name == AttributeNames.Property158) model.Property158 = LayoutHelper.ParseNumber(attribute.Value);
                // The attribute formed from SecondaryPrefix and Property35 fills Property34, one
                // number lower than its name.
                if (name == AttributeNames.SecondaryPrefix + AttributeNames.Property35) model.Property34 = LayoutHelper.ParseNumber(attribute.Value);
                // The Text and Mode suffixes on the 198 and 199 attributes fill Property200 to
                // Property203, while the plain 198 and 199 attributes fill the fields of the same
                // number.
                if (name == AttributeNames.Property198 + AttributeNames.TextSuffix) model.Property200 = attribute.Value;
                if (name == AttributeNames.Property199 + AttributeNames.TextSuffix) model.Property201 = attribute.Value;
                if (name == AttributeNames.Property198 + AttributeNames.ModeSuffix) model.Property202 = LayoutHelper.ParseNumber(attribute.Value);
                if (name == AttributeNames.Property199 + AttributeNames.ModeSuffix) model.Property203 = LayoutHelper.ParseNumber(attribute.Value);
            }
            return model;
        }
    }
}
