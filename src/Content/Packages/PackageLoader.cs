/*
 * Loads a packaged slideshow: it extracts the embedded content XML from a binary package into a
 * target folder, parses that XML into a manifest, an export mode and a list of sections, then
 * extracts the preview image and fills in derived manifest fields. The constructor drives the
 * whole sequence, and the order matters, because the XML can only be loaded after extraction has
 * written it and the preview can only be located once the manifest names it. The section readers
 * turn each XML element into a playback object with its clock. Durations are then derived from
 * those clocks by taking the latest key frame time found anywhere.
 */
namespace Content.Packages
{
    using Animation;
    using AnimatedLayout;
    using App.Strings;
    using App.Tree;
    using Content.Files;
    using Content.Manifests;
    using Content.Slides;
    using Content.Writing;
    using Export;
    using Labels;
    using Frames;
    using MediaViewer;
    using MiscUtil.Conversion;
    using MiscUtil.IO;
    using PhotoSlideshow;
    using Playback;
    using Strings2;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Xml;
    using TaskScheduling;

    internal class PackageLoader
    {
        /// <summary>
        /// Set to true only at the end of the constructor, and only when a manifest node was found.
        /// </summary>
        public bool IsLoaded;
        /// <summary>
        /// Set by either extraction method when reading or writing an entry throws; loading carries
        /// on regardless.
        /// </summary>
        public bool HasErrors;
        /// <summary>
        /// Target folder passed to the constructor. Entry names are appended to it by plain string
        /// concatenation, so it is expected to end with a directory separator.
        /// </summary>
        private string folder;
        private string packagePath;
        public PackageManifest Manifest;
        /// <summary>
        /// Export mode read from the XML; it is also copied onto the manifest once loading
        /// succeeds.
        /// </summary>
        public ExportMode Metadata;
        /// <summary>
        /// One ImageItem per section node, in document order. It stays null when the package file
        /// does not exist.
        /// </summary>
        public List<ImageItem> Sections;

        /// <summary>
        /// Parameter a is the package file path and b is the folder that extracted files go into.
        /// The constructor returns early, leaving IsLoaded false, when the package is missing or
        /// the XML cannot be loaded.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PackageLoader(string a, string b)
        {
            this.IsLoaded = false;
            this.HasErrors = false;
            this.Manifest = null;
            this.Metadata = null;
            if (!File.Exists(a))
            {
                return;
            }
            this.Sections = new List<ImageItem>();
            this.folder = b;
            this.packagePath = a;
            // Must run before the XML load below, because it writes the content file into the
            // folder. For paths without the package extension nothing is extracted, and the
            // content file must already be in the folder.
            this.ExtractContentFile(a);
            XmlDocument document = null;
            try
            {
                document = new XmlDocument();
                // With no resolver, the XML load does not fetch external resources such as DTDs
                // referenced by the document.
                document.XmlResolver = null;
                document.Load(b + AttributeNames.ContentFile);
            }
            catch (Exception exception)
            {
                // A missing or malformed content file is logged and ends construction, with
                // Manifest still null and IsLoaded false.
                ItemKind.Logger.Log(TextCatalog.Get(0x66a) + exception.Message);
                return;
            }
            // The second top-level node is taken as the root, so the file is expected to have
            // exactly one node (for example an XML declaration) before the root element. If
            // several manifest or export mode nodes appear, the last one wins.
            foreach (XmlNode node in document.FirstChild.NextSibling.ChildNodes)
            {
                if (node.Name == AttributeNames.ManifestNode)
                {
                    this.Manifest = SlideLoader.ReadManifest(node, b, this.packagePath);
                }
                if (node.Name == AttributeNames.ExportModeNode)
                {
                    this.Metadata = SlideLoader.ReadExportMode(node);
                }
                if (node.Name == AttributeNames.SectionNode)
                {
                    this.ReadSection(node);
                }
            }
            // Without a manifest the package counts as not loaded, and the preview is never
            // extracted, because that extraction needs the preview file name held by the manifest.
            if (this.Manifest != null)
            {
                this.ExtractPreviewFile(a);
                // The total duration is the latest key frame time over all sections (see
                // GetTotalDuration), so it must be computed after every section node has been
                // read.
                this.Manifest.DurationSeconds = this.GetTotalDuration().TotalSeconds;
                this.Manifest.SectionData = PackageWriter.Serialize(this.Sections);
                this.Manifest.ExportMode = this.Metadata;
                this.IsLoaded = true;
            }
        }

