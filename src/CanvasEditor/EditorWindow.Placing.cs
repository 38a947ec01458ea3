/*
 * Puts loaded items onto the editor's canvases and timelines. RenderBlock takes one block and its
 * top-level content, builds a bordered element sized and placed from the content's Bounds, and
 * attaches its visibility entries to OverlayCanvas. It adds a full-width clip to the block's
 * handler track and registers the content with the timelines, then hands the content's children to
 * PlaceItem. PlaceItem prepares each child and puts its visual on MainCanvas where it has one. It
 * also builds its visibility entries, adds a clip to the parent's track and collects the clip's
 * marker into the parent's annotation list. ResetCanvas empties all of this shared state before a
 * new load.
 */
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using System.Windows.Media;
using System.Runtime.CompilerServices;

namespace CanvasEditor
{
	internal partial class EditorWindow : Window
	{
		/// <summary>
		/// Places one child item on its parent's track: the clip is width by 20, and callers pass
		/// half the parent track width, so a 400-wide track gives 200-wide clips. Each test uses
		/// GetType() == typeof(...), which matches only the exact runtime type, so at most one
		/// branch runs and subclasses or unlisted types are skipped without error. Markers of
		/// created clips are appended to rows, the caller's annotation list.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void PlaceItem(object item, ScalableBlocks.ScalableItem track, List<ElementAnnotations.Annotation> rows, double width)
		{
			// The album is also entered in SecondaryTimeline, and after its own clip is added its
			// items are placed on the album's own track, one level deeper.
			if (item.GetType() == typeof(Albums.PhotoAlbum))
			{
				Albums.PhotoAlbum album = (Albums.PhotoAlbum)item;
				// Prepare runs only when IsPrepared is false, so an album placed a second time is
				// not prepared again.
				if (!album.IsPrepared)
				{
					album.Prepare();
				}
				MainCanvas.Children.Add(album.Visual);
				// The MouseDown hookup is done only for albums and bitmaps; the other kinds are
				// added through helpers or get no canvas visual here.
				album.Visual.MouseDown += HandleMouseDown;
				// BuildVisibilityEntries can return null, in which case nothing is attached; the
				// result is stored on the item either way.
				album.VisibilityEntries = AnimationTimelines.LayoutHelper.BuildVisibilityEntries(album.MainStoryboard, album);
				if (album.VisibilityEntries != null)
				{
					AttachVisibilityEntries(album.VisibilityEntries, MainCanvas);
				}
				BoardLayout.ClipControl clip = MainTimeline.CreateClip(album, width);
				track.AddClip(clip, new Size(width, 20));
				// Not every clip carries a marker, so null markers are kept out of rows.
				if (clip.Marker != null)
				{
					rows.Add(clip.Marker);
				}
				SecondaryTimeline.AddEntry(album);
				// The album's children get half of its own track width, for example TrackWidth 300
				// gives 150-wide clips, and go into album.Annotations rather than the caller's
				// rows.
				PlaceAlbumItems(album, album.Track, album.Annotations, album.Track.TrackWidth / 2.0);
			}
			if (item.GetType() == typeof(Bitmaps.BitmapItem))
			{
				Bitmaps.BitmapItem bitmapItem = (Bitmaps.BitmapItem)item;
				if (!bitmapItem.IsPrepared)
				{
					bitmapItem.Prepare();
				}
				MainCanvas.Children.Add(bitmapItem.Visual);
				bitmapItem.Visual.MouseDown += HandleMouseDown;
				bitmapItem.VisibilityEntries = AnimationTimelines.LayoutHelper.BuildVisibilityEntries(bitmapItem.MainStoryboard, bitmapItem);
				if (bitmapItem.VisibilityEntries != null)
				{
					AttachVisibilityEntries(bitmapItem.VisibilityEntries, MainCanvas);
				}
				BoardLayout.ClipControl clip = MainTimeline.CreateClip(bitmapItem, width);
				track.AddClip(clip, new Size(width, 20));
				if (clip.Marker != null)
				{
					rows.Add(clip.Marker);
				}
			}
			// The prepared flag and storyboard are read through the Overlays.OverlayItem view of
			// the entry, and the visual is added by AddFourthEntry rather than straight onto
			// MainCanvas.
			if (item.GetType() == typeof(ShapeEntries.FourthGroupEntry))
			{
				ShapeEntries.FourthGroupEntry fourthEntry = (ShapeEntries.FourthGroupEntry)item;
				if (!((Overlays.OverlayItem)fourthEntry).IsPrepared)
				{
					fourthEntry.Prepare();
				}
				AddFourthEntry(fourthEntry);
				fourthEntry.VisibilityEntries = AnimationTimelines.LayoutHelper.BuildVisibilityEntries(((Overlays.OverlayItem)fourthEntry).MainStoryboard, fourthEntry);
				if (fourthEntry.VisibilityEntries != null)
				{
					AttachVisibilityEntries(fourthEntry.VisibilityEntries, MainCanvas);
				}
				BoardLayout.ClipControl clip = MainTimeline.CreateClip(fourthEntry, width);
				track.AddClip(clip, new Size(width, 20));
				if (clip.Marker != null)
				{
					rows.Add(clip.Marker);
				}
			}
			// Works like the fourth-group branch, but reads IsPrepared, MainStoryboard and
			// VisibilityEntries through the Markers.ElementItem view and adds the entry with
			// AddFifthEntry.
			if (item.GetType() == typeof(TextEntries.FifthGroupEntry))
			{
				TextEntries.FifthGroupEntry fifthEntry = (TextEntries.FifthGroupEntry)item;
				if (!((Markers.ElementItem)fifthEntry).IsPrepared)
				{
					fifthEntry.Prepare();
				}
				AddFifthEntry(fifthEntry);
				((Markers.ElementItem)fifthEntry).VisibilityEntries = AnimationTimelines.LayoutHelper.BuildVisibilityEntries(((Markers.ElementItem)fifthEntry).MainStoryboard, fifthEntry);
				if (((Markers.ElementItem)fifthEntry).VisibilityEntries != null)
				{
					AttachVisibilityEntries(((Markers.ElementItem)fifthEntry).VisibilityEntries, MainCanvas);
				}
				BoardLayout.ClipControl clip = MainTimeline.CreateClip(fifthEntry, width);
				track.AddClip(clip, new Size(width, 20));
				if (clip.Marker != null)
				{
					rows.Add(clip.Marker);
				}
			}
			// Audio items are prepared every time with no IsPrepared check, and nothing is added
			// to MainCanvas; they get only visibility entries and a timeline clip.
			if (item.GetType() == typeof(AudioItems.AudioItem))
			{
				AudioItems.AudioItem audioItem = (AudioItems.AudioItem)item;
				audioItem.Prepare();
				audioItem.VisibilityEntries = AnimationTimelines.LayoutHelper.BuildVisibilityEntries(audioItem.MainStoryboard, audioItem);
				if (audioItem.VisibilityEntries != null)
				{
					AttachVisibilityEntries(audioItem.VisibilityEntries, MainCanvas);
				}
				BoardLayout.ClipControl clip = MainTimeline.CreateClip(audioItem, width);
				track.AddClip(clip, new Size(width, 20));
				if (clip.Marker != null)
				{
					rows.Add(clip.Marker);
				}
			}
			// Layout items follow the same path as audio items: unconditional Prepare, then
			// visibility entries and a clip, with no canvas visual.
			if (item.GetType() == typeof(LayoutItems.LayoutItem))
			{
				LayoutItems.LayoutItem layoutItem = (LayoutItems.LayoutItem)item;
				layoutItem.Prepare();
				layoutItem.VisibilityEntries = AnimationTimelines.LayoutHelper.BuildVisibilityEntries(layoutItem.MainStoryboard, layoutItem);
				if (layoutItem.VisibilityEntries != null)
				{
					AttachVisibilityEntries(layoutItem.VisibilityEntries, MainCanvas);
				}
				BoardLayout.ClipControl clip = MainTimeline.CreateClip(layoutItem, width);
				track.AddClip(clip, new Size(width, 20));
				if (clip.Marker != null)
				{
					rows.Add(clip.Marker);
				}
			}
		}

