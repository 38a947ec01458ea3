/*
 * Turns a package file into a list of column models. It unpacks the package's entries into a work
 * folder, loads the XML manifest found there, and builds one ColumnItem per Column element, filled
 * with typed child items. Both constructors run Load at once, so Entries is already filled, or
 * left empty on failure, when construction returns. Load calls ExtractPackage, which places each
 * entry through ResolveEntryPath, and then hands every column to ReadColumn, which sends each
 * child to a Read method; ReadGroup recurses for nested groups. The editMode flag is fixed at
 * construction and picks, at every level, between item types that keep raw animation and
 * storyboard nodes and types whose animations, storyboards and triggers are built while loading.
 */
namespace PackageManifests
{
    class ManifestLoader
    {
        /// <summary>
        /// One ColumnItem per Column element of the manifest, in document order. Load replaces it
        /// with a new empty list before any check, so it is never null after construction, and it
        /// stays empty when the file is missing, extraction fails or the manifest cannot be loaded.
        /// </summary>
        public System.Collections.Generic.List<Rendering.Models.ColumnItem> Entries;

        /// <summary>
        /// File name of the package without its extension. It becomes each column's Label and is
        /// set only when the package file exists.
        /// </summary>
        string packageName;
        /// <summary>
        /// Full package path as given to Load. It becomes each column's Key and is the base handed
        /// to every ReadSchedule call, whereas transitions are read against workFolder instead.
        /// </summary>
        string packagePath;

        /// <summary>
        /// When true, the readers create the editing item types and store animation, storyboard and
        /// trigger XML nodes unparsed; when false, they create the other type in each pair and
        /// parse those nodes immediately.
        /// </summary>
        bool editMode = false;

        /// <summary>
        /// Prefix to which entry names and the manifest file name are joined by plain string
        /// concatenation, so it needs a trailing separator. For example, a work folder of C:\w\ and
        /// an entry a.png give C:\w\a.png, while C:\w gives C:\wa.png.
        /// </summary>
        string workFolder;

        /// <summary>
        /// Sets the work folder and mode before calling Load, because Load and every reader depend
        /// on both values.
        /// </summary>
        public ManifestLoader(string packagePath, string workFolder, bool editMode)
        {
            this.editMode = false;
            this.workFolder = workFolder;
            this.editMode = editMode;
            Load(packagePath);

        }
        /// <summary>
        /// Leaves editMode false, so the loaded items are the non-editing types with animations and
        /// storyboards built during the load.
        /// </summary>
        public ManifestLoader(string packagePath, string workFolder)
        {
            editMode = false;
            this.workFolder = workFolder;
            Load(packagePath);
        }

        /// <summary>
        /// Runs the whole load in three stages: extract the package, parse the manifest, read each
        /// column. A failure in the first two stages leaves Entries empty. A failure while reading
        /// columns keeps the columns finished so far.
        /// </summary>
        void Load(string path)
        {
            Entries = new System.Collections.Generic.List<Rendering.Models.ColumnItem>();

            // A missing package is not an error. Entries stays empty and packagePath and
            // packageName keep their previous values.
            if (!System.IO.File.Exists(path))
                return;

            packagePath = path;

            var name = System.IO.Path.GetFileNameWithoutExtension(path);
            packageName = name;

            // Extraction errors are written to the console with a catalog prefix, and loading
            // stops before the manifest is read. Any files written before the failure remain in
            // the work folder.
            try
            {
                ExtractPackage(path);
            }
            catch (System.Exception ex)
            {
                System.Console.WriteLine(Strings2.TextCatalog.Get(1586) + ex.Message);
                return;
            }

            // Manifest load errors are swallowed without any output, leaving Entries empty.
            System.Xml.XmlDocument manifest = null;
            try
            {
                manifest = new System.Xml.XmlDocument();
                // With no resolver, loading does not fetch external resources that the manifest
                // refers to, such as a DTD.
                manifest.XmlResolver = null;
                // The manifest is always read from the work folder, so a package that
                // ExtractPackage did not unpack still loads whatever manifest is already in that
                // folder.
                manifest.Load(workFolder + App.Strings.AttributeNames.ManifestFile);
            }
            catch { return; }
            // The second top-level node is used as the manifest root, which skips a leading node
            // such as the XML declaration. If there is no second node, root is null and the loop
            // below throws, and that exception is caught and logged.
            var root = manifest.FirstChild;
            root = root.NextSibling;

            // One try covers all the columns. An exception in any column stops the remaining
            // columns, but the columns already added to Entries stay.
            try
            {
                foreach (System.Xml.XmlNode child in root.ChildNodes)
                {
                    // Only children named Column become entries. Any other top-level child is
                    // ignored.
                    if (child.Name == App.Strings.AttributeNames.Column)
                    {
                        ReadColumn(child);
                    }
                }
            }
            catch (System.Exception ex)
            {
                System.Console.WriteLine(Strings2.TextCatalog.Get(1586) + ex.Message);
            }

        }