        /// <summary>
        /// Reads the package as a big-endian stream: two 16-bit version fields, then an 8-byte
        /// header, then entries that each hold a 16-bit type, a string name, a 32-bit length and
        /// that many data bytes. Only the first type-1 entry is written out, into the folder;
        /// entries of any other type have their data skipped.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ExtractContentFile(string a)
        {
            if (!a.EndsWith(AttributeNames.PackageExtension))
            {
                return;
            }
            FileStream input = new FileStream(a, FileMode.Open, FileAccess.Read);
            BigEndianBitConverter converter = new BigEndianBitConverter();
            EndianBinaryReader reader = new EndianBinaryReader(converter, input);
            short major = reader.ReadInt16();
            short minor = reader.ReadInt16();
            byte[] header = reader.ReadBytes(8);
            bool found = false;
            // The loop stops at the end of the stream or after the first type-1 entry has been
            // written.
            while (input.Position < input.Length && !found)
            {
                FileStream output = null;
                try
                {
                    short entryType = reader.ReadInt16();
                    string entryName = reader.ReadString();
                    int entryLength = reader.ReadInt32();
                    if (entryType == 1)
                    {
                        string path = this.folder + entryName;
                        byte[] data = reader.ReadBytes(entryLength);
                        // The data has already been consumed at this point, so a rejected path
                        // throws only after the stream is past this entry.
                        if (!this.IsInFolder(path))
                        {
                            throw new IOException(path);
                        }
                        output = File.Create(path);
                        output.Write(data, 0, entryLength);
                        output.Close();
                        output.Dispose();
                        output = null;
                        found = true;
                    }
                    else
                    {
                        reader.ReadBytes(entryLength);
                    }
                }
                catch
                {
                    Console.WriteLine(TextCatalog.Get(0x6aa) + a);
                    ItemKind.Logger.Log(TextCatalog.Get(0x6d0) + a);
                    if (output != null)
                    {
                        output.Close();
                        output.Dispose();
                    }
                    this.HasErrors = true;
                }
            }
            reader.Close();
            reader.Dispose();
            input.Close();
            input.Dispose();
        }

        /// <summary>
        /// Walks the same entry layout as ExtractContentFile, but writes out only the type-2 entry
        /// whose name equals the manifest's preview file name. Type-1 entries have their data read
        /// and discarded.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ExtractPreviewFile(string a)
        {
            if (!a.EndsWith(AttributeNames.PackageExtension))
            {
                return;
            }
            FileStream input = new FileStream(a, FileMode.Open, FileAccess.Read);
            BigEndianBitConverter converter = new BigEndianBitConverter();
            EndianBinaryReader reader = new EndianBinaryReader(converter, input);
            short major = reader.ReadInt16();
            short minor = reader.ReadInt16();
            byte[] header = reader.ReadBytes(8);
            bool found = false;
            while (input.Position < input.Length && !found)
            {
                FileStream output = null;
                try
                {
                    string path;
                    byte[] data;
                    short entryType = reader.ReadInt16();
                    string name = reader.ReadString();
                    int length = reader.ReadInt32();
                    if (entryType == 1)
                    {
                        path = this.folder + name;
                        data = reader.ReadBytes(length);
                    }
                    if (entryType == 2)
                    {
                        data = reader.ReadBytes(length);
                        if (name == this.Manifest.PreviewFileName)
                        {
                            path = this.folder + name;
                            if (!this.IsInFolder(path))
                            {
                                throw new IOException(path);
                            }
                            // An existing file is never overwritten. Instead a free name is
                            // chosen, and the manifest is updated so that it points at the renamed
                            // file.
                            if (File.Exists(path))
                            {
                                name = this.GetFreeFileName(name);
                                this.Manifest.PreviewFileName = name;
                                path = this.folder + name;
                            }
                            output = File.Create(path);
                            output.Write(data, 0, length);
                            output.Close();
                            output.Dispose();
                            output = null;
                            found = true;
                        }
                    }
                }
                catch
                {
                    Console.WriteLine(TextCatalog.Get(0x716) + a);
                    if (output != null)
                    {
                        output.Close();
                        output.Dispose();
                    }
                    this.HasErrors = true;
                }
            }
            reader.Close();
            reader.Dispose();
            input.Close();
            input.Dispose();
        }