		/// <summary>
		/// Empties both canvases, the sequencer's button models and tracks, both timelines, the
		/// preview player, the selection and the layout helper. It then resets editor state and
		/// nulls the shared Time and CurrentPlayhead on App.Tree.ItemKind, so nothing from the
		/// previous content stays reachable.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ResetCanvas()
		{
			OverlayCanvas.Children.Clear();
			MainCanvas.Children.Clear();
			Sequencer.ButtonModels.Clear();
			Sequencer.ClearTracks();
			MainTimeline.Clear();
			SecondaryTimeline.Clear();
			PreviewPlayer.Clear();
			Selection.Clear();
			AnimationTimelines.LayoutHelper.Reset();
			ResetEditorState();
			App.Tree.ItemKind.Time = null;
			App.Tree.ItemKind.CurrentPlayhead = null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RenderBlock(TaskScheduling.ImageItem block, object content)
		{
			// A null block or null content makes the call do nothing.
			if (block != null && content != null)
			{
				if (content.GetType() == typeof(MediaViewer.BoxItem))
				{
					MediaViewer.BoxItem boxItem = (MediaViewer.BoxItem)content;
					InitializeGroupItem(block, boxItem);
				}
				// Exact-type test again: only EffectHostBase itself matches, not a derived type.
				// Its element uses a gray and spring-green border, and the other container kinds
				// differ only in the second brush.
				if (content.GetType() == typeof(AnimatedLayout.EffectHostBase))
				{
					AnimatedLayout.EffectHostBase effectHost = (AnimatedLayout.EffectHostBase)content;
					effectHost.Prepare();
					effectHost.Element = App.Tree.ItemKind.CreateItemBorder(effectHost, Brushes.Gray, Brushes.SpringGreen, new Size(effectHost.Bounds.Width, effectHost.Bounds.Height));
					Canvas.SetLeft(effectHost.Element, effectHost.Bounds.X);
					Canvas.SetTop(effectHost.Element, effectHost.Bounds.Y);
					effectHost.VisibilityEntries = AnimationTimelines.LayoutHelper.BuildVisibilityEntries(effectHost.MainStoryboard, effectHost);
					if (effectHost.VisibilityEntries != null)
					{
						AttachVisibilityEntries(effectHost.VisibilityEntries, OverlayCanvas);
					}
					// Container clips come from Sequencer.CreateBlockClip and span the handler's
					// full TrackWidth, unlike the halved widths used for children.
					BoardLayout.ClipControl clip = Sequencer.CreateBlockClip(effectHost, block.Handler.TrackWidth);
					block.Handler.AddClip(clip, new Size(block.Handler.TrackWidth, 20));
					AddToCanvas(effectHost);
					MainTimeline.AddEntry(effectHost);
					// Among the container kinds, only the effect host is registered with
					// PreviewPlayer.
					PreviewPlayer.Register(effectHost);
					ActiveTool = App.Tree.ItemKind.DisplayMode.Edit;
					double trackWidth = effectHost.Track.TrackWidth / 2.0;
					// Path nodes are built and added directly and get no clip; every other
					// animator goes through PlaceItem at half the host track width, collecting
					// markers into effectHost.Annotations.
					foreach (object animator in effectHost.Animators)
					{
						if (animator.GetType() == typeof(PathEditor.PathNode))
						{
							PathEditor.PathNode pathNode = (PathEditor.PathNode)animator;
							pathNode.BuildShape();
							AddPathNode(pathNode);
						}
						else
						{
							PlaceItem(animator, effectHost.Track, effectHost.Annotations, trackWidth);
						}
					}
					// Deferred items use the full DeferredTrack width, get clips from
					// PreviewPlayer instead of MainTimeline, and are prepared without an
					// IsPrepared check. They get no visibility entries, and their markers are not
					// collected. Types other than the four tested here are skipped.
					trackWidth = effectHost.DeferredTrack.TrackWidth;
					foreach (object deferred in effectHost.DeferredItems)
					{
						if (deferred.GetType() == typeof(Bitmaps.BitmapItem))
						{
							Bitmaps.BitmapItem bitmapItem = (Bitmaps.BitmapItem)deferred;
							bitmapItem.Prepare();
							AddBitmapItem(bitmapItem);
							BoardLayout.ClipControl bitmapClip = PreviewPlayer.CreateClip(bitmapItem, trackWidth);
							effectHost.DeferredTrack.AddClip(bitmapClip, new Size(trackWidth, 20));
						}
						if (deferred.GetType() == typeof(ShapeEntries.FourthGroupEntry))
						{
							ShapeEntries.FourthGroupEntry fourthEntry = (ShapeEntries.FourthGroupEntry)deferred;
							fourthEntry.Prepare();
							AddFourthEntry(fourthEntry);
							BoardLayout.ClipControl overlayClip = PreviewPlayer.CreateClip(fourthEntry, trackWidth);
							effectHost.DeferredTrack.AddClip(overlayClip, new Size(trackWidth, 20));
						}
						if (deferred.GetType() == typeof(TextEntries.FifthGroupEntry))
						{
							TextEntries.FifthGroupEntry fifthEntry = (TextEntries.FifthGroupEntry)deferred;
							fifthEntry.Prepare();
							AddFifthEntry(fifthEntry);
							BoardLayout.ClipControl elementClip = PreviewPlayer.CreateClip(fifthEntry, trackWidth);
							effectHost.DeferredTrack.AddClip(elementClip, new Size(trackWidth, 20));
						}
						if (deferred.GetType() == typeof(PathEditor.PathNode))
						{
							PathEditor.PathNode pathNode = (PathEditor.PathNode)deferred;
							pathNode.BuildShape();
							AddPathNode(pathNode);
						}
					}
				}
				// Slides use ResetState instead of Prepare and store their border in Target.
				// Visibility comes from IntroStoryboard into pageQueue, and the children are
				// placed on pageRenderer at half its width, collecting markers into
				// slide.annotations.
				if (content.GetType() == typeof(PhotoSlideshow.PhotoSlide))
				{
					PhotoSlideshow.PhotoSlide slide = (PhotoSlideshow.PhotoSlide)content;
					slide.ResetState();
					slide.Target = App.Tree.ItemKind.CreateItemBorder(slide, Brushes.Gray, Brushes.SteelBlue, new Size(slide.Bounds.Width, slide.Bounds.Height));
					Canvas.SetLeft(slide.Target, slide.Bounds.X);
					Canvas.SetTop(slide.Target, slide.Bounds.Y);
					slide.pageQueue = AnimationTimelines.LayoutHelper.BuildVisibilityEntries(slide.IntroStoryboard, slide);
					if (slide.pageQueue != null)
					{
						AttachVisibilityEntries(slide.pageQueue, OverlayCanvas);
					}
					BoardLayout.ClipControl slideClip = Sequencer.CreateBlockClip(slide, block.Handler.TrackWidth);
					block.Handler.AddClip(slideClip, new Size(block.Handler.TrackWidth, 20));
					AddToCanvas(slide);
					MainTimeline.AddEntry(slide);
					ActiveTool = App.Tree.ItemKind.DisplayMode.Edit;
					double slideWidth = slide.pageRenderer.TrackWidth / 2.0;
					foreach (object animation in slide.Animations)
					{
						if (animation.GetType() == typeof(PathEditor.PathNode))
						{
							PathEditor.PathNode pathNode = (PathEditor.PathNode)animation;
							pathNode.BuildShape();
							AddPathNode(pathNode);
						}
						else
						{
							// Non-path animations take PlaceItem's exact-type dispatch, so an
							// animation of a type PlaceItem does not list gets no visual and no
							// clip.
							PlaceItem(animation, slide.pageRenderer, slide.annotations, slideWidth);
						}
					}
				}
				// Frames pass every child to PlaceItem with no path-node case, so only children of
				// the types PlaceItem matches are placed.
				if (content.GetType() == typeof(FrameItems.FrameItem))
				{
					FrameItems.FrameItem frameItem = (FrameItems.FrameItem)content;
					frameItem.Prepare();
					frameItem.Element = App.Tree.ItemKind.CreateItemBorder(frameItem, Brushes.Gray, Brushes.Silver, new Size(frameItem.Bounds.Width, frameItem.Bounds.Height));
					Canvas.SetLeft(frameItem.Element, frameItem.Bounds.X);
					Canvas.SetTop(frameItem.Element, frameItem.Bounds.Y);
					frameItem.VisibilityEntries = AnimationTimelines.LayoutHelper.BuildVisibilityEntries(frameItem.MainStoryboard, frameItem);
					if (frameItem.VisibilityEntries != null)
					{
						AttachVisibilityEntries(frameItem.VisibilityEntries, OverlayCanvas);
					}
					BoardLayout.ClipControl frameClip = Sequencer.CreateBlockClip(frameItem, block.Handler.TrackWidth);
					block.Handler.AddClip(frameClip, new Size(block.Handler.TrackWidth, 20));
					AddToCanvas(frameItem);
					MainTimeline.AddEntry(frameItem);
					ActiveTool = App.Tree.ItemKind.DisplayMode.Edit;
					double frameWidth = frameItem.Track.TrackWidth / 2.0;
					foreach (object child in frameItem.Children)
					{
						PlaceItem(child, frameItem.Track, frameItem.Annotations, frameWidth);
					}
				}
				// Same sequence as the frame branch, with a maroon border and the label's Children
				// placed on its own track at half its width.
				if (content.GetType() == typeof(LabelItems.LabelItem))
				{
					LabelItems.LabelItem labelItem = (LabelItems.LabelItem)content;
					labelItem.Prepare();
					labelItem.Element = App.Tree.ItemKind.CreateItemBorder(labelItem, Brushes.Gray, Brushes.Maroon, new Size(labelItem.Bounds.Width, labelItem.Bounds.Height));
					Canvas.SetLeft(labelItem.Element, labelItem.Bounds.X);
					Canvas.SetTop(labelItem.Element, labelItem.Bounds.Y);
					labelItem.VisibilityEntries = AnimationTimelines.LayoutHelper.BuildVisibilityEntries(labelItem.MainStoryboard, labelItem);
					if (labelItem.VisibilityEntries != null)
					{
						AttachVisibilityEntries(labelItem.VisibilityEntries, OverlayCanvas);
					}
					BoardLayout.ClipControl labelClip = Sequencer.CreateBlockClip(labelItem, block.Handler.TrackWidth);
					block.Handler.AddClip(labelClip, new Size(block.Handler.TrackWidth, 20));
					AddToCanvas(labelItem);
					MainTimeline.AddEntry(labelItem);
					ActiveTool = App.Tree.ItemKind.DisplayMode.Edit;
					double labelWidth = labelItem.Track.TrackWidth / 2.0;
					foreach (object child in labelItem.Children)
					{
						PlaceItem(child, labelItem.Track, labelItem.Annotations, labelWidth);
					}
				}
			}
		}
	}
}
