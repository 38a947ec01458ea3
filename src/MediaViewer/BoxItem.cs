/*
 * Builds a box's playback content from a folder and shows it in an overlay window. ScanFolder
 * walks the folder's files and turns runs of images into photo slides, videos into timed labels
 * (through LoadMediaItem), and other files into loaded pages whose children are merged in. Each
 * result is placed on one running offset so the items play back to back, and the box's own
 * timeline is then set to end at that total. GetTimeline, AttachOwner and TrimTimeline reset,
 * adopt and cut the clocks of merged items. ShowOverlay builds a borderless window, optionally
 * split into a strip and a content area, and leaves drawing to BuildStrip and BuildFrames.
 */
using System.Runtime.CompilerServices;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;

using LabelItems;
using PackageManifests;
using LayoutItems;
using Playback;
using PackageFitting;
using TaskScheduling;
using Slides;
using AnimatedLayout;
using PhotoSlideshow;
using AnimationTimelines;
using App.Strings;
using App.Tree;
using FrameItems;
using AsMxwWeLafowvSYr9iT;

namespace MediaViewer
{
	internal partial class BoxItem
	{
        /// <summary>
        /// Opens a media item and wraps it in a label that shows it for its natural length. Returns
        /// null if opening throws, if the item has no player, or if the duration never becomes
        /// known.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private LabelItem LoadMediaItem(LayoutItem a) {
			// Any failure to open is swallowed here, so callers only see a null label and skip the
			// file.
			try {
				a.Open();
			} catch {
				return null;
			}
			if (a.Player != null) {
				int waited = 0;
				// The duration is polled every 50 ms. The check is waited > 1000, so it gives up
				// after the 21st sleep (waited = 1050), about a second in all, and stops the
				// player before returning null.
				while (a.Player.NaturalDuration.HasTimeSpan == false) {
					System.Threading.Thread.Sleep(50);
					waited += 50;
					if (waited > 1000) {
						a.Player.Stop();
						return null;
					}
				}
				// The player is stopped once the length is known, because only the duration is
				// needed here and playback is driven later by the clocks.
				a.Player.Stop();
				double seconds = a.Player.NaturalDuration.TimeSpan.TotalSeconds;
				// Both the item and its label get the same two keyframes: visible at 0 and hidden
				// at the media length. For a 12.5 s clip that is Visible at 0 and Hidden at 12.5
				// s, so the label's clock duration matches the clip.
				a.Clock = new PlaybackClock();
				a.Clock.KeyFrames = new List<KeyFrame>();
				KeyFrame frame = new KeyFrame(TimeSpan.FromSeconds(0), Visibility.Visible);
				a.Clock.KeyFrames.Add(frame);
				frame = new KeyFrame(TimeSpan.FromSeconds(seconds), Visibility.Hidden);
				a.Clock.KeyFrames.Add(frame);
				a.StartOffset = TimeSpan.Zero;
				LabelItem label;
				label = new LabelItem();
				// The label takes this box's full Bounds, so a video fills the box.
				label.Bounds = Bounds;
				label.Items.Add(a);
				label.Clock = new PlaybackClock();
				label.Clock.KeyFrames = new List<KeyFrame>();
				frame = new KeyFrame(TimeSpan.FromSeconds(0), Visibility.Visible);
				label.Clock.KeyFrames.Add(frame);
				frame = new KeyFrame(TimeSpan.FromSeconds(seconds), Visibility.Hidden);
				label.Clock.KeyFrames.Add(frame);
				return label;
			}
			return null;
		}