        /// <summary>
        /// Builds a manifest from a manifest node, with b as its folder. Attributes supply the
        /// preview file name, the pin, the title, the description and an alternate pin. Child nodes
        /// add file entries, group ids and link targets.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PackageManifest ReadManifest(XmlNode a, string b)
        {
            PackageManifest manifest = new PackageManifest();
            manifest.Folder = b;
            // Counts the alternate pin attribute plus each alternate group node. For example, an
            // alternate pin together with one alternate group gives 2, which marks the manifest as
            // having alternates. A single alternate group without the pin gives 1, which does not.
            int alternateCount = 0;
            foreach (XmlAttribute current in a.Attributes)
            {
                if (current.Name == AttributeNames.FileName)
                {
                    manifest.Folder = b;
                    manifest.PreviewFileName = current.Value;
                }
                if (current.Name == AttributeNames.Pin)
                {
                    manifest.Pin = current.Value;
                }
                if (current.Name == AttributeNames.Title)
                {
                    manifest.Title = current.Value;
                }
                if (current.Name == AttributeNames.Description)
                {
                    manifest.Description = current.Value;
                }
                if (current.Name == AttributeNames.AlternatePrefix + AttributeNames.Pin)
                {
                    alternateCount++;
                    manifest.AlternatePin = current.Value;
                }
            }
            foreach (XmlNode node in a.ChildNodes)
            {
                if (node.Name == AttributeNames.FileNode)
                {
                    FileEntry item = new FileEntry();
                    // The entry is added to the list before its attributes are read, so a file
                    // node with no matching attributes still leaves an entry with default values.
                    manifest.Files.Add(item);
                    foreach (XmlAttribute attribute in node.Attributes)
                    {
                        if (attribute.Name == AttributeNames.EntryName)
                        {
                            item.Name = attribute.Value;
                        }
                        if (attribute.Name == AttributeNames.Bounds)
                        {
                            // Rect.Parse expects the WPF comma-separated form "x,y,width,height"
                            // and throws on anything it cannot parse. That would abort the whole
                            // manifest read.
                            item.Bounds = Rect.Parse(attribute.Value);
                        }
                        if (attribute.Name == AttributeNames.Source)
                        {
                            item.Source = attribute.Value;
                        }
                    }
                }
                if (node.Name == AttributeNames.GroupNode)
                {
                    foreach (XmlAttribute attribute2 in node.Attributes)
                    {
                        if (attribute2.Name == AttributeNames.GroupId)
                        {
                            manifest.Groups.Add(attribute2.Value);
                        }
                    }
                }
                if (node.Name == AttributeNames.LinkNode)
                {
                    foreach (XmlAttribute attribute3 in node.Attributes)
                    {
                        if (attribute3.Name == AttributeNames.LinkTarget)
                        {
                            manifest.Links.Add(attribute3.Value);
                        }
                    }
                }
                if (node.Name == AttributeNames.AlternatePrefix + AttributeNames.GroupNode)
                {
                    alternateCount++;
                    foreach (XmlAttribute attribute4 in node.Attributes)
                    {
                        if (attribute4.Name == AttributeNames.GroupId)
                        {
                            // Alternate group ids go into the shared resource index rather than
                            // into this manifest, so they build up across every manifest read.
                            ItemKind.ResourceIndex.AlternateGroups.Add(attribute4.Value);
                        }
                    }
                }
            }
            if (alternateCount > 1)
            {
                manifest.HasAlternates = true;
            }
            return manifest;
        }

