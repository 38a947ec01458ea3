/*
 * Exports a set of clusters to one binary archive. The constructor first writes an indented XML
 * document to a fixed path built from SecondaryLabel and ContentFile, then packs that XML and a
 * list of other files into the archive path it was given. The XML holds a timing header, a section
 * describing the current playhead's file, and one element per cluster not marked active, all
 * written through the shared writer field. The archive is big-endian: a short header, then one
 * record for the XML and one record per entry in copiedPaths, each named by the entry at the same
 * position in declaredNames. The XML must be closed before archiving because the archive step
 * reopens it from disk.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using MiscUtil.Conversion;
using MiscUtil.IO;

namespace ReportExport
{
    internal partial class ClusterExporter
    {
        /// <summary>
        /// Shared by every XML-writing method. It is created and closed inside the constructor, so
        /// those methods can only run between Create and Close.
        /// </summary>
        private XmlWriter writer;

        /// <summary>
        /// Does all the work on construction. Parameter a is the archive path, and ArchiveExtension
        /// is appended only when a does not already end with it, so "out" gains the extension while
        /// a path already ending in it is kept as is.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ClusterExporter(List<TaskScheduling.ImageItem> clusters, string a)
        {
            // Both lists start empty for each export and are read together by position when the
            // archive is written.
            copiedPaths = new List<string>();
            declaredNames = new List<string>();
            string b = App.Tree.ItemKind.SecondaryLabel + App.Strings.AttributeNames.ContentFile;
            var e = new XmlWriterSettings();
            e.Indent = true;
            e.IndentChars = "\t";
            // The XML target is the same path that the archive methods later reopen to copy the
            // document in.
            writer = XmlWriter.Create(b, e);
            writer.WriteStartElement(App.Strings.AttributeNames.Root);
            // Sections are written in this fixed order inside the root: timing header, file
            // section, then clusters.
            WriteHeader();
            WriteFilesSection();

            foreach (var n in clusters)
                WriteCluster(n);

            writer.WriteEndElement();
            // Closing here flushes the XML to disk; WriteArchive reads the file's length and
            // bytes, so archiving before this point would copy an incomplete document.
            writer.Close();

            if (!a.EndsWith(App.Strings.AttributeNames.ArchiveExtension))
                a += App.Strings.AttributeNames.ArchiveExtension;
            WriteArchive(a);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void WriteFilesSection()
        {
            // Writes nothing when there is no playhead, its file name is null or empty, the file
            // is not found at Folder followed by FileName, or it has no entries. With Entries
            // empty, the section is skipped even if tags or links are present.
            if (App.Tree.ItemKind.CurrentPlayhead == null || App.Tree.ItemKind.CurrentPlayhead.FileName == null ||
                App.Tree.ItemKind.CurrentPlayhead.FileName == "")
                return;

            if (!File.Exists(App.Tree.ItemKind.CurrentPlayhead.Folder + App.Tree.ItemKind.CurrentPlayhead.FileName) || App.Tree.ItemKind.CurrentPlayhead.Entries == null ||
                App.Tree.ItemKind.CurrentPlayhead.Entries.Count < 1)
                return;

            writer.WriteStartElement(App.Strings.AttributeNames.Resource);

            string a = ResolveAssetPath(App.Tree.ItemKind.CurrentPlayhead.Folder, App.Tree.ItemKind.CurrentPlayhead.FileName);
            writer.WriteAttributeString(App.Strings.AttributeNames.Path, a);
            // Each optional attribute is written only when its text is non-null; an empty string
            // still produces an empty attribute.
            if (App.Tree.ItemKind.CurrentPlayhead.EllipsisText != null)
                writer.WriteAttributeString(App.Strings.AttributeNames.Ellipsis, App.Tree.ItemKind.CurrentPlayhead.EllipsisText);
            if (App.Tree.ItemKind.CurrentPlayhead.PinText != null)
                writer.WriteAttributeString(App.Strings.AttributeNames.Pin, App.Tree.ItemKind.CurrentPlayhead.PinText);
            if (App.Tree.ItemKind.CurrentPlayhead.Caption != null)
                writer.WriteAttributeString(App.Strings.AttributeNames.Caption, App.Tree.ItemKind.CurrentPlayhead.Caption);
            if (App.Tree.ItemKind.CurrentPlayhead.Description != null)
                writer.WriteAttributeString(App.Strings.AttributeNames.Description, App.Tree.ItemKind.CurrentPlayhead.Description);
            // The attribute name is Alternate and Pin joined, so it stays distinct from the plain
            // Pin attribute.
            if (App.Tree.ItemKind.CurrentPlayhead.AlternatePin != null)
                writer.WriteAttributeString(App.Strings.AttributeNames.Alternate + App.Strings.AttributeNames.Pin, App.Tree.ItemKind.CurrentPlayhead.AlternatePin);

            if (App.Tree.ItemKind.CurrentPlayhead.Tags.Count > 0)
            {
                foreach (var b in App.Tree.ItemKind.CurrentPlayhead.Tags)
                {
                    // Null or empty tags are skipped rather than written as empty values.
                    if (b == null || b == "") continue;
                    writer.WriteStartElement(App.Strings.AttributeNames.Tag);
                    writer.WriteAttributeString(App.Strings.AttributeNames.Value, b);
                    writer.WriteEndElement();
                }
            }

            if (App.Tree.ItemKind.CurrentPlayhead.Entries.Count > 0)
            {
                foreach (var e in App.Tree.ItemKind.CurrentPlayhead.Entries)
                {
                    if (e == null || e == "") continue;
                    writer.WriteStartElement(App.Strings.AttributeNames.Entry);
                    writer.WriteAttributeString(App.Strings.AttributeNames.Name, e);
                    writer.WriteEndElement();
                }
            }

            if (App.Tree.ItemKind.CurrentPlayhead.AlternateEntries.Count > 0)
            {
                foreach (var e in App.Tree.ItemKind.CurrentPlayhead.AlternateEntries)
                {
                    if (e == null || e == "") continue;
                    // Alternate entries use an element name formed by joining Alternate and Entry,
                    // which keeps them apart from plain entries in the same section.
                    writer.WriteStartElement(App.Strings.AttributeNames.Alternate + App.Strings.AttributeNames.Entry);
                    writer.WriteAttributeString(App.Strings.AttributeNames.Name, e);
                    writer.WriteEndElement();
                }
            }

            if (App.Tree.ItemKind.CurrentPlayhead.Links.Count > 0)
            {
                foreach (var n in App.Tree.ItemKind.CurrentPlayhead.Links)
                {
                    // A link is written only when both label and target are non-empty; Number is
                    // written as its ToString text.
                    if (n.Label == null || n.Label == "" || n.Target == null || n.Target == "") continue;
                    writer.WriteStartElement(App.Strings.AttributeNames.Link);
                    writer.WriteAttributeString(App.Strings.AttributeNames.Target, n.Target);
                    writer.WriteAttributeString(App.Strings.AttributeNames.Number, n.Number.ToString());
                    writer.WriteAttributeString(App.Strings.AttributeNames.Label, n.Label);
                    writer.WriteEndElement();
                }
            }
            writer.WriteEndElement();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void WriteHeader()
        {
            // With no timing object, the header is omitted entirely.
            if (App.Tree.ItemKind.Time == null) return;
            writer.WriteStartElement(App.Strings.AttributeNames.Timing);
            writer.WriteAttributeString(App.Strings.AttributeNames.Number, App.Tree.ItemKind.Time.Number.ToString());

            // Reverse writes Mode as the Value string and Forward writes it as the Default string;
            // any other direction writes no Mode attribute.
            if (App.Tree.ItemKind.Time.Mode == Exporting.ExportMode.Direction.Reverse)
                writer.WriteAttributeString(App.Strings.AttributeNames.Mode, App.Strings.AttributeNames.Value);
            else if (App.Tree.ItemKind.Time.Mode == Exporting.ExportMode.Direction.Forward)
                writer.WriteAttributeString(App.Strings.AttributeNames.Mode, App.Strings.AttributeNames.Default);

            // Details is nested inside Timing, so the two end calls close Details first and then
            // Timing.
            writer.WriteStartElement(App.Strings.AttributeNames.Details);
            writer.WriteAttributeString(App.Strings.AttributeNames.Start, App.Tree.ItemKind.Time.StartText);
            writer.WriteAttributeString(App.Strings.AttributeNames.End, App.Tree.ItemKind.Time.EndText);
            writer.WriteAttributeString(App.Strings.AttributeNames.Format, App.Tree.ItemKind.Time.Format);
            writer.WriteEndElement();
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes the same record sequence as WriteArchive, but the second header short is 4
        /// instead of 6, names are stored as a short length followed by one byte per character, and
        /// lengths are 64-bit.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void WriteArchiveWithFileList(string a)
        {
            var b = App.Tree.ItemKind.SecondaryLabel + App.Strings.AttributeNames.ContentFile;
            var e = File.Create(a);
            var n = new BigEndianBitConverter();
            var o = new EndianBinaryWriter(n, e);
            // The header is two big-endian shorts, 1 and 4, followed by eight zero bytes.
            short q = 1, r = 4;
            var s = new byte[8];
            o.Write(q);
            o.Write(r);
            o.Write(s);
            // Record type 1 marks the XML document; the copied files below use type 2.
            o.Write((short) 1);
            var t = 0;
            var u = (short) App.Strings.AttributeNames.ContentFile.Length;
            var v = new byte[u];
            o.Write(u);
            // Each char is cast to byte, keeping only its low 8 bits, so the byte count equals the
            // char count. For a 10-character name, the record holds the short 10 followed by 10
            // bytes.
            foreach (var w in App.Strings.AttributeNames.ContentFile)
            {
                var x = (byte) w;
                v[t++] = x;
            }
            o.Write(v);

            var y = new FileStream(b, FileMode.Open, FileAccess.Read);
            var z = y.Length;
            // z is a long, so this length takes eight bytes, unlike the four-byte int length in
            // WriteArchive.
            o.Write(z);
            var aa = new byte[y.Length];
            // The whole XML file is read in one call into a buffer sized to its length.
            var ab = y.Read(aa, 0, (int) y.Length);
            o.Write(aa);
            y.Close();
            var ac = 0;

            foreach (var ad in copiedPaths)
            {
                // t is reset so that each name fills its byte buffer from index 0.
                t = 0;
                try
                {
                    var fi = new FileInfo(ad);
                    // When the stored path does not exist, only its file-name part is tried, and
                    // File.OpenRead resolves that against the current directory.
                    if (File.Exists(ad))
                        y = File.OpenRead(ad);
                    else
                        y = File.OpenRead(fi.Name);
                    o.Write((short) 2);
                    u = (short) declaredNames[ac].Length;
                    o.Write(u);
                    v = new byte[u];
                    foreach (char w in declaredNames[ac])
                    {
                        var ae = (byte) w;
                        v[t++] = ae;
                    }
                    o.Write(v);
                    z = y.Length;
                    o.Write(z);
                    aa = new byte[200000];
                    // Copies in chunks of at most 200000 bytes; a 450000-byte file is written as
                    // 200000, 200000 and 50000.
                    while (y.Position < y.Length)
                    {
                        ab = y.Read(aa, 0, 200000);
                        o.Write(aa, 0, ab);
                    }
                    y.Close();
                }
                catch{}

                // ac advances even after a caught failure, which keeps each path paired with the
                // name at the same index.
                ac++;
            }
            e.Close();
        }

        /// <summary>
        /// Writes the archive the constructor uses: header shorts 1 and 6, eight zero bytes, then
        /// the XML record and one record per copied file.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void WriteArchive(string a)
        {
            var b = App.Tree.ItemKind.SecondaryLabel + App.Strings.AttributeNames.ContentFile;
            var e = File.Create(a);
            var n = new BigEndianBitConverter();
            var o = new EndianBinaryWriter(n, e);
            short q = 1, r = 6;
            var s = new byte[8];
            o.Write(q);
            o.Write(r);
            o.Write(s);
            o.Write((short) 1);
            // Names go through the writer's string overload, which applies its own length prefix
            // and encoding instead of the manual short-plus-bytes form.
            o.Write(App.Strings.AttributeNames.ContentFile);
            var t = new FileStream(b, FileMode.Open, FileAccess.Read);
            // Lengths in this layout are 32-bit ints.
            var u = (int) t.Length;
            o.Write(u);
            var v = new byte[t.Length];
            var w = t.Read(v, 0, (int) t.Length);
            o.Write(v);
            t.Close();
            var x = 0;

            foreach (var y in copiedPaths)
            {
                try
                {
                    var fi = new FileInfo(y);
                    // Falls back to the bare file name when the full path is missing.
                    if (File.Exists(y))
                        t = File.OpenRead(y);
                    else
                        t = File.OpenRead(fi.Name);
                    // The file is opened before this marker is written, so a file that cannot be
                    // opened leaves no record, and the empty catch moves on to the next path.
                    o.Write((short) 2);
                    o.Write(declaredNames[x]);
                    u = (int) t.Length;
                    o.Write(u);
                    var z = new byte[200000];
                    while (t.Position < t.Length)
                    {
                        var aa = t.Read(z, 0, 200000);
                        o.Write(z, 0, aa);
                    }
                    t.Close();
                }
                catch { }
                // The index advances whether or not the copy succeeded, keeping paths and names
                // aligned.
                x++;
            }
            e.Close();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void WriteCluster(TaskScheduling.ImageItem a)
        {
            // Clusters whose IsActive is true are left out of the XML.
            if (a.IsActive) return;
            writer.WriteStartElement(App.Strings.AttributeNames.Cluster);
            writer.WriteAttributeString(App.Strings.AttributeNames.Key, a.Key);

            WriteState(a.State);

            foreach (var b in a.Children)
            {
                // Matching uses the exact runtime type, so subclasses of these types and children
                // of any other type are skipped, and at most one branch runs per child.
                if (b.GetType() == typeof(MediaViewer.BoxItem))
                    WriteReportItem((MediaViewer.BoxItem) b);
                if (b.GetType() == typeof(PhotoSlideshow.PhotoSlide))
                    WritePhotoSlide((PhotoSlideshow.PhotoSlide) b);
                if (b.GetType() == typeof(FrameItems.FrameItem))
                    WriteGroup((FrameItems.FrameItem) b);
                if (b.GetType() == typeof(LabelItems.LabelItem))
                    WriteShapeRoot((LabelItems.LabelItem) b);
                if (b.GetType() == typeof(AnimatedLayout.EffectHostBase))
                    WriteEffectHost((AnimatedLayout.EffectHostBase) b);
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Paths of files to embed in the archive; the stored name for copiedPaths[i] is
        /// declaredNames[i].
        /// </summary>
        private List<string> copiedPaths;
        private List<string> declaredNames;
    }
}