        /// <summary>
        /// Does nothing when Caption is not an existing folder; otherwise Caption is rewritten to
        /// its full path, which LoadSubtitleFiles then reuses.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
		private void ScanFolder() {
			if (System.IO.Directory.Exists(Caption) == false) return;
			Caption = System.IO.Path.GetFullPath(Caption);
			string[] files = System.IO.Directory.GetFiles(Caption);
			TimeSpan offset = TimeSpan.Zero;
			// Each outer pass takes a run of consecutive image files and stops at the first video
			// or other file. The inner loop sets index to that stopping file and the outer index++
			// moves past it. For [a.jpg, b.jpg, c.mp4, d.x] the first pass gives images a and b
			// plus video c (index 2), and the next pass starts at d.x.
			for (int index = 0;index < files.Length;index ++) {
				object video = null;
				List<string> images = new List<string>();
				string file = files[index];
				bool reachedEnd = true;
				for (int next=index;next < files.Length;next++) {
					file = files[next];
					if (LayoutHelper.IsVideoFile(file.ToLower())) {
						video = new LayoutItem(file);
						index = next;
						reachedEnd = false;
						break;
					} else if (LayoutHelper.IsImageFile(file.ToLower())) {
						images.Add(file);
					} else {
						index = next;
						reachedEnd = false;
						break;
					}
				}
				// When the inner loop runs off the end, only images remain, so this ends the outer
				// loop after they are added; in that case file is an image and the non-media
				// branch below is skipped.
				if (reachedEnd) index = files.Length;
				if (images.Count > 0) {
					PhotoSlide slide = CreatePhotoSlide(images);
					// Each slide or label starts at the current offset, and the offset then grows
					// by its duration, so items play one after another.
					TimeSpan slideDuration = slide.Clock.GetDuration();
					slide.Clock.BeginTime = offset;
					offset += slideDuration;
					Items2.Add(slide);
				}
				if ((video != null) && (video.GetType() == typeof(LayoutItem))) {
					LabelItem label = LoadMediaItem((LayoutItem)video);
					if (label != null) {
						TimeSpan labelDuration = label.Clock.GetDuration();
						label.Clock.BeginTime = offset;
						offset += labelDuration;
						Items2.Add(label);
					}
				} else if (!reachedEnd) {
					string extension = System.IO.Path.GetExtension(file);
					if (extension != AttributeNames.SkippedExtension && extension != AttributeNames.SkippedExtension.ToUpper()) {
						string workFolder = LayoutHelper.GetWorkFolder();
						TimeSpan longest = TimeSpan.Zero;
						SlideLoader loader = new SlideLoader(file, workFolder);
						// With AdjustBounds set, the loaded pages are measured and scaled to fit
						// this box's Bounds before their children are merged.
						if (AdjustBounds) {
							Rect contentBounds = PackageWriter.MeasureBounds(loader.Pages);
							PackageWriter.ScaleToFit(loader.Pages, contentBounds, Bounds);
						}
						// All pages share the same start offset. longest tracks the longest child
						// across every page, and the offset advances once by that value after all
						// pages are processed.
						foreach (ImageItem page in loader.Pages) {
							TimeSpan pageLongest = TimeSpan.Zero;
							foreach (object child in page.Children) {
								PlaybackClock clock = GetTimeline(child);
								// Children whose clocks are not valid are neither merged nor
								// counted toward the durations.
								if (!clock.IsValid()) continue;
								TimeSpan duration = clock.GetDuration();
								if (duration > longest) longest = duration;
								if (duration > pageLongest) pageLongest = duration;
								// A nested box is flattened: its own timed items move into this
								// box, each shifted by the offset and trimmed to the nested box's
								// duration. Other children are moved in directly and shifted.
								if (child.GetType() == typeof(BoxItem)) {
									BoxItem box = (BoxItem)child;
									foreach (object inner in box.Items2) {
										PlaybackClock innerClock = GetTimeline(inner);
										if (!innerClock.IsValid()) continue;
										Items2.Add(inner);
										AttachOwner(inner);
										innerClock.BeginTime += offset;
										TrimTimeline(innerClock, duration);
									}
								} else {
									Items2.Add(child);
									AttachOwner(child);
									clock.BeginTime += offset;
								}
							}
							// Second pass: each non-box child's clock is cut to the longest
							// duration on its page, using the type checks that GetTimeline uses.
							// Children of other types pass a null clock, which TrimTimeline
							// ignores.
							foreach (object child in page.Children) {
								if (child.GetType() == typeof(BoxItem)) continue;
								PlaybackClock childClock = null;
								if (child.GetType() == typeof(PhotoSlide)) {
									childClock = ((PhotoSlide)child).Clock;
								}
								if (EffectHostBase.IsKnownType(child)) {
									childClock = ((EffectHostBase)child).Clock;
								}
								if (child.GetType() == typeof(LabelItem)) {
									childClock = ((LabelItem)child).Clock;
								}
								if (child.GetType() == typeof(FrameItem)) {
									childClock = ((FrameItem)child).Clock;
								}
								TrimTimeline(childClock, pageLongest);
							}
						}
						offset += longest;
					}
				}
			}
			// The box's own timeline is reduced to its first two keyframes, with the second moved
			// to the total offset, so it spans exactly the scanned content; at least two keyframes
			// must already exist.
			Timeline.KeyFrames[1].Time = offset;
			List<KeyFrame> frames = new List<KeyFrame>();
			frames.Add(Timeline.KeyFrames[0]);
			frames.Add(Timeline.KeyFrames[1]);
			Timeline.KeyFrames = frames;
			Timeline.Loop = false;
			Timeline.Rebuild();
			LoadSubtitleFiles();
		}