        /// <summary>
        /// Turns one section node into an ImageItem. Boxes, effects (any element whose name ends
        /// with the effect suffix), photo slides, frames and labels are appended in document order,
        /// and null results are dropped. The item is added to Sections even when it has no
        /// children.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ReadSection(XmlNode a)
        {
            ImageItem item = new ImageItem();
            foreach (XmlNode current in a.ChildNodes)
            {
                if (current.Name == AttributeNames.BoxNode)
                {
                    object obj2 = this.ReadBoxItem(current);
                    if (obj2 != null)
                    {
                        item.Children.Add(obj2);
                    }
                }
                if (current.Name.EndsWith(AttributeNames.EffectSuffix))
                {
                    object obj3 = this.ReadEffect(current);
                    if (obj3 != null)
                    {
                        item.Children.Add(obj3);
                    }
                }
                if (current.Name == AttributeNames.PhotoSlideNode)
                {
                    object obj4 = this.ReadPhotoSlide(current);
                    if (obj4 != null)
                    {
                        item.Children.Add(obj4);
                    }
                }
                if (current.Name == AttributeNames.FrameNode)
                {
                    object obj5 = this.ReadFrameItem(current);
                    if (obj5 != null)
                    {
                        item.Children.Add(obj5);
                    }
                }
                if (current.Name == AttributeNames.LabelNode)
                {
                    object obj6 = this.ReadLabelItem(current);
                    if (obj6 != null)
                    {
                        item.Children.Add(obj6);
                    }
                }
            }
            this.Sections.Add(item);
        }

