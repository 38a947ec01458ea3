/*
 * Handles item change notifications for the editor window. Edit actions update text, detach or
 * convert path nodes, add albums to the main timeline, script timed visibility, seek players,
 * resize the canvas and record undo. Selection actions load the selection from the collection that
 * matches the active tool, document and player. Property actions apply snapshots to specific item
 * types, and a started item becomes the pending, selected item. Most branches compare exact
 * runtime types with GetType() == typeof(...), so subclasses of the named types do not match.
 */
#pragma warning disable 1591
#region Usings

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using System.Runtime.CompilerServices;
using App.Dashboard;
using App.Tree;
using AnimatedLayout;
using PathEditor;
using PhotoSlideshow;
using ItemChanges;
using ElementNodes;
using LayoutItems;
using Albums;
using Bitmaps;
using ShapeEntries;
using TextEntries;
using FrameItems;
using LabelItems;
using ElementSnapshots;
using Formulas;
using NoticeStrips;

#endregion


namespace CanvasEditor
{
	#region EditorWindow
	
	internal partial class EditorWindow: Window
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ApplyEditAction(object sender, ItemChangeArgs args)
		{
			if ((args == null)) return ;
			// An exact ItemBase match only copies its text into the value box; derived item types
			// fall through to the later branches.
			if ((args.Item != null) && args.Item.GetType() == typeof(ItemBase))
			{
				ValueTextBox.Text = ((ItemBase)args.Item).Text;
			}
			else if ((args.Node != null))
			{
				if ((args.Node.Visual != null))
				{
					// The node's visual is removed from whichever canvas holds it, with the
					// overlay checked first, before the owning path node is released.
					if (args.Node.Owner.GetType() == typeof(PathNode)) 
					{
						var pathNode = (PathNode)args.Node.Owner;
						if(OverlayCanvas.Children.Contains(args.Node.Visual)) 
							OverlayCanvas.Children.Remove(args.Node.Visual);
						else if(MainCanvas.Children.Contains(args.Node.Visual)) 
							MainCanvas.Children.Remove(args.Node.Visual);
						ReleasePathNode(pathNode);
					}
				}     
				// The selection is cleared whenever a node is supplied, even when it has no visual
				// or its owner is not a PathNode.
				Selection.SelectItem(null);
			}
			else if ((args.Action ==  ItemKind.ActionKind.Convert))
			{
				if ((args.Item != null) && args.Item.GetType() == typeof(PathNode))
				{
					var pathNode = (PathNode)args.Item;
					// Only a shape on the main canvas is converted: it is removed, the converted
					// result becomes PendingItem, and then the original is released. A shape on
					// the overlay shows the ItemLocked error instead and nothing changes.
					if(MainCanvas.Children.Contains(pathNode.Shape)) 
					{
						MainCanvas.Children.Remove(pathNode.Shape);
						var converted = ConvertPathNode((PathNode)args.Item); 
						PendingItem = converted;
						ReleasePathNode(pathNode);
					}
					else if(OverlayCanvas.Children.Contains(pathNode.Shape)) 
					{
						ItemKind.ProgressBar.ShowError(ErrorCatalog.ErrorKind.ItemLocked);
					}

				}
		  		// This check is separate from the PathNode check above, so both are evaluated for
		  		// every Convert action.
		  		if ((args.Item != null) && args.Item.GetType() == typeof(FifthGroupEntry) )
				{
					if(GetDisplayMode() == ItemKind.DisplayMode.Timeline)
					{
						var entry = (FifthGroupEntry)args.Item;
						if(MainCanvas.Children.Contains(entry.Element)) 
						{
							var album = new PhotoAlbum(entry);
							// Empty albums and read-only strips stop here; otherwise the album is
							// added only when the active document is exactly PhotoSlide or
							// EffectHostBase.
							if(album.IsEmpty)
								return;
							if(GetStripKind() == ItemKind.StripKind.ReadOnly) 
								return;
							if(ActiveDocument.GetType() == typeof(PhotoSlide) || ActiveDocument.GetType() == typeof(EffectHostBase))
							{
								AddAlbum(album);
								MainTimeline.AddEntry(entry);
							}
						}
					}
				}
			}
			else if (args.Snapshot != null)  
			{
				// Snapshot.Position is read as a duration here. The player seeks to the item's
				// start and records Visible, then seeks to start plus duration and records Hidden.
				// For example, start 4 s and duration 3 s show the item at 4 s and hide it at 7 s.
				// A duration of zero or less does nothing.
				if(args.Snapshot.Action == ItemKind.ActionKind.TimedShow && IsLocked == true) 
				{
					if(GetDisplayMode() == ItemKind.DisplayMode.Timeline)
					{
						if (ActivePlayer == MainTimeline) 
						{
							var layoutItem = (LayoutItem )args.Item; 
							var duration = args.Snapshot.Position;
							var start = MainTimeline.GetStartSeconds(layoutItem);
							if(duration.TotalSeconds > 0)
							{
								MainTimeline.SeekTo(TimeSpan.FromSeconds(start));
								var snapshot = new ElementSnapshot(VisibilityProperty,layoutItem.ReadProperty(VisibilityProperty), (object)Visibility.Visible);
								// args.Snapshot is replaced before each ApplySnapshot call, so
								// each call receives the new visibility snapshot.
								args.Snapshot = snapshot;
								ApplySnapshot(args.Item,args.Snapshot);
								MainTimeline.SeekTo(TimeSpan.FromSeconds(start + duration.TotalSeconds));
								snapshot = new ElementSnapshot(VisibilityProperty,layoutItem.ReadProperty(VisibilityProperty), (object)Visibility.Hidden);
								args.Snapshot = snapshot;
								ApplySnapshot(args.Item,args.Snapshot);
							}
						}
					}
					else if(GetDisplayMode() == ItemKind.DisplayMode.Inserter)
					{
						// Mirrors the Timeline branch above, using ThirdTimeline when the display
						// mode is Inserter.
						if (ActivePlayer == ThirdTimeline) 
						{
							var layoutItem = (LayoutItem )args.Item; 
							var duration = args.Snapshot.Position;
							var start = ThirdTimeline.GetStartSeconds(layoutItem);
							if(duration.TotalSeconds > 0)
							{
								ThirdTimeline.SeekTo(TimeSpan.FromSeconds(start));
								var snapshot = new ElementSnapshot(VisibilityProperty,layoutItem.ReadProperty(VisibilityProperty), (object)Visibility.Visible);
								args.Snapshot = snapshot;
								ApplySnapshot(args.Item,args.Snapshot);
								ThirdTimeline.SeekTo(TimeSpan.FromSeconds(start + duration.TotalSeconds));
								snapshot = new ElementSnapshot(VisibilityProperty,layoutItem.ReadProperty(VisibilityProperty), (object)Visibility.Hidden);
								args.Snapshot = snapshot;
								ApplySnapshot(args.Item,args.Snapshot);
							}
						}
					}
				}
				else  if(args.Snapshot.Action == ItemKind.ActionKind.Seek) 
				{
					// Seeking is routed by ActiveTool rather than GetDisplayMode. In Timeline mode
					// it goes to the secondary timeline only when that is the active player, and
					// to the main timeline otherwise.
					if(ActiveTool == ItemKind.DisplayMode.Sequence)
					{
						Sequencer.SeekTo(args.Snapshot.Position);
					}
					else if(ActiveTool == ItemKind.DisplayMode.Timeline)
					{
						if(ActivePlayer == SecondaryTimeline)
						{
							SecondaryTimeline.SeekTo(args.Snapshot.Position);
						}
						else
							MainTimeline.SeekTo(args.Snapshot.Position);
					}
					else if(ActiveTool == ItemKind.DisplayMode.Inserter)
					{
					  	ThirdTimeline.SeekTo(args.Snapshot.Position);
					} 
				} 

				else  if(args.Item.GetType() == typeof(LayoutItem) && (args.Snapshot.Property == MediaElement.VolumeProperty || args.Snapshot.Property == null) || args.Item.GetType() == typeof(ColumnFormula) || args.Snapshot.NewValue == null) 
				{
				}
				else if(args.Snapshot.Property == WidthProperty)
				{
					// Undo is recorded before the early return, so a pending PhotoAlbum outside
					// the secondary timeline still gets an undo entry while the canvas keeps its
					// width.
					RecordUndo(args.Item, args.Snapshot);
					if (pendingItem != null && pendingItem.GetType() == typeof(PhotoAlbum) )
					{
						if (ActivePlayer != SecondaryTimeline)
							return; 
					}
					if ((args.Item != null) && args.Item.GetType() == typeof(LabelItem))
					{


						var label = (LabelItem)args.Item;
						if(label.Container !=null)
							label.Container.Width = args.Snapshot.Width;
					}
					if ((args.Item != null) && args.Item.GetType() == typeof(FrameItem))
					{
						var frame = (FrameItem)args.Item;
						if(frame.Container !=null)
							frame.Container.Width = args.Snapshot.Width;
					}

					// After any label or frame container is resized, the main canvas takes the
					// snapshot width for every item type that reaches this branch.
					MainCanvas.Width = args.Snapshot.Width;
				}
				else  if(args.Snapshot.Property == HeightProperty)
				{
					// Same order as the width branch: undo first, the album guard second, then the
					// container and the main canvas height.
					RecordUndo(args.Item, args.Snapshot);
					if (pendingItem != null && pendingItem.GetType() == typeof(PhotoAlbum) )
					{
						if (ActivePlayer != SecondaryTimeline)
							return; 
					}
					if ((args.Item != null) && args.Item.GetType() == typeof(LabelItem))
					{


						var label = (LabelItem)args.Item;
						if(label.Container !=null)
							label.Container.Height = args.Snapshot.Height;
					}
					if ((args.Item != null) && args.Item.GetType() == typeof(FrameItem))
					{
						var frame = (FrameItem)args.Item;
						if(frame.Container !=null)
							frame.Container.Height = args.Snapshot.Height;
					}

					MainCanvas.Height = args.Snapshot.Height;
				}
				else
				{
					// Every other snapshot is recorded for undo, but for PathNode items it is not
					// applied afterwards.
					RecordUndo(args.Item,args.Snapshot);
					if(args.Item.GetType() == typeof(PathNode)) return; 
					ApplySnapshot(args.Item, args.Snapshot);
				}
			}

		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ApplySelectionAction(object sender, ItemChangeArgs args)
		{
			if (ActiveDocument == null) return ;
			// Only the Selected kind is handled, and it does nothing without an active document.
			if( args.Kind == ItemKind.ItemKind2.Selected) 
			{
				if(ActiveTool == ItemKind.DisplayMode.Sequence ) 
				{
					Selection.SetItems(SelectedItems);
				}
				else if(ActiveTool == ItemKind.DisplayMode.Timeline)
				{
					// An EffectHostBase document is checked before the secondary timeline. The
					// preview player selects its deferred items, and any other player selects its
					// animators.
					if(ActiveDocument.GetType() == typeof(EffectHostBase))
					{
						if(ActivePlayer == PreviewPlayer)
						{
							Selection.SetItems(((EffectHostBase)ActiveDocument).DeferredItems);
						}
						else
						{
							Selection.SetItems(((EffectHostBase)ActiveDocument).Animators);
						}
					}
					else if(ActivePlayer == SecondaryTimeline)
					{
						// The secondary timeline's Tag is cast to PhotoAlbum, and the album's
						// images become the selection.
						var album = (PhotoAlbum)SecondaryTimeline.Tag;
						Selection.SetItems(album.Images);
					}
					else if(ActiveDocument.GetType() == typeof(PhotoSlide))
					{
						Selection.SetItems(((PhotoSlide)ActiveDocument).Animations);
					}
				}
				else if(ActiveTool == ItemKind.DisplayMode.Inserter)
				{
				}
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ApplyPropertyAction(object sender, ItemChangeArgs args)
		{
			if ((args.Item != null))
			{
				if ((args.Node != null))
				{
					if ((args.Node.Visual != null))
					{
						// A node's visual is removed only from the lower canvas; the active
						// document is then selected and the node is recorded by ClipTracker.
						if (LowerCanvas.Children.Contains(args.Node.Visual))
							LowerCanvas.Children.Remove(args.Node.Visual);
					}     
					Selection.SelectItem(ActiveDocument);
					ClipTracker.RecordNode(args.Node);
				}

				else if (args.Item.GetType() == typeof(ColumnFormula))
				{
					// A ColumnFormula is refreshed with a null property and has no snapshot
					// applied.
					Selection.RefreshItem(args.Item, null);
				}
				else if (args.Item.GetType() == typeof(PhotoAlbum))
				{
					var album = (PhotoAlbum)args.Item;
					// Albums and bitmaps apply the snapshot themselves, then refresh the selection
					// for the changed property.
					album.ApplySnapshot(args.Snapshot);
						Selection.RefreshItem(album, args.Snapshot.Property);
				}
				else if (args.Item.GetType() == typeof(BitmapItem))
				{
					var bitmap = (BitmapItem)args.Item;
					bitmap.ApplySnapshot(args.Snapshot);
					Selection.RefreshItem(bitmap, args.Snapshot.Property);
				}
				else if (args.Item.GetType() == typeof(FourthGroupEntry))
				{
					var entry = (FourthGroupEntry)args.Item;
					entry.ApplySnapshot(args.Snapshot);
					Selection.RefreshItem(entry, args.Snapshot.Property);
					// Fourth and fifth group entries also pass the snapshot to
					// Selection.ApplyChange after the refresh.
					Selection.ApplyChange(entry, args.Snapshot);
				}
				else if (args.Item.GetType() == typeof(FifthGroupEntry))
				{
					var entry = (FifthGroupEntry)args.Item;
					entry.ApplySnapshot(args.Snapshot);
					Selection.RefreshItem(entry, args.Snapshot.Property);
					Selection.ApplyChange(entry, args.Snapshot);
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void HandleItemStarted(object sender, ItemChangeArgs args)
		{
			// A started item clears the paused flag, becomes pendingItem, is selected and has its
			// properties and timeline shown.
			IsPaused   = false;
			pendingItem = args.Item;
			Selection.SelectItem(args.Item);
			ShowItemProperties(pendingItem);
			ShowItemTimeline(pendingItem);
			// A LayoutItem's media is paused once it is shown, and keyboard focus then returns to
			// the root canvas.
			if (pendingItem.GetType() == typeof(LayoutItem))
			{
				var layoutItem = (LayoutItem)pendingItem;
				if (layoutItem.Media != null)
					layoutItem.Media.Pause();
			}
			Keyboard.Focus(rootCanvas);
		}
	}  
    #endregion
}