        /// <summary>
        /// Loads every file in the Caption folder that matches the catalog-named pattern with the
        /// package extension, and adds its entries to the shared bookmark list. Any exception stops
        /// the loop silently, and entries added before the failure stay.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
		private void LoadSubtitleFiles() {
			string[] files = null;
			try {
				files = System.IO.Directory.GetFiles(Caption, TextCatalog.GetString(40052)+AttributeNames.PackageExtension);
				foreach (string file in files) {
					string workFolder = LayoutHelper.GetWorkFolder();
					ManifestLoader loader = new ManifestLoader(file, workFolder, true);
					ItemKind.Bookmarks.AddRange(loader.Entries);
				}
			} catch {}
		}

        /// <summary>
        /// Starts a merged item and makes this box its owner; photo slides record it as their
        /// cacheStore instead. Null and unmatched types are ignored.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
		private void AttachOwner(object a) {
			if (a == null) return;
			if (a.GetType() == typeof(PhotoSlide)) {
				((PhotoSlide)a).StartPresentation();
				((PhotoSlide)a).cacheStore = this;
			}
			if (EffectHostBase.IsKnownType(a)) {
				((EffectHostBase)a).Start();
				((EffectHostBase)a).Owner = this;
			}
			if (a.GetType() == typeof(LabelItem)) {
				((LabelItem)a).Start();
				((LabelItem)a).Owner = this;
			}
			if (a.GetType() == typeof(FrameItem)) {
				((FrameItem)a).Start();
				((FrameItem)a).Owner = this;
			}
		}

        /// <summary>
        /// Returns an item's clock after resetting it and seeking it to zero, so the durations read
        /// by ScanFolder start from a clean state. Types are matched exactly, apart from the
        /// EffectHostBase check, and an unmatched type gives null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
		private PlaybackClock GetTimeline(object a) {
			if (a.GetType() == typeof(BoxItem)) {
				BoxItem box = (BoxItem)a;
				if (box.Timeline != null) {
					box.Timeline.Reset();
					box.Timeline.Seek(TimeSpan.Zero);
				}
				return box.Timeline;
			}
			if (a.GetType() == typeof(PhotoSlide)) {
				PhotoSlide slide = (PhotoSlide)a;
				if (slide.Clock != null) {
					slide.Clock.Reset();
					slide.Clock.Seek(TimeSpan.Zero);
				}
				return slide.Clock;
			}
			if (EffectHostBase.IsKnownType(a)) {
				EffectHostBase host = (EffectHostBase)a;
				if (host.Clock != null) {
					host.Clock.Reset();
					host.Clock.Seek(TimeSpan.Zero);
				}
				return host.Clock;
			}
			if (a.GetType() == typeof(LabelItem)) {
				LabelItem label = (LabelItem)a;
				if (label.Clock != null) {
					label.Clock.Reset();
					label.Clock.Seek(TimeSpan.Zero);
				}
				return label.Clock;
			}
			if (a.GetType() == typeof(FrameItem)) {
				FrameItem frame = (FrameItem)a;
				if (frame.Clock != null) {
					frame.Clock.Reset();
					frame.Clock.Seek(TimeSpan.Zero);
				}
				return frame.Clock;
			}
			return null;
		}