        /// <summary>
        /// Unpacks a big-endian binary package. The file starts with a fixed header, followed by a
        /// run of entries, each made of a kind, a name, a byte length and the data. Exceptions are
        /// not caught here and reach Load's handler.
        /// </summary>
        void ExtractPackage(string path)
        {
            // Only files with the package extension are unpacked. For any other path the method
            // does nothing, and Load goes on to the existing manifest.
            if (path.EndsWith(App.Strings.AttributeNames.PackageExtension))
            {
                var stream = new System.IO.FileStream(path, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                // Every multi-byte number is read most-significant byte first. For example, the
                // bytes 00 01 read as the short value 1, and 00 00 01 00 read as the int 256.
                var converter = new MiscUtil.Conversion.BigEndianBitConverter();
                var reader = new MiscUtil.IO.EndianBinaryReader(converter, stream);
                try
                {

                // The header takes 2 + 2 + 8 = 12 bytes. These three values are read only to move
                // the stream past the header, so the first entry starts at offset 12.
                short version = reader.ReadInt16();
                short flags = reader.ReadInt16();
                byte[] reserved = reader.ReadBytes(8);
                // Loops until the stream position reaches its length. A truncated entry makes a
                // read throw, which ends the extraction through Load's catch.
                while (stream.Position < stream.Length)
                {
                    short kind = reader.ReadInt16();
                    // The entry name is a string in the reader's own encoding. It is joined to the
                    // work folder, so it may contain subfolders.
                    string entryName = reader.ReadString();
                    // A negative length makes ReadBytes throw, which stops the extraction.
                    int length = reader.ReadInt32();
                    // Kind 1 and kind 2 are handled the same way: the entry's data is written to a
                    // file under the work folder.
                    if (kind == 1)
                    {
                        var target = ResolveEntryPath(entryName);
                        // The data is read before the target is checked, so the bytes of a
                        // rejected entry are still consumed and the next entry header is read from
                        // the correct position.
                        var data = reader.ReadBytes(length);
                        if (target != null)
                        {
                            // Creates any subfolders named in the entry path before the file is
                            // created, so nested entries such as img\a.png can be written.
                            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(target)));
                            // File.Create overwrites an existing file, so a later entry with the
                            // same name replaces an earlier one.
                            var output = System.IO.File.Create(target);
                            output.Write(data, 0, length);
                            output.Close();
                            output.Dispose();
                        }
                    }
                    if (kind == 2)
                    {
                        // Same handling as kind 1: resolve the path, consume the data, and write
                        // it only when the path was accepted.
                        var target = ResolveEntryPath(entryName);
                        var data = reader.ReadBytes(length);
                        if (target != null)
                        {
                            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(target)));
                            var output = System.IO.File.Create(target);
                            output.Write(data, 0, length);
                            output.Close();
                            output.Dispose();
                        }
                    }
                }
                }
                finally
                {
                    // Runs even when an entry fails, so the package file handle is released before
                    // the exception reaches Load.
                    reader.Close();
                    reader.Dispose();
                    stream.Close();
                    stream.Dispose();
                }
            }
        }

        /// <summary>
        /// Returns the path to write an entry to, or null when the entry's full path does not lie
        /// strictly inside the work folder. Both paths are normalized with GetFullPath before they
        /// are compared.
        /// </summary>
        private string ResolveEntryPath(string entryName)
        {
            // An empty work folder is taken as the current directory, written with a trailing
            // separator so the prefix test compares whole folder names.
            var baseFull = System.IO.Path.GetFullPath(string.IsNullOrEmpty(workFolder) ? "." + System.IO.Path.DirectorySeparatorChar : workFolder);
            // The concatenated, unnormalized path is what gets returned. The normalized form below
            // is used only for the check.
            var target = workFolder + entryName;
            var targetFull = System.IO.Path.GetFullPath(target);
            // For example, with a base of C:\w\, the entry img\a.png resolves to C:\w\img\a.png
            // and is accepted, ..\x.txt resolves to C:\x.txt and is rejected, and an empty name
            // resolves to the base itself, which is not longer than the base and so is rejected.
            // The comparison ignores case.
            if (targetFull.Length <= baseFull.Length || !targetFull.StartsWith(baseFull, System.StringComparison.OrdinalIgnoreCase))
                return null;
            return target;
        }
        /// <summary>
        /// Builds one column from a Column element and appends it to Entries only after every child
        /// has been read. An exception thrown by a child reader therefore loses the whole column.
        /// </summary>
        void ReadColumn(System.Xml.XmlNode node)
        {
            // Key, Title and Label come from the loader's shared state, so every column of one
            // package gets the same three values.
            var column = new Rendering.Models.ColumnItem();
            column.Key = packagePath;
            column.Title = workFolder;
            column.Label = packageName;

            // The Name attribute becomes the Description. Other attributes of the column are
            // ignored.
            foreach (System.Xml.XmlAttribute attribute in node.Attributes)
            {
                if (attribute.Name == App.Strings.AttributeNames.Name)
                {
                    column.Description = attribute.Value;
                }
            }

            // Each child is tested against every name in turn rather than an else-if chain, and an
            // unrecognized child is skipped. At column level, Path children are not recognized,
            // while Layout, Audio and Media are recognized here but not inside groups.
            foreach (System.Xml.XmlNode child in node.ChildNodes)
            {
                if (child.Name == App.Strings.AttributeNames.Photo)
                {
                    // Both branches call the same reader, since each reader's parameter type
                    // accepts both item types, and only the object created differs.
                    if (editMode)
                    {
                        var photo = new Handles.PhotoItem();
                        var read = ReadPhoto(child, photo);
                        // Among the readers used here, only ReadPhoto can return false. It does so
                        // when the photo has no file or when reading it throws, and then the item
                        // is left out.
                        if (read)
                        {
                            column.Children.Add(photo);
                        }
                    }
                    else
                    {
                        var bitmap = new Bitmaps.BitmapItem();
                        var read = ReadPhoto(child, bitmap);
                        if (read)
                        {
                            column.Children.Add(bitmap);
                        }
                    }
                }

                // Overlays follow the same pattern. ReadOverlay returns true whenever it
                // completes, so the item is always added unless an exception leaves the column.
                if (child.Name == App.Strings.AttributeNames.Overlay)
                {
                    if (editMode)
                    {
                        var overlay = new Overlays.OverlayItem();
                        var read = ReadOverlay(child, overlay);
                        if (read)
                        {
                            column.Children.Add(overlay);
                        }
                    }
                    else
                    {
                        var entry = new ShapeEntries.FourthGroupEntry();
                        var read = ReadOverlay(child, entry);
                        if (read)
                        {
                            column.Children.Add(entry);
                        }
                    }
                }

                // Groups are read recursively through ReadGroup, which can contain further groups.
                if (child.Name == App.Strings.AttributeNames.Group)
                {
                    if (editMode)
                    {
                        var group = new Disposables.ItemGroup();
                        var read = ReadGroup(child, group);
                        if (read)
                        {
                            column.Children.Add(group);
                        }
                    }
                    else
                    {
                        var album = new Albums.PhotoAlbum();
                        var read = ReadGroup(child, album);
                        if (read)
                        {
                            column.Children.Add(album);
                        }
                    }
                }


                if (child.Name == App.Strings.AttributeNames.Element)
                {
                    if (editMode)
                    {
                        var element = new Markers.ElementItem();
                        var read = ReadElement(child, element);
                        if (read)
                        {
                            column.Children.Add(element);
                        }
                    }
                    else
                    {
                        var entry = new TextEntries.FifthGroupEntry();
                        var read = ReadElement(child, entry);
                        if (read)
                        {
                            column.Children.Add(entry);
                        }
                    }
                }

                // Layout, audio and media items have a single type each, whatever editMode is.
                if (child.Name == App.Strings.AttributeNames.Layout)
                {
                    var layout = new LayoutItems.LayoutItem();
                    var read = ReadLayout(child, layout);
                    if (read)
                    {
                        column.Children.Add(layout);
                    }
                }
                if (child.Name == App.Strings.AttributeNames.Audio)
                {
                    var audio = new AudioItems.AudioItem();
                    var read = ReadAudio(child, audio);
                    if (read)
                    {
                        column.Children.Add(audio);
                    }
                }
                // This PhotoItem belongs to the Media namespace, not the Handles one, and is
                // filled by ReadMedia.
                if (child.Name == App.Strings.AttributeNames.Media)
                {
                    var media = new Media.PhotoItem();
                    var read = ReadMedia(child, media);
                    if (read)
                    {
                        column.Children.Add(media);
                    }
                }
            }

            Entries.Add(column);
        }

        /// <summary>
        /// Fills a group from its attributes, then from its children, recursing for nested groups.
        /// It returns true whenever it completes. Parsing errors such as a bad Bounds or boolean
        /// value are not caught and propagate to Load, ending the current column.
        /// </summary>
        bool ReadGroup(System.Xml.XmlNode node, Disposables.ItemGroup group)
        {
            foreach (System.Xml.XmlAttribute attribute in node.Attributes)
            {
                if (attribute.Name == App.Strings.AttributeNames.Ellipsis)
                {
                    group.Ellipsis = attribute.Value;
                }
                if (attribute.Name == App.Strings.AttributeNames.Name)
                {
                    group.Name = attribute.Value;
                }
                if (attribute.Name == App.Strings.AttributeNames.Id)
                {
                    group.Id = attribute.Value;
                }
                // Rect.Parse expects x,y,width,height, for example 10,20,300,200, and throws on
                // any other format.
                if (attribute.Name == App.Strings.AttributeNames.Bounds)
                {
                    group.Bounds = System.Windows.Rect.Parse(attribute.Value);
                }
                if (attribute.Name == App.Strings.AttributeNames.Background)
                {
                    group.Background = AnimationTimelines.LayoutHelper.ParseBrush(attribute.Value);
                }
                if (attribute.Name == App.Strings.AttributeNames.Opacity)
                {
                    group.Opacity = AnimationTimelines.LayoutHelper.ParseDouble(attribute.Value);
                }
                if (attribute.Name == App.Strings.AttributeNames.Padding)
                {
                    group.Padding = AnimationTimelines.LayoutHelper.ParseThickness(attribute.Value);
                }
                // The attribute name is built from two parts, so the transition duration is
                // matched by the joined name.
                if (attribute.Name == App.Strings.AttributeNames.Transition + App.Strings.AttributeNames.DurationSuffix)
                {
                    group.TransitionDuration = AnimationTimelines.LayoutHelper.ParseDouble(attribute.Value);
                }
                if (attribute.Name == App.Strings.AttributeNames.Visible)
                {
                    // Convert.ToBoolean accepts True or False in any letter case and throws on any
                    // other text.
                    group.Visible = System.Convert.ToBoolean(attribute.Value);
                }
                if (attribute.Name == App.Strings.AttributeNames.Corner + App.Strings.AttributeNames.RadiusSuffix)
                {
                    group.CornerRadius = AnimationTimelines.LayoutHelper.ParseDouble(attribute.Value);
                }
                if (attribute.Name == App.Strings.AttributeNames.Spacing)
                {
                    group.Spacing = AnimationTimelines.LayoutHelper.ParseDouble(attribute.Value);
                }

                // A value that matches none of the three arrangement names leaves Mode at its
                // previous value.
                if (attribute.Name == App.Strings.AttributeNames.Arrangement)
                {
                    if (attribute.Value == App.Strings.AttributeNames.HorizontalArrangement)
                    {
                        group.Mode = Disposables.ItemGroup.LayoutMode.Horizontal;
                    }

                    if (attribute.Value == App.Strings.AttributeNames.VerticalArrangement)
                    {
                        group.Mode = Disposables.ItemGroup.LayoutMode.Vertical;
                    }

                    if (attribute.Value == App.Strings.AttributeNames.WriterArrangement)
                    {
                        group.Mode = Disposables.ItemGroup.LayoutMode.Writer;
                    }
                }

                // Source is stored together with the work folder, so the group can resolve the
                // source relative to where the package was unpacked.
                if (attribute.Name == App.Strings.AttributeNames.Source)
                {
                    group.SourceFolder = workFolder;
                    group.Source = attribute.Value;
                }

            }

            foreach (System.Xml.XmlNode child in node.ChildNodes)
            {
                // Effect and Border children are kept as raw XML strings in document order, and
                // every occurrence is added.
                if (child.Name == App.Strings.AttributeNames.Effect)
                {
                    group.Decorations.Add(child.OuterXml);
                }

                if (child.Name == App.Strings.AttributeNames.Border)
                {
                    group.Decorations.Add(child.OuterXml);
                }

                if (child.Name == App.Strings.AttributeNames.Photo)
                {
                    if (editMode)
                    {
                        var photo = new Handles.PhotoItem();
                        var read = ReadPhoto(child, photo);
                        if (read)
                        {
                            group.Items.Add(photo);
                        }
                    }
                    else
                    {
                        var bitmap = new Bitmaps.BitmapItem();
                        var read = ReadPhoto(child, bitmap);
                        if (read)
                        {
                            group.Items.Add(bitmap);
                        }
                    }
                }

                if (child.Name == App.Strings.AttributeNames.Overlay)
                {
                    if (editMode)
                    {
                        var overlay = new Overlays.OverlayItem();
                        var read = ReadOverlay(child, overlay);
                        if (read)
                        {
                            group.Items.Add(overlay);
                        }
                    }
                    else
                    {
                        var entry = new ShapeEntries.FourthGroupEntry();
                        var read = ReadOverlay(child, entry);
                        if (read)
                        {
                            group.Items.Add(entry);
                        }
                    }
                }

                if (child.Name == App.Strings.AttributeNames.Element)
                {
                    if (editMode)
                    {
                        var element = new Markers.ElementItem();
                        var read = ReadElement(child, element);
                        if (read)
                        {
                            group.Items.Add(element);
                        }
                    }
                    else
                    {
                        var entry = new TextEntries.FifthGroupEntry();
                        var read = ReadElement(child, entry);
                        if (read)
                        {
                            group.Items.Add(entry);
                        }
                    }
                }

                // Path children are recognized only inside groups, and ReadPath accepts both path
                // types.
                if (child.Name == App.Strings.AttributeNames.Path)
                {
                    if (editMode)
                    {
                        var path = new PathElements.PathElement();
                        var read = ReadPath(child, path);
                        if (read)
                        {
                            group.Items.Add(path);
                        }
                    }
                    else
                    {
                        var pathNode = new PathEditor.PathNode();
                        var read = ReadPath(child, pathNode);
                        if (read)
                        {
                            group.Items.Add(pathNode);
                        }
                    }
                }
                // Nested groups recurse with the same editMode, so the choice of types holds at
                // every depth.
                if (child.Name == App.Strings.AttributeNames.Group)
                {
                    if (editMode)
                    {
                        var inner = new Disposables.ItemGroup();
                        var read = ReadGroup(child, inner);
                        if (inner != null)
                        {
                            group.Items.Add(inner);
                        }
                    }
                    else
                    {
                        var album = new Albums.PhotoAlbum();
                        var read = ReadGroup(child, album);
                        if (read)
                        {
                            group.Items.Add(album);
                        }
                    }

                }
                // Any child whose name ends with the animation suffix counts as an animation. Edit
                // mode stores the node itself, while the other mode builds an animation object and
                // keeps it only when it is non-null.
                if (child.Name.EndsWith(App.Strings.AttributeNames.AnimationSuffix))
                {
                    if (editMode)
                    {
                        group.AnimationNodes.Add(child);
                    }
                    else
                    {
                        var animation = CreateAnimation(child, group);
                        if (animation != null)
                        {
                            group.Animations.Add(animation);
                        }
                    }
                }
                // Schedules are read relative to the package path, whereas transitions below are
                // read relative to the work folder.
                if (child.Name == App.Strings.AttributeNames.Schedule)
                {
                    group.Schedule = Slides.SlideLoader.ReadSchedule(child, packagePath);
                }
                if (child.Name == App.Strings.AttributeNames.Transition)
                {
                    group.Transition = Slides.SlideLoader.ReadTransition(child, workFolder);
                }

            }

            return true;
        }

        /// <summary>
        /// Fills a photo from its children first and then from its attributes. It returns false, so
        /// that the caller drops the photo, when no File attribute sets the file or when any step
        /// throws. Unlike the other readers, a bad value here drops only this photo and not the
        /// whole column.
        /// </summary>
        bool ReadPhoto(System.Xml.XmlNode node, Handles.PhotoItem photo)
        {
            try
            {
                // The work folder is stored so the photo's file name can later be resolved against
                // the unpacked package.
                photo.Folder = workFolder;
                // Border and Effect each keep only the last occurrence as raw XML, because every
                // match overwrites the previous one.
                foreach (System.Xml.XmlNode child in node.ChildNodes)
                {
                    if (child.Name == App.Strings.AttributeNames.Border)
                    {
                        photo.Border = child.OuterXml;
                    }
                    if (child.Name == App.Strings.AttributeNames.Effect)
                    {
                        photo.Effect = child.OuterXml;
                    }
                    // The animation handling matches ReadGroup, with the photo passed as the
                    // animation's owner.
                    if (child.Name.EndsWith(App.Strings.AttributeNames.AnimationSuffix))
                    {
                        if (editMode)
                        {
                            photo.AnimationNodes.Add(child);
                        }
                        else
                        {
                            var animation = CreateAnimation(child, photo);
                            if (animation != null)
                            {
                                photo.Animations.Add(animation);
                            }
                        }
                    }
                    if (child.Name == App.Strings.AttributeNames.Schedule)
                    {
                        photo.Schedule = Slides.SlideLoader.ReadSchedule(child, packagePath);
                    }
                    if (child.Name == App.Strings.AttributeNames.Transition)
                    {
                        photo.Transition = Slides.SlideLoader.ReadTransition(child, workFolder);
                    }
                }

                foreach (System.Xml.XmlAttribute attribute in node.Attributes)
                {
                    if (attribute.Name == App.Strings.AttributeNames.Name)
                    {
                        photo.Name = attribute.Value;
                    }

                    if (attribute.Name == App.Strings.AttributeNames.Id)
                    {
                        photo.Id = attribute.Value;
                    }

                    if (attribute.Name == App.Strings.AttributeNames.Bounds)
                    {
                        photo.Bounds = System.Windows.Rect.Parse(attribute.Value);
                    }
                    // File and OriginalFile both start with the manifest's value.
                    if (attribute.Name == App.Strings.AttributeNames.File)
                    {
                        photo.File = attribute.Value;
                        photo.OriginalFile = attribute.Value;
                    }
                    if (attribute.Name == App.Strings.AttributeNames.Background)
                    {
                        photo.Background = AnimationTimelines.LayoutHelper.ParseBrush(attribute.Value);
                    }
                    if (attribute.Name == App.Strings.AttributeNames.Opacity)
                    {
                        photo.Opacity = AnimationTimelines.LayoutHelper.ParseDouble(attribute.Value);
                    }
                    if (attribute.Name == App.Strings.AttributeNames.Transition + App.Strings.AttributeNames.DurationSuffix)
                    {
                        photo.TransitionDuration = AnimationTimelines.LayoutHelper.ParseDouble(attribute.Value);
                    }
                    if (attribute.Name == App.Strings.AttributeNames.Visible)
                    {
                        photo.Visible = System.Convert.ToBoolean(attribute.Value);
                    }
                    if (attribute.Name == App.Strings.AttributeNames.Auto + App.Strings.AttributeNames.PlaySuffix)
                    {
                        photo.AutoPlay = System.Convert.ToBoolean(attribute.Value);
                    }
                }

                // A photo without a File attribute is rejected. Everything already assigned to it
                // is discarded along with it.
                if (photo.File == null)
                {
                    return false;
                }

            }
            catch { return false; }

            return true;
        }

        /// <summary>
        /// Fills an overlay from its children and then its attributes, and returns true whenever it
        /// completes. Bad attribute values throw past this method and end the current column.
        /// </summary>
        bool ReadOverlay(System.Xml.XmlNode node, Overlays.OverlayItem overlay)
        {
            // Border, Fill, Font, Foreground, TextStyle and Effect children all go into one
            // Decorations list as raw XML, in document order.
            foreach (System.Xml.XmlNode child in node.ChildNodes)
            {
                if (child.Name == App.Strings.AttributeNames.Border)
                {
                    overlay.Decorations.Add(child.OuterXml);
                }
                if (child.Name == App.Strings.AttributeNames.Fill)
                {
                    overlay.Decorations.Add(child.OuterXml);
                }
                if (child.Name == App.Strings.AttributeNames.Font)
                {
                    overlay.Decorations.Add(child.OuterXml);
                }
                if (child.Name == App.Strings.AttributeNames.Foreground)
                {
                    overlay.Decorations.Add(child.OuterXml);
                }
                if (child.Name == App.Strings.AttributeNames.TextStyle)
                {
                    overlay.Decorations.Add(child.OuterXml);
                }
                if (child.Name == App.Strings.AttributeNames.Effect)
                {
                    overlay.Decorations.Add(child.OuterXml);
                }
                // Edit mode keeps Storyboard and Triggers nodes unparsed in a single list.
                // Otherwise each is parsed, and a repeated element overwrites the previous result.
                if (editMode)
                {
                    if (child.Name == App.Strings.AttributeNames.Storyboard)
                    {
                        overlay.StoryboardNodes.Add(child);
                    }
                    if (child.Name == App.Strings.AttributeNames.Triggers)
                    {
                        overlay.StoryboardNodes.Add(child);
                    }
                }
                else
                {
                    if (child.Name == App.Strings.AttributeNames.Storyboard)
                    {
                        // Host is read as it stands at this point, since children are handled
                        // before any attribute below is applied.
                        overlay.Storyboard = Slides.SlideLoader.ReadStoryboard(child, overlay.Host);
                    }
                    if (child.Name == App.Strings.AttributeNames.Triggers)
                    {
                        overlay.Triggers = Slides.SlideLoader.ReadTriggers(child, overlay.Host);
                    }
                }
                // As elsewhere, the schedule is read against packagePath and the transition
                // against workFolder.
                if (child.Name == App.Strings.AttributeNames.Schedule)
                {
                    overlay.Schedule = Slides.SlideLoader.ReadSchedule(child, packagePath);
                }
                if (child.Name == App.Strings.AttributeNames.Transition)
                {
                    overlay.Transition = Slides.SlideLoader.ReadTransition(child, workFolder);
                }
            }

            // Each recognized attribute overwrites its property, and the transition duration and
            // autoplay flags are matched by joined names.
            foreach (System.Xml.XmlAttribute attribute in node.Attributes)
            {
                if (attribute.Name == App.Strings.AttributeNames.Name)
                {
                    overlay.Name = attribute.Value;
                }

                if (attribute.Name == App.Strings.AttributeNames.Id)
                {
                    overlay.Id = attribute.Value;
                }

                if (attribute.Name == App.Strings.AttributeNames.Bounds)
                {
                    overlay.Bounds = System.Windows.Rect.Parse(attribute.Value);
                }
                if (attribute.Name == App.Strings.AttributeNames.Background)
                {
                    overlay.Background = AnimationTimelines.LayoutHelper.ParseBrush(attribute.Value);
                }
                if (attribute.Name == App.Strings.AttributeNames.Opacity)
                {
                    overlay.Opacity = AnimationTimelines.LayoutHelper.ParseDouble(attribute.Value);
                }
                if (attribute.Name == App.Strings.AttributeNames.Locked)
                {
                    overlay.Locked = System.Convert.ToBoolean(attribute.Value);
                }
                if (attribute.Name == App.Strings.AttributeNames.Transition + App.Strings.AttributeNames.DurationSuffix)
                {
                    overlay.TransitionDuration = AnimationTimelines.LayoutHelper.ParseDouble(attribute.Value);
                }
                if (attribute.Name == App.Strings.AttributeNames.Visible)
                {
                    overlay.Visible = System.Convert.ToBoolean(attribute.Value);
                }
                if (attribute.Name == App.Strings.AttributeNames.Auto + App.Strings.AttributeNames.PlaySuffix)
                {
                    overlay.AutoPlay = System.Convert.ToBoolean(attribute.Value);
                }
            }

            return true;
        }

        /// <summary>
        /// Fills a text element. Font, Foreground and TextStyle go into Decorations, Run children
        /// are appended in order, and Border and Effect keep only their last occurrence. It returns
        /// true whenever it completes.
        /// </summary>
        bool ReadElement(System.Xml.XmlNode node, Markers.ElementItem element)
        {
            foreach (System.Xml.XmlNode child in node.ChildNodes)
            {
                if (child.Name == App.Strings.AttributeNames.Font)
                {
                    element.Decorations.Add(child.OuterXml);
                }
                if (child.Name == App.Strings.AttributeNames.Foreground)
                {
                    element.Decorations.Add(child.OuterXml);
                }
                if (child.Name == App.Strings.AttributeNames.TextStyle)
                {
                    element.Decorations.Add(child.OuterXml);
                }

                // Same split as for overlays, but only Storyboard is handled; a Triggers child is
                // not read for elements.
                if (editMode)
                {
                    if (child.Name == App.Strings.AttributeNames.Storyboard)
                    {
                        element.StoryboardNodes.Add(child);
                    }
                }
                else
                {
                    if (child.Name == App.Strings.AttributeNames.Storyboard)
                    {
                        element.Storyboard = Slides.SlideLoader.ReadStoryboard(child, element.Host);
                    }
                }
                // Each Run is parsed by the slide loader and appended, so the text keeps the order
                // of its runs.
                if (child.Name == App.Strings.AttributeNames.Run)
                {
                    element.Runs.Add(Slides.SlideLoader.ReadRun(child));
                }
                if (child.Name == App.Strings.AttributeNames.Schedule)
                {
                    element.Schedule = Slides.SlideLoader.ReadSchedule(child, packagePath);
                }
                if (child.Name == App.Strings.AttributeNames.Transition)
                {
                    element.Transition = Slides.SlideLoader.ReadTransition(child, workFolder);
                }
                if (child.Name == App.Strings.AttributeNames.Border)
                {
                    element.Border = child.OuterXml;
                }
                if (child.Name == App.Strings.AttributeNames.Effect)
                {
                    element.Effect = child.OuterXml;
                }
            }

            foreach (System.Xml.XmlAttribute attribute in node.Attributes)
            {
                if (attribute.Name == App.Strings.AttributeNames.Name)
                {
                    element.Name = attribute.Value;
                }

                if (attribute.Name == App.Strings.AttributeNames.Id)
                {
                    element.Id = attribute.Value;
                }

                // An attribute that shares the Element tag's name holds the element's type.
                if (attribute.Name == App.Strings.AttributeNames.Element)
                {
                    element.ElementType = attribute.Value;
                }
                if (attribute.Name == App.Strings.AttributeNames.FontFamily)
                {
                    element.FontFamily = attribute.Value;
                }
                // Font family, size and alignment are kept as the raw attribute strings. Only the
                // text color and background are parsed into values here.
                if (attribute.Name == App.Strings.AttributeNames.FontSize)
                {
                    element.FontSize = attribute.Value;
                }
                if (attribute.Name == App.Strings.AttributeNames.TextAlignment)
                {
                    element.TextAlignment = attribute.Value;
                }
                if (attribute.Name == App.Strings.AttributeNames.TextColor)
                {
                    element.TextColor = AnimationTimelines.LayoutHelper.ParseColor(attribute.Value);
                }
                if (attribute.Name == App.Strings.AttributeNames.Bounds)
                {
                    element.Bounds = System.Windows.Rect.Parse(attribute.Value);
                }
                if (attribute.Name == App.Strings.AttributeNames.Background)
                {
                    element.Background = AnimationTimelines.LayoutHelper.ParseBrush(attribute.Value);
                }
                if (attribute.Name == App.Strings.AttributeNames.Opacity)
                {
                    element.Opacity = AnimationTimelines.LayoutHelper.ParseDouble(attribute.Value);
                }

                if (attribute.Name == App.Strings.AttributeNames.Transition + App.Strings.AttributeNames.DurationSuffix)
                {
                    element.TransitionDuration = AnimationTimelines.LayoutHelper.ParseDouble(attribute.Value);
                }
                if (attribute.Name == App.Strings.AttributeNames.Visible)
                {
                    element.Visible = System.Convert.ToBoolean(attribute.Value);
                }
                if (attribute.Name == App.Strings.AttributeNames.Auto + App.Strings.AttributeNames.PlaySuffix)
                {
                    element.AutoPlay = System.Convert.ToBoolean(attribute.Value);
                }

            }

            return true;
        }

        /// <summary>
        /// Fills a path from its Fill and Effect children and from its attributes, and returns true
        /// whenever it completes. Geometry can come from a Data string, a Points list, or both.
        /// </summary>
        bool ReadPath(System.Xml.XmlNode node, PathElements.PathElement path)
        {
            foreach (System.Xml.XmlNode child in node.ChildNodes)
            {
                // Fill and Effect are kept as raw XML, and a later occurrence replaces an earlier
                // one.
                if (child.Name == App.Strings.AttributeNames.Fill)
                {
                    path.Fill = child.OuterXml;
                }
                if (child.Name == App.Strings.AttributeNames.Effect)
                {
                    path.Effect = child.OuterXml;
                }
            }

            foreach (System.Xml.XmlAttribute attribute in node.Attributes)
            {
                if (attribute.Name == App.Strings.AttributeNames.Bounds)
                {
                    path.Bounds = System.Windows.Rect.Parse(attribute.Value);
                }

                if (attribute.Name == App.Strings.AttributeNames.StrokeColor)
                {
                    path.StrokeColor = AnimationTimelines.LayoutHelper.ParseColor(attribute.Value);
                }

                if (attribute.Name == App.Strings.AttributeNames.Locked)
                {
                    path.Locked = System.Convert.ToBoolean(attribute.Value);
                }

                // End style values other than the four known names leave EndStyle unchanged.
                if (attribute.Name == App.Strings.AttributeNames.EndStyle)
                {
                    if (attribute.Value == App.Strings.AttributeNames.ArrowEnd)
                    {
                        path.EndStyle = App.Tree.ItemKind.ItemMode.Arrow;
                    }
                    if (attribute.Value == App.Strings.AttributeNames.FlatEnd)
                    {
                        path.EndStyle = App.Tree.ItemKind.ItemMode.Flat;
                    }
                    if (attribute.Value == App.Strings.AttributeNames.RoundEnd)
                    {
                        path.EndStyle = App.Tree.ItemKind.ItemMode.Round;
                    }
                    if (attribute.Value == App.Strings.AttributeNames.SquareEnd)
                    {
                        path.EndStyle = App.Tree.ItemKind.ItemMode.Square;
                    }
                }


                if (attribute.Name == App.Strings.AttributeNames.Data)
                {
                    path.Data = attribute.Value;
                }
                // Points are separated by single spaces and the coordinates by a comma. For
                // example, 0,0 10,5 adds (0,0) and (10,5), and the points are appended to the
                // existing list.
                if (attribute.Name == App.Strings.AttributeNames.Points)
                {
                    var pairs = attribute.Value.Split(new char[] { ' ' });
                    foreach (var pair in pairs)
                    {
                        var coordinates = pair.Split(new char[] { ',' });
                        // Parts that do not split into exactly two pieces are skipped. For
                        // example, 1,2,3 gives three pieces, and the empty part left by a double
                        // space gives one.
                        if (coordinates.Length == 2)
                        {
                            try
                            {
                                // Each pair is parsed with the invariant culture's number format. A
                                // pair that fails to parse is dropped without affecting the
                                // others.
                                var point = new System.Windows.Point(System.Convert.ToDouble(coordinates[0], System.Globalization.CultureInfo.InvariantCulture), System.Convert.ToDouble(coordinates[1], System.Globalization.CultureInfo.InvariantCulture));
                                path.Points.Add(point);
                            }
                            catch { }
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Fills a layout from its Item and Schedule children and from its attributes, and returns
        /// true whenever it completes. Item children are passed to the slide loader, which adds
        /// them to the layout.
        /// </summary>
        bool ReadLayout(System.Xml.XmlNode node, LayoutItems.LayoutItem layout)
        {
            foreach (System.Xml.XmlNode child in node.ChildNodes)
            {
                if (child.Name == App.Strings.AttributeNames.Item)
                {
                    Slides.SlideLoader.ReadItem(layout, child);
                }

                if (child.Name == App.Strings.AttributeNames.Schedule)
                {
                    layout.Schedule = Slides.SlideLoader.ReadSchedule(child, packagePath);
                }

            }

            foreach (System.Xml.XmlAttribute attribute in node.Attributes)
            {
                if (attribute.Name == App.Strings.AttributeNames.File)
                {
                    layout.File = attribute.Value;
                }

                // The whole attribute, not only its value, is passed to the grid reader.
                if (attribute.Name == App.Strings.AttributeNames.Grid)
                {
                    layout.Grid = Slides.SlideLoader.ReadGrid(attribute);
                }

                if (attribute.Name == App.Strings.AttributeNames.Id)
                {
                    layout.Id = attribute.Value;
                }

                if (attribute.Name == App.Strings.AttributeNames.Bounds)
                {
                    layout.Bounds = System.Windows.Rect.Parse(attribute.Value);
                }
                if (attribute.Name == App.Strings.AttributeNames.Name)
                {
                    layout.Name = attribute.Value;
                }

            }

            return true;
        }


        /// <summary>
        /// Fills an audio item from its Item children and its attributes, and returns true whenever
        /// it completes.
        /// </summary>
        bool ReadAudio(System.Xml.XmlNode node, AudioItems.AudioItem audio)
        {
            foreach (System.Xml.XmlNode child in node.ChildNodes)
            {
                if (child.Name == App.Strings.AttributeNames.Item)
                {
                    Slides.SlideLoader.ReadItem(audio, child);
                }
            }

            foreach (System.Xml.XmlAttribute attribute in node.Attributes)
            {
                if (attribute.Name == App.Strings.AttributeNames.File)
                {
                    audio.File = attribute.Value;
                }

                if (attribute.Name == App.Strings.AttributeNames.Id)
                {
                    audio.Id = attribute.Value;
                }
                if (attribute.Name == App.Strings.AttributeNames.Name)
                {
                    audio.Name = attribute.Value;
                }
                if (attribute.Name == App.Strings.AttributeNames.Bounds)
                {
                    // Audio bounds go through ParseBounds instead of the Rect.Parse used by the
                    // other readers.
                    audio.Bounds = AnimationTimelines.LayoutHelper.ParseBounds(attribute.Value);
                }
            }

            return true;
        }

        /// <summary>
        /// Reads only the Playlist children and the File and Id attributes, and returns true
        /// whenever it completes.
        /// </summary>
        bool ReadMedia(System.Xml.XmlNode node, Media.PhotoItem media)
        {
            foreach (System.Xml.XmlNode child in node.ChildNodes)
            {
                if (child.Name == App.Strings.AttributeNames.Playlist)
                {
                    // Playlist entries are added to the media item's existing Playlist collection,
                    // which the slide loader receives.
                    Slides.SlideLoader.ReadPlaylist(child, media.Playlist);
                }
            }

            foreach (System.Xml.XmlAttribute attribute in node.Attributes)
            {
                if (attribute.Name == App.Strings.AttributeNames.File)
                {
                    media.File = attribute.Value;
                }

                if (attribute.Name == App.Strings.AttributeNames.Id)
                {
                    media.Id = attribute.Value;
                }
            }

            return true;
        }

        /// <summary>
        /// Builds an animation from a node whose name ends with the animation suffix. The name with
        /// the suffix cut off selects the animation kind, and owner is the item it belongs to.
        /// </summary>
        ElementModels.AnimationBase CreateAnimation(System.Xml.XmlNode node, object owner)
        {
            // IndexOf finds the first occurrence, so everything before the suffix is the kind. For
            // a suffix S, a node named FadeS yields Fade.
            var index = node.Name.IndexOf(App.Strings.AttributeNames.AnimationSuffix);
            var animation = ElementModels.AnimationBase.Create(node.Name.Substring(0, index), owner);
            // Properties are read from the node before the animation loads the rest of the node
            // itself.
            Slides.SlideLoader.ReadAnimationProperties(node, animation.Properties);
            animation.Load(node);
            return animation;
        }

    }
}
