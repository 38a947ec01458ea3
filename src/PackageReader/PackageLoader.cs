/*
 * Unpacks a package archive into a working folder and reads its extracted content XML into a list
 * of ImageItem records. The constructor calls Load, which stores the package's folder and path,
 * gets the working folder from LayoutHelper, extracts the archive entries there and then parses
 * the content file. Load hands each Cluster node to ReadRecord, and the Read methods below descend
 * the element tree, each building one item type from its attributes and child elements and
 * attaching the nested items it finds. All readers share extractDirectory and packagePath, so both
 * must be set before any XML is read. IsLoaded is true only when the walk over the root's children
 * finishes without an exception.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Xml;
using System.IO;
using System.Globalization;

using MiscUtil.IO;
using MiscUtil.Conversion;
using PhotoSlideshow;
using App.Strings;
using AnimationTimelines;
using MediaViewer;
using AnimatedLayout;
using TaskScheduling;
using Slides;
using FrameItems;
using LabelItems;
using LayoutItems;
using AudioItems;
using Bitmaps;
using Albums;
using Disposables;
using Overlays;
using Markers;
using ShapeEntries;
using TextEntries;


namespace PackageReader
{

	class PackageLoader
	{
		/// <summary>
		/// Stays false when the file is missing, when the content XML cannot be loaded, or when any
		/// reader throws during the walk; set to true only after every root child has been handled.
		/// </summary>
		public bool IsLoaded = false;
		/// <summary>
		/// Null until the content XML loads. After that it gets one ImageItem per Cluster node, in
		/// document order, and it keeps the records added before a failure.
		/// </summary>
		public List<ImageItem> Records = null;
		/// <summary>
		/// Entry names and the content file name are appended to this by plain string
		/// concatenation, with no separator added between them.
		/// </summary>
		private string extractDirectory = null;
		private string packagePath = null;
		/// <summary>
		/// When false, Timing and Resource nodes are skipped, so Config and Metadata keep their
		/// defaults; Cluster nodes are read either way.
		/// </summary>
		private bool loadTemplates = true;
		public Packaging.PackageManifest Metadata;
		public Exporting.ExportMode Config;

		

		/// <summary>
		/// Loads with loadTemplates left at true, so Config and Metadata are read as well.
		/// </summary>
		public PackageLoader(string path)
		{
			Load(path);
		}

		/// <summary>
		/// The flag must be stored before Load runs, because Load reads it while walking the root's
		/// children.
		/// </summary>
		public PackageLoader(string path, bool includeTemplates)
		{
			loadTemplates = includeTemplates;
			Load(path);
		}

		

		/// <summary>
		/// Runs the whole pipeline in a fixed order: set the paths, extract the archive, load the
		/// XML, then walk the root. A missing file skips every step, leaving Records null and
		/// IsLoaded false.
		/// </summary>
		private void Load(string path)
		{
			bool exists = File.Exists(path);
			
			if (!exists)
			{
				
			}
			else
			{
				
				// Stores the package's folder in App.Tree.ItemKind.Jdr3QSyD9M before anything is
				// extracted.
				App.Tree.ItemKind.Jdr3QSyD9M = Path.GetDirectoryName(path);
				packagePath = path;
				// This must come before ExtractPackage and before any reader runs, since all of
				// them build paths from extractDirectory.
				extractDirectory = LayoutHelper.DiL3X7BkV5();
				ExtractPackage(path);
				XmlDocument document = null;

				try
				{
					document = new XmlDocument();
					// With no resolver, loading the document does not fetch external resources it
					// refers to.
					document.XmlResolver = null;
					document.Load(extractDirectory + AttributeNames.ContentFile);
				}
				catch
				{
					// Any failure to load or parse the content file ends the load here, with
					// Records still null.
					IsLoaded = false;
					return;
				}

				Records = new List<ImageItem>();

				// The root is taken as the node after the document's first child, so the content
				// file must begin with a node such as the XML declaration ahead of the root
				// element.
				XmlNode root = document.FirstChild;
				root = root.NextSibling;

				try
				{
					foreach (XmlNode child in root.ChildNodes)
					{
						// Timing and Resource are checked before Cluster in each pass, but each
						// child matches by its own name, so the order of nodes in the file decides
						// the order of reads.
						if (loadTemplates)
						{
							if (child.Name == AttributeNames.Timing)
							{
								Config = SlideLoader.EKU6wnQsj(child);
							}

							if (child.Name == AttributeNames.Resource)
							{
								Metadata = SlideLoader.sGyqDL8fG(child, extractDirectory, packagePath);
							}
						}

						if (child.Name == AttributeNames.Cluster)
						{
							ReadRecord(child);
						}
					}
					IsLoaded = true;
				}
				catch (Exception)
				{
					// Malformed values throw out of the readers, for example Rect.Parse on a bad
					// bounds string or Convert.ToBoolean on text other than True or False, and
					// they end up here. The walk stops at that node.
					IsLoaded = false;
				}
			}
		}

		/// <summary>
		/// Prints the header of a file whose name ends with AttributeNames.adx to the console: 14
		/// skipped bytes, a zero-terminated name, then an 8-byte big-endian size.
		/// </summary>
		private void DumpPackageHeader(string path)
		{
			bool isPackage = path.EndsWith(AttributeNames.adx);
			
			if (!isPackage)
			{
				
			}
			else
			{
				FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read);
				// The reader is used only to report CurrentEncoding in the output line.
				StreamReader reader = new StreamReader(stream);

				int i = 0;
				// Skips the fixed 14-byte prefix one byte at a time.
				while (i < 14)
				{
					stream.ReadByte();
					i++;
				}
				string name = "";
				// Collects the name byte by byte until a zero byte or the end of the stream.
				while (true)
				{
					int value = stream.ReadByte();
					isPackage = (value == 0);
					if (isPackage)
					{
						break;
					}
					isPackage = (stream.Position >= stream.Length);
					if (isPackage)
					{
						break;
					}
					// Each byte becomes one char, so the name is read as single-byte text.
					name += Convert.ToChar(value);
				}

				byte[] sizeBytes = new byte[8];
				stream.Read(sizeBytes, 0, 8);
				int size = 0;
				int j = 0;
				while (j < 8)
				{
					// Big-endian accumulation: for the bytes 00 00 00 00 00 00 01 02 the size
					// comes out as 1*256 + 2 = 258. Because size is an int, bytes shifted past 32
					// bits drop off the top, and only the last four bytes decide the result.
					size = (size << 8) + (sizeBytes[j] & 0xFF);
					j++;
				}
				Console.WriteLine(TextCatalog.b5Q3ja976(1002)+reader.CurrentEncoding.ToString()
					+ TextCatalog.b5Q3ja976(1024) + name+ TextCatalog.b5Q3ja976(1030) + size);


				stream.Close();
				stream.Dispose();
			}

		}
		/// <summary>
		/// Only a path ending with AttributeNames.ArchiveExtension is unpacked. For any other path
		/// nothing is written to extractDirectory.
		/// </summary>
		private void ExtractPackage(string path)
		{
			bool isPackage = path.EndsWith(AttributeNames.ArchiveExtension);

			if (!isPackage)
			{

			}
			else
			{
				FileStream  realFileStream = new FileStream(path, FileMode.Open, FileAccess.Read);
				BigEndianBitConverter conv = new BigEndianBitConverter();
				// All integers in the archive are read big-endian through MiscUtil's
				// EndianBinaryReader.
				EndianBinaryReader filestreamReaderF = new EndianBinaryReader(conv, realFileStream);

				// These two words and the 8 bytes that follow are read only to move past the
				// 12-byte archive header. Their values are not used.
				Int16 headerWord1 = filestreamReaderF.ReadInt16();
				Int16 headerWord2 = filestreamReaderF.ReadInt16();
				byte[] data4 = filestreamReaderF.ReadBytes(8);
				

				// Each entry is an Int16 tag, a length-prefixed name string and an Int32 size. The
				// content bytes are consumed only for tags 1 and 2, so any other tag leaves the
				// stream just after the size field.
				while (realFileStream.Position < realFileStream.Length)
				{
					// An exception in one entry is swallowed and the loop goes on from wherever
					// the stream stopped. The loop ends only when the position reaches the end of
					// the file.
					try
					{
						Int16 offset = filestreamReaderF.ReadInt16();
						String entryName = filestreamReaderF.ReadString();
						Int32 fileSize = filestreamReaderF.ReadInt32();
						if (offset == 1)
						{
							// The entry name can hold subfolders, so the target path can lie
							// several levels below extractDirectory.
							String targetPath = extractDirectory + entryName;
							// The content is read before the path check so that the stream stays
							// aligned on the next entry even when this one is rejected.
							byte[] content = filestreamReaderF.ReadBytes(fileSize);
							// An entry whose name resolves outside the working folder, for example
							// one starting with ..\, is read but never written.
							if (IsWithinExtractDirectory(targetPath))
							{
								// Creates any missing subfolders named in the entry.
								Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(targetPath)));
								// File.Create overwrites an existing file, so a later entry with
								// the same name replaces an earlier one.
								FileStream output = File.Create(targetPath);
								output.Write(content, 0, fileSize);
								output.Close();
								output.Dispose();
							}
						}
						if (offset == 2)
						{
							// Tag 2 is handled exactly like tag 1: the bytes are read, the path is
							// checked and the file is written.
							String targetPath = extractDirectory + entryName;
							byte[] content = filestreamReaderF.ReadBytes(fileSize);
							if (IsWithinExtractDirectory(targetPath))
							{
								Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(targetPath)));
								FileStream output = File.Create(targetPath);
								output.Write(content, 0, fileSize);
								output.Close();
								output.Dispose();
							}
						}
					}
					catch
					{ }
				}

				// The reader is closed before the stream it wraps.
				filestreamReaderF.Close();
				filestreamReaderF.Dispose();

				realFileStream.Close();
				realFileStream.Dispose();
			}

		}

		/// <summary>
		/// Resolves both paths to absolute form and accepts the target only when it is strictly
		/// longer than the base and starts with it, compared case-insensitively. With a base of
		/// C:\w\x\, the entry a\b.png passes, while ..\y.png resolves to C:\w\y.png and fails.
		/// </summary>
		private bool IsWithinExtractDirectory(string targetPath)
		{
			// With no extractDirectory, targets are relative to the current directory, so that
			// directory plus a trailing separator becomes the base.
			string basePath = string.IsNullOrEmpty(extractDirectory)
				? Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar
				: Path.GetFullPath(extractDirectory);
			string fullTarget = Path.GetFullPath(targetPath);
			// The length test rejects a target that is the base folder itself.
			return fullTarget.Length > basePath.Length
				&& fullTarget.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Builds one record from a Cluster node: the Key attribute first, then each child element,
		/// dispatched by name. Nested items go into record.Children in document order. Readers that
		/// return null are skipped, and the record is appended even when it has no children.
		/// </summary>
		private void ReadRecord(XmlNode node)
		{
			ImageItem record = new ImageItem();
			foreach (XmlAttribute attribute in node.Attributes)
			{
				if (attribute.Name == AttributeNames.Key)
				{
					record.Key = attribute.Value;
				}
			}

			foreach (XmlNode child in node.ChildNodes)
			{
				if (child.Name == AttributeNames.aau)
				{
					// Hands the aau child and the record's State to SlideLoader.CBp7BW81m, which
					// fills State from that node.
					SlideLoader.CBp7BW81m(child, record.State);
				}

				if (child.Name == AttributeNames.ys)
				{
					BoxItem item = ReadBox(child);
					if (item != null)
					{
						record.Children.Add(item);
					}
				}

				// Effect-host elements are named after the host kind (EffectHostBase.GetKindName);
				// the full name later picks the host kind.
				if (IsEffectHostName(child.Name))
				{
					EffectHostBase effectHost = ReadEffectHost(child);
					if (effectHost != null)
					{
						record.Children.Add(effectHost);

					}
				}
				if (child.Name == AttributeNames.Onv9M3mCo)
				{
					PhotoSlide item = ReadPhotoSlide(child);
					if (item != null)
					{
						record.Children.Add(item);

					}

				}


				// At this level a Group element is read as a FrameItem. Inside ReadFrame and
				// ReadLabel the same name is read through other SlideLoader calls.
				if (child.Name == AttributeNames.Group)
				{
					FrameItem item = ReadFrame(child);
					if (item != null)
					{
						record.Children.Add(item);
					}

				}
				if (child.Name == AttributeNames.Shape)
				{
					LabelItem item = ReadLabel(child);
					if (item != null)
					{
						record.Children.Add(item);
					}

				}
			}

			Records.Add(record);
		}
		/// <summary>
		/// Recognises the same nested item kinds as ReadRecord but collects them in result.alf,
		/// while j8Wl23Ndrv children go to Items through SlideLoader.NMaCrmvvW.
		/// </summary>
		private BoxItem ReadBox(XmlNode node)
		{
			BoxItem result = new BoxItem();
			// Runs before Folder is set, so lXH3g6Dw5 sees only the node and packagePath.
			result.lXH3g6Dw5(node, packagePath);
			result.Folder = extractDirectory;

			foreach (XmlNode child in node.ChildNodes)
			{
				if (child.Name == AttributeNames.j8Wl23Ndrv)
				{
					result.Items.Add(SlideLoader.NMaCrmvvW(child));
				}

				if (child.Name == AttributeNames.Animation)
				{
					SlideLoader.ge(result, child);
				}

				if (child.Name == AttributeNames.aau)
				{
					SlideLoader.CBp7BW81m(child, result.Bookmarks);
				}

				if (IsEffectHostName(child.Name))
				{
					EffectHostBase effectHost = ReadEffectHost(child);
					if (effectHost != null)
					{
						result.alf.Add(effectHost);
					}
				}


				if (child.Name == AttributeNames.Onv9M3mCo)
				{
					PhotoSlide item = ReadPhotoSlide(child);
					if (item != null)
					{
						result.alf.Add(item);

					}

				}

				if (child.Name == AttributeNames.Group)
				{
					FrameItem item = ReadFrame(child);
					if (item != null)
					{
						result.alf.Add(item);

					}

				}
				if (child.Name == AttributeNames.Shape)
				{
					LabelItem item = ReadLabel(child);
					if (item != null)
					{
						result.alf.Add(item);

					}

				}
			}
			return result;
		}
		/// <summary>
		/// Reads every child element first and only then the node's own attributes through
		/// ReadAttributes. Single-valued fields such as the enter and exit animations take the last
		/// matching child when a name repeats. Item children are appended to Animations in document
		/// order.
		/// </summary>
		private PhotoSlide ReadPhotoSlide(XmlNode node)
		{
			PhotoSlide result = new PhotoSlide();
			
			foreach (XmlNode child in node.ChildNodes)
			{
				if (child.Name == AttributeNames.h8OdSS4rRh)
				{
					result.enterAnimation = SlideLoader.SGygLBgyA(child);
				}
				if (child.Name == AttributeNames.IPgdUckV3d)
				{
					result.exitAnimation = SlideLoader.SGygLBgyA(child);
				}
				if (child.Name == AttributeNames.Animation)
				{
					SlideLoader.ge(result, child);
				}

				if (child.Name == AttributeNames.Storyboard)
				{
					// The storyboard is kept as raw XML text, not parsed here.
					result.storyboardXaml = child.OuterXml;
				}
				if (child.Name == AttributeNames.aau)
				{
					SlideLoader.CBp7BW81m(child, result.pageBookmarks);
				}


				if (child.Name == AttributeNames.oKN3VOcncJ)
				{
					PhotoAlbum item = ReadAlbum(child);
					if (item != null)
					{
						result.Animations.Add(item);

					}

				}
				if (child.Name == AttributeNames.gvSzRxQmU)
				{
					BitmapItem item = ReadBitmap(child);
					if (item != null)
					{
						result.Animations.Add(item);

					}

				}
				if (child.Name == AttributeNames.mB93YwYwq8)
				{
					FourthGroupEntry item = ReadFourthGroupEntry(child);
					if (item != null)
					{
						result.Animations.Add(item);

					}

				}
				if (child.Name == AttributeNames.EPg33y7OOh)
				{
					FifthGroupEntry item = ReadFifthGroupEntry(child);
					if (item != null)
					{
						result.Animations.Add(item);

					}
				}

				if (child.Name == AttributeNames.xUdMcePEMK)
				{
					result.iqcRmnaBj = SlideLoader.MIaikBmPl(child);
				}
				if (child.Name == AttributeNames.Cav3dfWPrs)
				{
					PathEditor.PathNode item = ReadShape(child);
					if (item != null)
					{
						result.Animations.Add(item);

					}
				}
				if (child.Name == AttributeNames.File)
				{
					result.pageMargin = SlideLoader.Pcjr8BndI(child, extractDirectory);
				}
				if (child.Name == AttributeNames.k3dlNpkh7v)
				{
					SlideLoader.kgcAks9Fx(child, result.Descriptor);
				}

				// The element name is formed by concatenating two AttributeNames values. The same
				// pattern is used for the styleSheet element below.
				if (child.Name == AttributeNames.abg + AttributeNames.Rakpio2Zyn)
				{
					result.watermark = SlideLoader.ZNZR7mn7M(child);
				}
				if (child.Name == AttributeNames.TeBbZRw6Ww + AttributeNames.Rakpio2Zyn)
				{
					result.styleSheet = SlideLoader.hBKSn5792(child, extractDirectory);
				}
			}

			result.ReadAttributes(node);
			// Set after ReadAttributes, so this value replaces any basePath that call may have
			// assigned.
			result.basePath = extractDirectory;


			
			return result;
		}
		/// <summary>
		/// Builds an effect host whose kind comes from the element name. Attributes are read first,
		/// then SlideLoader fills Model and the properties. Finally the children, with those inside
		/// an Animators element lifted to the same level, are read and routed to Animators or
		/// DeferredItems.
		/// </summary>
		private EffectHostBase ReadEffectHost(XmlNode node)
		{
			EffectHostBase result = new EffectHostBase();
			// The element name picks the host kind; CreateByName receives the full name unchanged.
			result.Parent = EffectHostBase.CreateByName(node.Name);
			foreach (XmlAttribute attribute in node.Attributes)
			{
				if (attribute.Name == AttributeNames.Bounds)
				{
					result.Bounds = Rect.Parse(attribute.Value);
				}
				if (attribute.Name == AttributeNames.Label)
				{
					result.Label = attribute.Value;
				}

				if (attribute.Name == AttributeNames.LoopCount)
				{
					result.LoopCount = LayoutHelper.ParseInt(attribute.Value);
				}

				// The asset location is split in two: the shared extraction folder and the file
				// name from the attribute.
				if (attribute.Name == AttributeNames.Source)
				{
					result.AssetFolder = extractDirectory;
					result.AssetFile = attribute.Value;
	
				}


			}

			result.Model = SlideLoader.anNwAcPbN(node);

			// Properties go to the kind-specific parent when CreateByName produced one, and to the
			// host itself otherwise.
			if (result.Parent != null)
			{
				SlideLoader.llMaLeRUl(node, result.Parent.Properties);
			}
			else
			{
				SlideLoader.llMaLeRUl(node, result.Properties);
			}

			foreach (XmlNode child in GetHostChildren(node))
			{
				// Here the timeline data is matched on AttributeNames.Timeline, while the other
				// readers pass AttributeNames.Animation elements to SlideLoader.ge.
				if (child.Name == AttributeNames.Timeline)
				{
					SlideLoader.ge(result, child);
				}

				if (child.Name == AttributeNames.Storyboard)
				{
					result.mLA3fWnAbj = child.OuterXml;
				}
				if (child.Name == AttributeNames.aau)
				{
					SlideLoader.CBp7BW81m(child, result.Bookmarks);
				}

				if (child.Name == AttributeNames.File)
				{
					result.Controller = SlideLoader.Pcjr8BndI(child, extractDirectory);
				}

				if (child.Name == AttributeNames.oKN3VOcncJ)
				{
					PhotoAlbum item = ReadAlbum(child);
					if (item != null)
					{
						// GetHostList checks where this child sat in the XML, so the same item
						// kind can end up in either of the host's two lists.
						GetHostList(result, child).Add(item);
					}

				}

				if (child.Name == AttributeNames.Cav3dfWPrs)
				{
					PathEditor.PathNode item = ReadShape(child);
					if (item != null)
					{
						GetHostList(result, child).Add(item);
					}

				}
				if (child.Name == AttributeNames.gvSzRxQmU)
				{
					BitmapItem item = ReadBitmap(child);
					if (item != null)
					{
						GetHostList(result, child).Add(item);
					}

				}
				if (child.Name == AttributeNames.mB93YwYwq8)
				{
					FourthGroupEntry item = ReadFourthGroupEntry(child);
					if (item != null)
					{
						GetHostList(result, child).Add(item);
					}

				}
				if (child.Name == AttributeNames.EPg33y7OOh)
				{
					FifthGroupEntry item = ReadFifthGroupEntry(child);
					if (item != null)
					{
						GetHostList(result, child).Add(item);
					}
				}
			}

			return result;
		}
		/// <summary>
		/// Reads child elements before attributes. Group children are read through
		/// SlideLoader.kAl4DEunq as AudioItem entries, not as nested frames.
		/// </summary>
		private FrameItem ReadFrame(XmlNode node)
		{
			FrameItem result = new FrameItem();
			
			foreach (XmlNode child in node.ChildNodes)
			{
				if (child.Name == AttributeNames.Animation)
				{
					SlideLoader.ge(result, child);
				}

				if (child.Name == AttributeNames.eOQ1XJA7n3)
				{
					
					// Kept as raw XML text for later use.
					result.StoryboardXaml = child.OuterXml;
				}
				if (child.Name == AttributeNames.aau)
				{
					SlideLoader.CBp7BW81m(child, result.Bookmarks);
				}
				if (child.Name == AttributeNames.Group)
				{
					AudioItem item = SlideLoader.kAl4DEunq(child);
					if (item != null)
					{
						result.Children.Add(item);
					}
				}
			}

			foreach (XmlAttribute attribute in node.Attributes)
			{
				if (attribute.Name == AttributeNames.UteeHe2QrD)
				{
					result.GiQK26DTN = attribute.Value;
				}
				if (attribute.Name == AttributeNames.Bounds)
				{
					result.Bounds = Rect.Parse(attribute.Value);
				}
				if (attribute.Name == AttributeNames.Name)
				{
					result.Name = attribute.Value;
				}


				if (attribute.Name == AttributeNames.HitTestVisible)
				{
					// Convert.ToBoolean accepts only True or False in any letter case. Any other
					// text throws out to Load's catch.
					result.IsHitTestVisible = Convert.ToBoolean(attribute.Value);
				}

				if (attribute.Name == AttributeNames.Enabled)
				{
					result.IsEnabled = Convert.ToBoolean(attribute.Value);
				}


				// The document location is split in two: the extraction folder is stored as
				// DocumentPath and the attribute value as DocumentTitle.
				if (attribute.Name == AttributeNames.Document)
				{
					result.DocumentPath = extractDirectory;
					result.DocumentTitle = attribute.Value;
				
				}



			}

			return result;
		}
		/// <summary>
		/// Follows the same children-then-attributes pattern as ReadFrame, but Group children
		/// become LayoutItem entries through SlideLoader.td8PpMxQI, which also receives
		/// packagePath.
		/// </summary>
		private LabelItem ReadLabel(XmlNode node)
		{
			LabelItem result = new LabelItem();
			
			foreach (XmlNode child in node.ChildNodes)
			{
				if (child.Name == AttributeNames.Animation)
				{
					SlideLoader.ge(result, child);
				}

				if (child.Name == AttributeNames.eOQ1XJA7n3)
				{
					result.StoryboardXaml = child.OuterXml;
				}
				if (child.Name == AttributeNames.aau)
				{
					SlideLoader.CBp7BW81m(child, result.AttachedItems);
				}
				if (child.Name == AttributeNames.Group)
				{
					LayoutItem item = SlideLoader.td8PpMxQI(child, packagePath);
					if (item != null)
					{
						result.Children.Add(item);
					}
				}
			}

			foreach (XmlAttribute attribute in node.Attributes)
			{
				if (attribute.Name == AttributeNames.Bounds)
				{
					result.Bounds = Rect.Parse(attribute.Value);
				}
				if (attribute.Name == AttributeNames.Name)
				{
					result.Name = attribute.Value;
				}


				if (attribute.Name == AttributeNames.Text)
				{
					// Text and Style are parsed as booleans, so their attributes must hold True or
					// False.
					result.Text = Convert.ToBoolean(attribute.Value);
				}
				if (attribute.Name == AttributeNames.Style)
				{
					result.Style = Convert.ToBoolean(attribute.Value);
				}

				if (attribute.Name == AttributeNames.Source)
				{
					result.SourceFolder = extractDirectory;
					result.SourceFile = attribute.Value;
				
				}



			}

			return result;
		}
		/// <summary>
		/// Reads a picture. It returns null, and the item is dropped, when the attribute behind
		/// File is missing.
		/// </summary>
		private BitmapItem ReadBitmap(XmlNode node)
		{
			BitmapItem result = new BitmapItem();
			// Set before the try block, so the folder is in place even when parsing stops partway.
			result.Folder = extractDirectory;
			// Any exception during parsing is swallowed. This skips the File check below, so a
			// partly read item is returned, possibly with File unset.
			try
			{
				
				foreach (XmlNode child in node.ChildNodes)
				{

					if (child.Name == AttributeNames.eOQ1XJA7n3)
					{
						result.Border = child.OuterXml;
					}

					if (child.Name == AttributeNames.G8ieUUfURg)
					{
						result.Effect = child.OuterXml;
					}


					// Matched on a suffix: any element name ending with AttributeNames.WsBhAFkH2
					// is an animation entry, and CreateNodeEntry takes its kind from the part
					// before that suffix.
					if (child.Name.EndsWith(AttributeNames.WsBhAFkH2))
					{
						ElementModels.AnimationBase entry = CreateNodeEntry(child, result);
						if (entry != null)
						{
							result.Animations.Add(entry);
						}
					}


					if (child.Name == AttributeNames.aau)
					{
						SlideLoader.CBp7BW81m(child, result.AttachedItems);
					}

					if (child.Name == AttributeNames.Node)
					{
						result.Schedule = SlideLoader.j4Jydio9Y(child, packagePath);
					}

					if (child.Name == AttributeNames.File)
					{
						result.Transition = SlideLoader.Pcjr8BndI(child, extractDirectory);
					}
				}

				foreach (XmlAttribute attribute in node.Attributes)
				{
					if (attribute.Name == AttributeNames.NMD1H0ti6N)
					{
						result.Name = attribute.Value;
					}

					if (attribute.Name == AttributeNames.aej)
					{
						result.Bounds = Rect.Parse(attribute.Value);
					}

					if (attribute.Name == AttributeNames.aek)
					{
						// Both fields start with the same value.
						result.File = attribute.Value;
						result.OriginalFile = attribute.Value;
					}

					if (attribute.Name == AttributeNames.sr9lA6ccZk)
					{
						result.Background = LayoutHelper.ParseBrush(attribute.Value);
					}

					if (attribute.Name == AttributeNames.YSb3ApehFP)
					{
						result.Opacity = LayoutHelper.ParseNumber(attribute.Value);
					}

					// The attribute name is the concatenation of two AttributeNames values, and
					// its value is parsed as a number.
					if (attribute.Name == AttributeNames.sNC3WySmYA + AttributeNames.Tt73X3knmt)
					{
						result.TransitionDuration = LayoutHelper.ParseNumber(attribute.Value);
					}

					if (attribute.Name == AttributeNames.ib8py53Ksm)
					{
						result.Visible = Convert.ToBoolean(attribute.Value);
					}
					if (attribute.Name == AttributeNames.ys + AttributeNames.wCakC3v4R)
					{
						result.AutoPlay = Convert.ToBoolean(attribute.Value);
					}
				}

				if (result.File == null)
				{
					return null;
				}

			}
			catch { }

			return result;
		}
		/// <summary>
		/// Six different child element names are all stored as raw XML strings in Decorations, in
		/// the order they appear. The storyboard and apu are built by SlideLoader against
		/// result.Host.
		/// </summary>
		private FourthGroupEntry ReadFourthGroupEntry(XmlNode node)
		{
			FourthGroupEntry result = new FourthGroupEntry();
			
			foreach (XmlNode child in node.ChildNodes)
			{
				if (child.Name == AttributeNames.eOQ1XJA7n3)
				{
					result.Decorations.Add(child.OuterXml);
				}
				if (child.Name == AttributeNames.C5GecEavVc)
				{
					result.Decorations.Add(child.OuterXml);
				}


				if (child.Name == AttributeNames.bF9e4uBsl7)
				{
					result.Decorations.Add(child.OuterXml);
				}
				if (child.Name == AttributeNames.DpLeXCHvGV)
				{
					result.Decorations.Add(child.OuterXml);
				}


				if (child.Name == AttributeNames.EWWeQwxuhC)
				{
					result.Decorations.Add(child.OuterXml);
				}


				if (child.Name == AttributeNames.G8ieUUfURg)
				{
					result.Decorations.Add(child.OuterXml);
				}

				if (child.Name == AttributeNames.IOalT7B4cb)
				{
					// Receives result.Host as it is at this point; nothing earlier in this method
					// assigns Host.
					result.Storyboard = SlideLoader.gg(child, result.Host);
				}

				if (child.Name == AttributeNames.zx)
				{
					result.apu = SlideLoader.MLRfU7bQL(child, result.Host);
				}


				if (child.Name == AttributeNames.aau)
				{
					SlideLoader.CBp7BW81m(child, result.Bookmarks);
				}

				if (child.Name == AttributeNames.Node)
				{
					result.Schedule = SlideLoader.j4Jydio9Y(child, packagePath);
				}

				if (child.Name == AttributeNames.File)
				{
					result.Transition = SlideLoader.Pcjr8BndI(child, extractDirectory);
				}

			}


			foreach (XmlAttribute attribute in node.Attributes)
			{
				if (attribute.Name == AttributeNames.NMD1H0ti6N)
				{
					result.Name = attribute.Value;
				}
				if (attribute.Name == AttributeNames.aej)
				{
					((OverlayItem)result).Bounds = Rect.Parse(attribute.Value);
				}
				if (attribute.Name == AttributeNames.sr9lA6ccZk)
				{
					result.Background = LayoutHelper.ParseBrush(attribute.Value);
				}

				if (attribute.Name == AttributeNames.YSb3ApehFP)
				{
					((OverlayItem)result).Opacity = LayoutHelper.ParseNumber(attribute.Value);
				}




				// The same attribute name is read as IsClosed in ReadShape.
				if (attribute.Name == AttributeNames.s9X3JnWAur)
				{
					result.Locked = Convert.ToBoolean(attribute.Value);
				}

				if (attribute.Name == AttributeNames.sNC3WySmYA + AttributeNames.Tt73X3knmt)
				{
					result.TransitionDuration = LayoutHelper.ParseNumber(attribute.Value);
				}
				if (attribute.Name == AttributeNames.ib8py53Ksm)
				{
					result.Visible = Convert.ToBoolean(attribute.Value);
				}

				if (attribute.Name == AttributeNames.ys + AttributeNames.wCakC3v4R)
				{
					result.AutoPlay = Convert.ToBoolean(attribute.Value);
				}
			}
			return result;
		}
		/// <summary>
		/// Same structure as ReadFourthGroupEntry. Most members are reached through an ElementItem
		/// cast, while Runs, Border, FontFamily, baa, Transition, TransitionDuration, Visible and
		/// AutoPlay are set on the entry directly.
		/// </summary>
		private FifthGroupEntry ReadFifthGroupEntry(XmlNode node)
		{
			FifthGroupEntry result = new FifthGroupEntry();
			
			foreach (XmlNode child in node.ChildNodes)
			{
				if (child.Name == AttributeNames.bF9e4uBsl7)
				{
					((ElementItem)result).Decorations.Add(child.OuterXml);
				}
				if (child.Name == AttributeNames.DpLeXCHvGV)
				{
					((ElementItem)result).Decorations.Add(child.OuterXml);
				}
				if (child.Name == AttributeNames.EWWeQwxuhC)
				{
					((ElementItem)result).Decorations.Add(child.OuterXml);
				}
				if (child.Name == AttributeNames.IOalT7B4cb)
				{
					((ElementItem)result).Storyboard = SlideLoader.gg(child, ((ElementItem)result).Host);
				}
				if (child.Name == AttributeNames.Ps91v8rKO6)
				{
					// One run is added per matching child, in document order.
					result.Runs.Add(SlideLoader.gf(child));
				}
				if (child.Name == AttributeNames.eOQ1XJA7n3)
				{
					result.Border = child.OuterXml;
				}
				if (child.Name == AttributeNames.G8ieUUfURg)
				{
					((ElementItem)result).Effect = child.OuterXml;
				}

				if (child.Name == AttributeNames.aau)
				{
					SlideLoader.CBp7BW81m(child, ((ElementItem)result).Bookmarks);

				}
				if (child.Name == AttributeNames.Node)
				{
					((ElementItem)result).Schedule = SlideLoader.j4Jydio9Y(child, packagePath);
				}

				if (child.Name == AttributeNames.File)
				{
					result.Transition = SlideLoader.Pcjr8BndI(child, extractDirectory);
				}


			}

			
			foreach (XmlAttribute attribute in node.Attributes)
			{
				if (attribute.Name == AttributeNames.NMD1H0ti6N)
				{
					((ElementItem)result).Name = attribute.Value;
				}

				// The attribute with the same name as this entry's element is stored as
				// ElementType.
				if (attribute.Name == AttributeNames.EPg33y7OOh)
				{
					((ElementItem)result).ElementType = attribute.Value;
				}

				if (attribute.Name == AttributeNames.XHNlWoR3e0)
				{

					result.FontFamily = attribute.Value;
				}
				if (attribute.Name == AttributeNames.rkelB0gXw2)
				{

					((ElementItem)result).FontSize = attribute.Value;
				}
				if (attribute.Name == AttributeNames.ONWlmeyOOH)
				{
					((ElementItem)result).YEyuaYdqm = attribute.Value;
				}

				if (attribute.Name == AttributeNames.WFHlgy5YSc)
				{
					result.baa = LayoutHelper.ParseInt(attribute.Value);
				}
				if (attribute.Name == AttributeNames.aej)
				{
					((ElementItem)result).Bounds = Rect.Parse(attribute.Value);
				}

				if (attribute.Name == AttributeNames.sr9lA6ccZk)
				{
					((ElementItem)result).Background = LayoutHelper.ParseBrush(attribute.Value);
				}

				if (attribute.Name == AttributeNames.YSb3ApehFP)
				{
					((ElementItem)result).Opacity = LayoutHelper.ParseNumber(attribute.Value);
				}
				if (attribute.Name == AttributeNames.sNC3WySmYA + AttributeNames.Tt73X3knmt)
				{
					result.TransitionDuration = LayoutHelper.ParseNumber(attribute.Value);
				}
				if (attribute.Name == AttributeNames.ib8py53Ksm)
				{
					result.Visible = Convert.ToBoolean(attribute.Value);
				}

				if (attribute.Name == AttributeNames.ys + AttributeNames.wCakC3v4R)
				{
					result.AutoPlay = Convert.ToBoolean(attribute.Value);
				}
			}
			return result;
		}
		/// <summary>
		/// Reads a path element: raw XML for two child elements, then bounds, order, closed flag,
		/// kind, title and point list from the attributes.
		/// </summary>
		private PathEditor.PathNode ReadShape(XmlNode node)
		{
			PathEditor.PathNode result = new PathEditor.PathNode();
			
			foreach (XmlNode child in node.ChildNodes)
			{
				
				if (child.Name == AttributeNames.C5GecEavVc)
				{
					result.feyZwptUe = child.OuterXml;
				}
				if (child.Name == AttributeNames.G8ieUUfURg)
				{
					result.TransformXaml = child.OuterXml;
				}
			}


			foreach (XmlAttribute attribute in node.Attributes)
			{
				if (attribute.Name == AttributeNames.aej)
				{
					result.MK33YB52p0 = Rect.Parse(attribute.Value);
				}

				if (attribute.Name == AttributeNames.k3L391GBn3)
				{
					result.Order = LayoutHelper.ParseInt(attribute.Value);
				}

				if (attribute.Name == AttributeNames.s9X3JnWAur)
				{
					result.IsClosed = Convert.ToBoolean(attribute.Value);
				}
				// Maps four known values to IcP4PjQaq. Any other value leaves the member at its
				// default.
				if (attribute.Name == AttributeNames.A3DI26u39)
				{
					if (attribute.Value == AttributeNames.zp)
					{
						((PathElements.PathElement)result).IcP4PjQaq = App.Tree.ItemKind.NdJMyDJkl7el8jkll0S.scLMFdpZ0AVgxlBWCdq;
					}
					if (attribute.Value == AttributeNames.n9slVbfpo2)
					{
						((PathElements.PathElement)result).IcP4PjQaq = App.Tree.ItemKind.NdJMyDJkl7el8jkll0S.prdhKQFe9MnOON9YzHN;
					}
					if (attribute.Value == AttributeNames.aaq)
					{
						((PathElements.PathElement)result).IcP4PjQaq = App.Tree.ItemKind.NdJMyDJkl7el8jkll0S.mRu5Nu2BS7NNNBjYdSZ;
					}
					if (attribute.Value == AttributeNames.ZaalpQNqZP)
					{
						((PathElements.PathElement)result).IcP4PjQaq = App.Tree.ItemKind.NdJMyDJkl7el8jkll0S.hBXLtSb3vfJ40qkzfeN;
					}
				}

				if (attribute.Name == AttributeNames.FfZJCP1leo)
				{
					result.Title = attribute.Value;
				}
				// Points are space-separated x,y pairs parsed with the invariant culture. For 0,0
				// 10,5.5 bad 3 the result is (0,0) and (10,5.5): bad and 3 do not split into two
				// parts, and empty pieces from double spaces are skipped the same way.
				if (attribute.Name == AttributeNames.aei)
				{
					string[] pairs = attribute.Value.Split(' ');
					foreach (string pair in pairs)
					{
						string[] coordinates = pair.Split(',');
						if (coordinates.Length == 2)
						{
							// A pair with a number that cannot be parsed is dropped without
							// stopping the rest of the list.
							try
							{
								Point point = new Point(Convert.ToDouble(coordinates[0], CultureInfo.InvariantCulture), Convert.ToDouble(coordinates[1], CultureInfo.InvariantCulture));
								result.Points.Add(point);
							}
							catch { }
						}

					}

				}
			}


			return result;
		}
		/// <summary>
		/// Reads attributes before children, which is the reverse of most other readers. Children
		/// can hold nested albums, read recursively, and other item kinds, all collected in Items
		/// in document order.
		/// </summary>
		private PhotoAlbum ReadAlbum(XmlNode node)
		{
			PhotoAlbum result = new PhotoAlbum();
			
			foreach (XmlAttribute attribute in node.Attributes)
			{
				if (attribute.Name == AttributeNames.Ellipsis)
				{
					result.Ellipsis = attribute.Value;
				}

				if (attribute.Name == AttributeNames.NMD1H0ti6N)
				{
					result.CJ3O5ZIZ9 = attribute.Value;
				}
				if (attribute.Name == AttributeNames.aej)
				{
					result.Bounds = Rect.Parse(attribute.Value);
				}
				if (attribute.Name == AttributeNames.sr9lA6ccZk)
				{
					result.tbdFiqJgj = LayoutHelper.ParseBrush(attribute.Value);
				}

				if (attribute.Name == AttributeNames.Bi9MVP5ZRd)
				{
					result.thw9ZhYP2 = LayoutHelper.ParseFlag(attribute.Value);
				}

				if (attribute.Name == AttributeNames.YSb3ApehFP)
				{
					result.Opacity = LayoutHelper.ParseNumber(attribute.Value);
				}

				if (attribute.Name == AttributeNames.sNC3WySmYA + AttributeNames.Tt73X3knmt)
				{
					result.TransitionDuration = LayoutHelper.ParseNumber(attribute.Value);
				}
				if (attribute.Name == AttributeNames.ib8py53Ksm)
				{
					result.Visible = Convert.ToBoolean(attribute.Value);
				}

				if (attribute.Name == AttributeNames.L2SVdcvSHe + AttributeNames.PfgV3QX4vt)
				{
					result.CornerRadius = LayoutHelper.ParseNumber(attribute.Value);
				}
				if (attribute.Name == AttributeNames.KnhdLfhPkW)
				{
					result.Spacing = LayoutHelper.ParseNumber(attribute.Value);
				}

				// A layout-mode value matching none of the three names leaves Mode unchanged.
				if (attribute.Name == AttributeNames.y7OphCnFKR)
				{
					if (attribute.Value == AttributeNames.DGJdOIlBvE)
					{
						result.Mode = ItemGroup.LayoutMode.NextExecuted;
					}
					if (attribute.Value == AttributeNames.sbVdouqiFG)
					{
						result.Mode = ItemGroup.LayoutMode.Slideshow;
					}
					if (attribute.Value == AttributeNames.qZpb6KqIDb)
					{
						result.Mode = ItemGroup.LayoutMode.Publish;
					}


				}


				// The source location is split in two: the extraction folder and the file name
				// from the attribute.
				if (attribute.Name == AttributeNames.TJopbScdfT)
				{
					result.SourceFolder = extractDirectory;
					result.Source = attribute.Value;
				}



			}



			foreach (XmlNode child in node.ChildNodes)
			{
				// Both of these child kinds are stored as raw XML in upLyWcmBL, in document order.
				if (child.Name == AttributeNames.G8ieUUfURg)
				{
					result.upLyWcmBL.Add(child.OuterXml);
				}

				if (child.Name == AttributeNames.eOQ1XJA7n3)
				{
					result.upLyWcmBL.Add(child.OuterXml);
				}
				if (child.Name == AttributeNames.gvSzRxQmU)
				{
					BitmapItem item = ReadBitmap(child);
					if (item != null)
					{
						result.Items.Add(item);
					}

				}
				if (child.Name == AttributeNames.mB93YwYwq8)
				{
					FourthGroupEntry item = ReadFourthGroupEntry(child);
					if (item != null)
					{
						result.Items.Add(item);
					}
				}
				if (child.Name == AttributeNames.EPg33y7OOh)
				{
					FifthGroupEntry item = ReadFifthGroupEntry(child);
					if (item != null)
					{
						result.Items.Add(item);

					}
				}
				if (child.Name == AttributeNames.Cav3dfWPrs)
				{
					PathEditor.PathNode item = ReadShape(child);
					if (item != null)
					{
						result.Items.Add(item);

					}
				}
				if (child.Name == AttributeNames.oKN3VOcncJ)
				{
					PhotoAlbum item = ReadAlbum(child);
					if (item != null)
					{
						result.Items.Add(item);

					}

				}
				if (child.Name.EndsWith(AttributeNames.WsBhAFkH2))
				{
					ElementModels.AnimationBase entry = CreateNodeEntry(child, result);
					if (entry != null)
					{
						result.Animations.Add(entry);
					}
				}

				if (child.Name == AttributeNames.aau)
				{
					SlideLoader.CBp7BW81m(child, result.Bookmarks);
				}

				if (child.Name == AttributeNames.Node)
				{
					result.Schedule = SlideLoader.j4Jydio9Y(child, packagePath);
				}

				if (child.Name == AttributeNames.File)
				{
					result.BVWzhiuss = SlideLoader.Pcjr8BndI(child, extractDirectory);
				}



			}

			return result;
		}
		/// <summary>
		/// True for an element the writer names after an effect host's kind.
		/// </summary>
		private static bool IsEffectHostName(string name)
		{
			return name == AttributeNames.EffectHost || EffectHostBase.GetKindNames().Contains(name);
		}

		/// <summary>
		/// The host element's children, with the items the writer puts inside its Animators
		/// element read alongside them (GetHostList tells the two apart).
		/// </summary>
		private static List<XmlNode> GetHostChildren(XmlNode node)
		{
			List<XmlNode> children = new List<XmlNode>();
			foreach (XmlNode child in node.ChildNodes)
			{
				// Only one level is unwrapped: the children of an Animators element are added as
				// they stand, even if one of them is itself an Animators element.
				if (child.Name == AttributeNames.Animators)
					foreach (XmlNode item in child.ChildNodes) children.Add(item);
				else
					children.Add(child);
			}
			return children;
		}

		/// <summary>
		/// The host's list for an item read from the host element: the writer puts animators
		/// inside its Animators element and deferred items straight in the host element.
		/// </summary>
		private static List<object> GetHostList(EffectHostBase host, XmlNode child)
		{
			// Relies on ParentNode, which works because GetHostChildren collects the original
			// nodes and does not copy them.
			return child.ParentNode.Name == AttributeNames.Animators ? host.Animators : host.DeferredItems;
		}

		/// <summary>
		/// The kind name is everything before the first occurrence of the suffix. An element named
		/// Fade followed by the suffix yields Fade. Properties are filled by SlideLoader before the
		/// entry loads the rest of the node itself.
		/// </summary>
		private ElementModels.AnimationBase CreateNodeEntry(XmlNode node, object owner)
		{
			int suffixIndex = node.Name.IndexOf(AttributeNames.WsBhAFkH2);
			ElementModels.AnimationBase result = ElementModels.AnimationBase.Create(node.Name.Substring(0, suffixIndex), owner);
			SlideLoader.llMaLeRUl(node, result.Properties);
			result.Load(node);
			return result;
		}

	}

}