        /// <summary>
        /// Cuts a clock so it ends by time b: it finds the first non-hidden keyframe later than b
        /// and removes it and every keyframe after it. For frames Visible 0, Hidden 5, Visible 8,
        /// Hidden 12 with b = 6 s, the cut is at index 2, leaving 0 and 5.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
		private void TrimTimeline(PlaybackClock a, TimeSpan b) {
			// Null clocks, clocks with fewer than two keyframes, and limits under one second are
			// left unchanged.
			if ((a == null) || (a.KeyFrames == null) || (a.KeyFrames.Count < 2) || (b < TimeSpan.FromSeconds(1))) return;
			int cutIndex = a.KeyFrames.Count;
			for (int i=0;i < a.KeyFrames.Count;i++) {
				KeyFrame frame = a.KeyFrames[i];
				if (frame.State == Visibility.Hidden) continue;
				if (frame.Time > b) {
					cutIndex = i;
					break;
				}
			}
			// Removal runs from the end so that earlier indices stay valid while items are
			// deleted.
			for (int i = a.KeyFrames.Count - 1;i >= cutIndex;i --) a.KeyFrames.RemoveAt(i);
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
		public void ShowOverlay() {
			// An overlay is shown only when BaseName is neither null nor the none name. An
			// existing window is reshown as is, so the layout below is built once.
			if ((BaseName != AttributeNames.NoneName) && (BaseName != null)) {
				if (OverlayWindow != null) OverlayWindow.Show();
				else {
					OverlayWindow = new Window();
					OverlayWindow.Width = Bounds.Width;
					OverlayWindow.Height = Bounds.Height;
					OverlayWindow.Top = Bounds.Y;
					OverlayWindow.Left = Bounds.X;
					OverlayWindow.WindowStyle = WindowStyle.None;
					OverlayWindow.AllowsTransparency = true;
					OverlayWindow.Background = Brushes.Transparent;
					OverlayWindow.ShowInTaskbar = false;
					OverlayWindow.Topmost = true;
					// A margin under 10 turns off the split. The margin is clamped to 2 below the
					// height when pinned, or the width otherwise, so the second area keeps a
					// positive size.
					if (ItemMargin < 10) isSplit = false;
					if (IsPinned == true) {
						if (ItemMargin > Bounds.Height - 2) ItemMargin = Bounds.Height - 2;
					} else {
						if (ItemMargin > Bounds.Width - 2) ItemMargin = Bounds.Width - 2;
					}
					Grid grid = new Grid();
					RowDefinition row = new RowDefinition();
					ColumnDefinition column = new ColumnDefinition();
					// IsPinned stacks the strip above the content as grid rows; otherwise they sit
					// side by side as columns, the strip taking ItemMargin and the content the
					// rest.
					if (isSplit == true) {
						if (IsPinned == true) {
							row.Height = new GridLength(ItemMargin);
							grid.RowDefinitions.Add(row);
							row = new RowDefinition();
							row.Height = new GridLength(Bounds.Height - ItemMargin);
							grid.RowDefinitions.Add(row);
						} else {
							column.Width = new GridLength(ItemMargin);
							grid.ColumnDefinitions.Add(column);
							column = new ColumnDefinition();
							column.Width = new GridLength(Bounds.Width - ItemMargin);
							grid.ColumnDefinitions.Add(column);
						}
					} else {
						if (IsPinned == true) {
							row.Height = new GridLength(Bounds.Height);
							grid.RowDefinitions.Add(row);
						} else {
							column.Width = new GridLength(Bounds.Width);
							grid.ColumnDefinitions.Add(column);
						}
					}
					OverlayWindow.Content = grid;
					ScrollViewer viewer= null;
					// Without a border, the width and background color fields themselves are set
					// to zero and transparent, so later builds see those values too.
					if (HasBorder == false) {
						BorderWidth = 0;
						BackgroundColor = Colors.Transparent;
					}
					SolidColorBrush borderBrush = new SolidColorBrush(BackgroundColor);
					if (isSplit == true) {
						firstCanvas = new Canvas();
						if (IsPinned == true) {
							firstCanvas.Height = ItemMargin;
						} else {
							firstCanvas.Width = ItemMargin;
						}
						// The strip's brush depends on SD0JdorDWp: AccentColor when it is true,
						// otherwise a black at alpha 5.
						SolidColorBrush stripBrush = SD0JdorDWp == true ? new SolidColorBrush(AccentColor) : new SolidColorBrush(Color.FromArgb(5, 0, 0, 0));
						firstCanvas.Background = stripBrush;
						// The strip takes touch manipulation and mouse drag events, and sits in a
						// ScrollViewer with hidden bars so that it is moved by these handlers
						// rather than by scroll bars.
						firstCanvas.IsManipulationEnabled = true;
						firstCanvas.ManipulationStarting += new EventHandler<ManipulationStartingEventArgs>(OnStripManipulationStarting);
						firstCanvas.ManipulationInertiaStarting += new EventHandler<ManipulationInertiaStartingEventArgs>(OnStripManipulationInertiaStarting);
						firstCanvas.ManipulationDelta += new EventHandler<ManipulationDeltaEventArgs>(OnStripManipulationDelta);
						firstCanvas.MouseMove += new MouseEventHandler(OnStripMouseMove);
						firstCanvas.MouseLeftButtonDown += new MouseButtonEventHandler(OnStripMouseLeftButtonDown);
						firstCanvas.MouseLeftButtonUp += new MouseButtonEventHandler(OnStripMouseLeftButtonUp);
						viewer = new ScrollViewer();
						if (IsPinned == true) {
							viewer.Width = Bounds.Width;
							viewer.Height = ItemMargin;
						} else {
							viewer.Width = ItemMargin;
							viewer.Height = Bounds.Height;
						}
						viewer.HorizontalScrollBarVisibility = ScrollBarVisibility.Hidden;
						viewer.VerticalScrollBarVisibility = ScrollBarVisibility.Hidden;
						viewer.Content = firstCanvas;
						firstBorder = new Border();
						firstBorder.BorderThickness = new Thickness(BorderWidth, BorderWidth, BorderWidth, BorderWidth);
						firstBorder.BorderBrush = borderBrush;
						firstBorder.Child = viewer;
						grid.Children.Add(firstBorder);
						firstScroll = viewer;
					}
					secondBorder = new Border();
					secondBorder.BorderBrush = borderBrush;
					if (IsPinned == true) {
						secondBorder.Width = Bounds.Width;
						secondBorder.Height = Bounds.Height - ItemMargin - 2;
					} else {
						secondBorder.Width = Bounds.Width - ItemMargin - 2;
						secondBorder.Height = Bounds.Height;
					}
					grid.Children.Add(secondBorder);
					secondBorder.BorderThickness = new Thickness(BorderWidth, BorderWidth, BorderWidth, BorderWidth);
					// When split, the content border goes into the second row or column and drops
					// its thickness on the edge it shares with the strip border, so the two edges
					// don't double up.
					if (isSplit == true) {
						if (IsPinned == true) {
							secondBorder.BorderThickness = new Thickness(BorderWidth, 0, BorderWidth, BorderWidth);
							Grid.SetRow(secondBorder, 1);
						} else {
							secondBorder.BorderThickness = new Thickness(0, BorderWidth, BorderWidth, BorderWidth);
							Grid.SetColumn(secondBorder, 1);
						}
					}
					// The content canvas is fixed on one axis only, the width when pinned and the
					// height otherwise, leaving the other axis free to grow.
					contentCanvas = new Canvas();
					if (IsPinned == true) {
						contentCanvas.Width = Bounds.Width;
					} else {
						contentCanvas.Height = Bounds.Height;
					}
					SolidColorBrush contentBrush = SD0JdorDWp == true ? new SolidColorBrush(AccentColor) : new SolidColorBrush(Color.FromArgb(5, 0, 0, 0));
					contentCanvas.Background = contentBrush;
					viewer = new ScrollViewer();
					viewer.Width = secondBorder.Width;
					viewer.Height = secondBorder.Height;
					viewer.HorizontalScrollBarVisibility = ScrollBarVisibility.Hidden;
					viewer.VerticalScrollBarVisibility = ScrollBarVisibility.Hidden;
					viewer.Content = contentCanvas;
					scrollViewer = viewer;
					// The strip and content fields must be assigned before BuildStrip and
					// BuildFrames run, and both run before the window is first shown.
					BuildStrip();
					BuildFrames();
					OverlayWindow.Show();
				}
			}
		}
	}
}