        /// <summary>
        /// The box first reads its own node using the package path; the folder is set afterwards.
        /// Plain item nodes go to Items, while effects, photo slides, frames and labels go to
        /// Items2. Clock nodes configure the box's own timing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private BoxItem ReadBoxItem(XmlNode a)
        {
            BoxItem box = new BoxItem();
            box.ReadNode(a, this.packagePath);
            box.Folder = this.folder;
            foreach (XmlNode current in a.ChildNodes)
            {
                if (current.Name == AttributeNames.ItemNode)
                {
                    box.Items.Add(SlideLoader.ReadItem(current));
                }
                if (current.Name == AttributeNames.ClockNode)
                {
                    SlideLoader.ReadClock(box, current);
                }
                if (current.Name.EndsWith(AttributeNames.EffectSuffix))
                {
                    object obj2 = this.ReadEffect(current);
                    if (obj2 != null)
                    {
                        box.Items2.Add(obj2);
                    }
                }
                if (current.Name == AttributeNames.PhotoSlideNode)
                {
                    PhotoSlide photoSlide = this.ReadPhotoSlide(current);
                    if (photoSlide != null)
                    {
                        box.Items2.Add(photoSlide);
                    }
                }
                if (current.Name == AttributeNames.FrameNode)
                {
                    FrameItem frameItem = this.ReadFrameItem(current);
                    if (frameItem != null)
                    {
                        box.Items2.Add(frameItem);
                    }
                }
                if (current.Name == AttributeNames.LabelNode)
                {
                    LabelItem labelItem = this.ReadLabelItem(current);
                    if (labelItem != null)
                    {
                        box.Items2.Add(labelItem);
                    }
                }
            }
            return box;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private PhotoSlide ReadPhotoSlide(XmlNode a)
        {
            PhotoSlide photoSlide = new PhotoSlide();
            foreach (XmlNode current in a.ChildNodes)
            {
                if (current.Name == AttributeNames.ClockNode)
                {
                    SlideLoader.ReadClock(photoSlide, current);
                }
            }
            // Clock children are applied before the slide's own attributes are read from the node.
            photoSlide.ReadAttributes(a);
            return photoSlide;
        }

        /// <summary>
        /// Only clock children are read; no other attributes or children of the label node are
        /// used. The same applies to ReadFrameItem below.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private LabelItem ReadLabelItem(XmlNode a)
        {
            LabelItem labelItem = new LabelItem();
            foreach (XmlNode current in a.ChildNodes)
            {
                if (current.Name == AttributeNames.ClockNode)
                {
                    SlideLoader.ReadClock(labelItem, current);
                }
            }
            return labelItem;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private FrameItem ReadFrameItem(XmlNode a)
        {
            FrameItem frameItem = new FrameItem();
            foreach (XmlNode current in a.ChildNodes)
            {
                if (current.Name == AttributeNames.ClockNode)
                {
                    SlideLoader.ReadClock(frameItem, current);
                }
            }
            return frameItem;
        }

        /// <summary>
        /// The effect type is chosen from the element name itself. The caller drops a null result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private EffectHostBase ReadEffect(XmlNode a)
        {
            EffectHostBase effect = EffectHostBase.CreateByName(a.Name);
            foreach (XmlNode current in a.ChildNodes)
            {
                if (current.Name == AttributeNames.ClockNode)
                {
                    SlideLoader.ReadClock(effect, current);
                }
            }
            return effect;
        }

        /// <summary>
        /// Returns the time of the latest key frame, after refreshing the clock. A null clock, a
        /// repeating clock, or a clock with fewer than two key frames gives zero. For example, key
        /// frames at 0 s, 4 s and 2.5 s give 4 s.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private TimeSpan GetClockLength(PlaybackClock a)
        {
            TimeSpan zero = TimeSpan.Zero;
            if (a != null)
            {
                a.Refresh();
                // A repeating clock has no finite end, so it contributes nothing to the duration,
                // just like a clock with a single key frame.
                if (!(a.IsRepeating || ((a.KeyFrames == null) || (a.KeyFrames.Count < 2))))
                {
                    using (List<KeyFrame>.Enumerator enumerator = a.KeyFrames.GetEnumerator())
                    {
                        while (enumerator.MoveNext())
                        {
                            KeyFrame current = enumerator.Current;
                            if (zero < current.Time)
                            {
                                zero = current.Time;
                            }
                        }
                    }
                }
            }
            return zero;
        }

        /// <summary>
        /// Takes the maximum clock length over every child of every section. The children
        /// contribute boxes through their timeline, and photo slides, effects, labels and frames
        /// through their clock. For example, a section holding a box ending at 3 s and a label
        /// ending at 7 s gives 7 s.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private TimeSpan GetTotalDuration()
        {
            TimeSpan zero = TimeSpan.Zero;
            TimeSpan span2 = TimeSpan.Zero;
            using (List<ImageItem>.Enumerator enumerator = this.Sections.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    ImageItem current = enumerator.Current;
                    using (List<object>.Enumerator enumerator2 = current.Children.GetEnumerator())
                    {
                        while (enumerator2.MoveNext())
                        {
                            object objA = enumerator2.Current;
                            // Exact type checks are used here, so subclasses of these item types
                            // do not match. Effects are matched with an is check, which accepts
                            // any derived effect host.
                            if (objA.GetType() == typeof(BoxItem))
                            {
                                span2 = this.GetClockLength(((BoxItem) objA).Timeline);
                            }
                            if (objA.GetType() == typeof(PhotoSlide))
                            {
                                span2 = this.GetClockLength(((PhotoSlide) objA).Clock);
                            }
                            if (objA is EffectHostBase)
                            {
                                span2 = this.GetClockLength(((EffectHostBase) objA).Clock);
                            }
                            if (objA.GetType() == typeof(LabelItem))
                            {
                                span2 = this.GetClockLength(((LabelItem) objA).Clock);
                            }
                            if (objA.GetType() == typeof(FrameItem))
                            {
                                span2 = this.GetClockLength(((FrameItem) objA).Clock);
                            }
                            if (span2 > zero)
                            {
                                zero = span2;
                            }
                        }
                    }
                }
            }
            return zero;
        }

        /// <summary>
        /// Resolves both the folder (the current directory when the folder is null or empty) and
        /// the candidate to full paths. It then checks for a case-insensitive prefix match. For
        /// example, with folder C:\pkg\ and the name ..\x.txt, the candidate resolves to C:\x.txt,
        /// the check fails, and the caller throws.
        /// </summary>
        private bool IsInFolder(string path)
        {
            string root = Path.GetFullPath(string.IsNullOrEmpty(this.folder) ? "." : this.folder);
            // The trailing separator stops a sibling folder from matching. Without it, C:\pkg
            // would also match C:\pkg2\x.
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                root += Path.DirectorySeparatorChar;
            }
            return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Tries up to 100000 numbered candidates, each built from the counter formatted with a
        /// catalog format string plus a catalog suffix. It returns the first one not present in the
        /// folder. If every candidate exists, the last one is returned anyway.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GetFreeFileName(string a)
        {
            for (int i = 0; i < 0x186a0; i++)
            {
                a = i.ToString(TextCatalog.Get(0x73e)) + TextCatalog.Get(0x752);
                if (File.Exists(this.folder + a))
                {
                    continue;
                }
                return a;
            }
            return a;
        }
    }
}
