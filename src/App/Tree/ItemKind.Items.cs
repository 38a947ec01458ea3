/*
 * Adds items to an editor tree in which segments hold blocks, and segments or blocks hold canvas,
 * rectangle, oval and media items; it also builds the on-screen view for each item.
 * HandleItemClick chooses the Add method from the clicked button's Name. A child item goes into
 * activeBlock when one is set, and otherwise into the activeButton segment. When an Add method
 * gets null, it shows a PercentFormula dialog seeded from remembered fields and saves the accepted
 * values back into those fields. It then creates the model, adds it to its parent and, for a
 * positive duration, gives it a clock that shows it at the start time and hides it at the end
 * time. Every Add method then attaches a view to the parent's Handler, and AddSegment and
 * AddTrackBlock also move activeButton and activeBlock.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using EditorPages;
using PhotoSlideshow;
using Playback;
using AnimatedLayout;
using FrameItems;
using ScalableBlocks;
using MediaViewer;
using BoardLayout;
using Dialogs;
using Hosting;
using ItemChanges;
using TaskScheduling;
using AnimationTimelines;
using Controls;
using App.Strings;

namespace App.Tree{
	partial class ItemKind:EditorPageBase{
		
		/// <summary>
		/// isHandlingClick stays true while items are created and the resize handler runs. It is
		/// cleared on both the early return and the normal exit.
		/// </summary>
		void HandleItemClick(object sender,MouseButtonEventArgs args){
			isHandlingClick=true;
			ArrowButton button=(ArrowButton)sender;
			object created=null;
			ItemChangeArgs changeArgs;
			if(button. Name==AttributeNames.Segment)created=AddSegment(null);
			// A block needs an active segment. With none, created stays null and the click ends
			// without a refresh.
			if(button. Name==AttributeNames.Block)if(activeButton!=null)created=AddTrackBlock(activeButton,null);
			// A child item goes into the active block before the active segment. A media item goes
			// through the same test.
			if(button. Name==AttributeNames.CanvasItem){
				if(activeBlock!=null)created=AddCanvasItemToTrack(activeBlock,null);
				else if(activeButton!=null)created=AddCanvasItem(activeButton,null);
			}
			if(button. Name==AttributeNames.RectangleItem){
				if(activeBlock!=null)created=AddRectangleItemToTrack(activeBlock,null);
				else if(activeButton!=null)created=AddRectangleItem(activeButton,null);
			}
			if(button. Name==AttributeNames.OvalItem){
				if(activeBlock!=null)created=AddOvalItemToTrack(activeBlock,null);
				else if(activeButton!=null)created=AddOvalItem(activeButton,null);
			}
			if(button. Name==AttributeNames.MediaItem){
				if(activeBlock!=null)created=AddMediaItemToTrack(activeBlock,null);
				else if(activeButton!=null)created=AddMediaItem(activeButton,null);
			}
			// A cancelled dialog, or a missing target, returns null here, so the buttons and
			// layout are not refreshed.
			if(created==null){isHandlingClick=false;return;}
			// RightResizeHandle subscribers get the new object before RefreshButtons and
			// RefreshLayout run.
			if(created!=null&&RightResizeHandle!=null){
				changeArgs=new ItemChangeArgs(created);
				RightResizeHandle(this,changeArgs);
			}
			isHandlingClick=false;
			RefreshButtons();
			RefreshLayout();
		}
		/// <summary>
		/// Needs no dialog: a null argument yields a fresh ImageItem. The segment becomes
		/// activeButton, and activeBlock is cleared so that the next child item lands directly in
		/// this segment.
		/// </summary>
		public ImageItem AddSegment(ImageItem segment){
			ScalableItem view;
			ImageItem result;
			if(segment==null)segment=new ImageItem();
			activeButton=segment;
			activeBlock=null;
			// A segment view is half of blockSize.Width wide and uses the accent colour for both
			// colour arguments.
			view=new ScalableItem (BlockKind.Segment,segment.Key,blockSize.Width/2,accentBrush.Color,accentBrush.Color);
			view.Item=segment;
			view.Tag=segment;
			view.AllowDrop=true;
			view.Drop+=OnItemDrop;
			view.BlockDropped+=OnBlockDropped;
			view.MouseLeftButtonUp+=OnSegmentMouseUp;
			// Inserting at index 0 puts the newest segment first in overflowPanel.
			overflowPanel. Children.Insert(0,view);
			// Handler links the model to its view. AddTrackBlock and the child Add methods return
			// null while it is unset.
			segment.Handler=view;
			ButtonModels.Add(segment);
			// A null parent makes the Host node for the segment top-level. The node is kept in
			// view.beg.
			view.beg=Host.CreateNode(segment,null);
			result=segment;
			return result;
		}
		/// <summary>
		/// Returns null if the segment or its Handler is missing, or if the dialog is cancelled. A
		/// passed-in block skips the dialog and is not added to segment.Children again; only its
		/// view is built.
		/// </summary>
		public BoxItem AddTrackBlock(ImageItem segment,BoxItem block){
			PercentFormula dialog;
			KeyFrame frame;
			double width;
			ScalableItem blockView;
			if(segment==null||segment.Handler==null)return null;
			if(block==null){
				// The dialog opens with the last accepted position, size, start and duration, held
				// in CursorPosition, ButtonSize, ButtonSpacing and FirstDuration.
				dialog=new PercentFormula (new Rect(CursorPosition.X,CursorPosition.Y,ButtonSize.Width,ButtonSize.Height),AttributeNames.Block,ButtonSpacing,FirstDuration);
				dialog.ShowDialog();
				if(dialog.Accepted){
					// Saving the accepted values here makes the next block dialog open with them.
					CursorPosition=new Point(dialog.Area.X,dialog.Area.Y);
					ButtonSize=new Size(dialog.Area.Width,dialog.Area.Height);
					ButtonSpacing=dialog.StartSeconds;
					FirstDuration=dialog.DurationSeconds;
					block=new BoxItem ();
					block.Bounds=new Rect(dialog.Area.X,dialog.Area.Y,dialog.Area.Width,dialog.Area.Height);
					block.Initialize();
					segment. Children.Add(block);
					// With start 2 and duration 3, the block is visible at 2 s and hidden at 5 s.
					// A duration of zero or less leaves the block without a Timeline or
					// VisibilityQueue.
					if(dialog.DurationSeconds>0){
						block.Timeline=new PlaybackClock ();
						block.Timeline. KeyFrames=new List<KeyFrame>();
						frame=new KeyFrame (TimeSpan.FromSeconds(dialog.StartSeconds),Visibility.Visible);
						block.Timeline.KeyFrames.Add(frame);
						frame=new KeyFrame (TimeSpan.FromSeconds(dialog.StartSeconds+dialog.DurationSeconds),Visibility.Hidden);
						block.Timeline.KeyFrames.Add(frame);
						// Unlike the child item methods, which pass their own storyboard, this
						// call passes null.
						block. VisibilityQueue=LayoutHelper.BuildVisibilityEntries(null,block);
					}
				}
				else return null;
			}
			// The block view takes the segment's content width, so it spans its parent.
			width=segment.Handler.ContentWidth;
			// Later canvas, rectangle, oval and media clicks target this block, until AddSegment
			// clears it.
			activeBlock=block;
			blockView=new ScalableItem (BlockKind.Block,block.Key,width,accentBrush.Color,accentBrush.Color);
			blockView.Item=block;
			blockView.Tag=block;
			blockView.AllowDrop=true;
			blockView.Drop+=OnItemDrop;
			blockView.MouseLeftButtonUp+=OnBlockMouseUp;
			blockView.BlockDropped+=OnBlockDropped;
			block.Handler=blockView;
			// The block view is sized to the segment's width and to its own Height.
			segment.Handler.AddChild(blockView,new Size(width,blockView.Height));
			block.Refresh();
			// The block's node is created under block.ParentNode, not under the segment's beg
			// node.
			blockView. beg=Host.CreateNode(block,block.ParentNode);
			return block;
		}
		/// <summary>
		/// Follows the AddTrackBlock pattern, with its own remembered state in DragStartPoint,
		/// IconSize, SecondStart and MinZoom. A passed-in slide skips the dialog and is not added
		/// to segment.Children.
		/// </summary>
		PhotoSlide AddCanvasItem(ImageItem segment,PhotoSlide slide){
			PercentFormula dialog;
			KeyFrame frame;
			double width;
			ClipControl clip;
			if(segment==null||segment.Handler==null)return null;
			if(slide==null){
				dialog=new PercentFormula (new Rect(DragStartPoint.X,DragStartPoint.Y,IconSize.Width,IconSize.Height),AttributeNames.CanvasItem,SecondStart,MinZoom); 
				dialog.ShowDialog();
				if(dialog.Accepted){
					DragStartPoint=new Point(dialog.Area.X,dialog.Area.Y);
					IconSize=new Size(dialog.Area.Width,dialog.Area.Height);
					SecondStart=dialog.StartSeconds;
					MinZoom=dialog.DurationSeconds;
					slide=new PhotoSlide ();
					// IconSize was updated on the line above, so the border takes the size just
					// accepted in the dialog.
					slide.Target=CreateItemBorder(slide,Brushes.DarkSlateGray,Brushes.DeepSkyBlue,IconSize);
					Canvas.SetLeft(slide.Target,dialog.Area.X);
					Canvas.SetTop(slide.Target,dialog.Area.Y);
					slide.Bounds=new Rect(dialog.Area.X,dialog.Area.Y,dialog.Area.Width,dialog.Area.Height);
					segment. Children.Add(slide);
					if(dialog.DurationSeconds>0){
						slide.Clock=new PlaybackClock ();
						slide.Clock. KeyFrames=new List<KeyFrame>();
						frame=new KeyFrame (TimeSpan.FromSeconds(dialog.StartSeconds),Visibility.Visible);
						slide.Clock.KeyFrames.Add(frame);
						frame=new KeyFrame (TimeSpan.FromSeconds(dialog.StartSeconds+dialog.DurationSeconds),Visibility.Hidden);
						slide.Clock.KeyFrames.Add(frame);
						// The visibility queue is built from the two keyframes and the slide's
						// IntroStoryboard.
						slide. pageQueue=LayoutHelper.BuildVisibilityEntries(slide.IntroStoryboard,slide);
					}
				}
				else return null;
			}
			width=segment.Handler.ContentWidth;
			// The clip row uses the parent's full content width.
			clip=CreateClip(slide,width);
			// Every child item appears in its parent as a row 20 high.
			segment.Handler.AddChild(clip,new Size(width,20)); 
			return slide;
		}
		/// <summary>
		/// Same as AddCanvasItem, but the slide goes into block.Items2 and its clip row is attached
		/// to block.Handler. It shares the same remembered dialog values.
		/// </summary>
		PhotoSlide AddCanvasItemToTrack(BoxItem block,PhotoSlide slide){
			PercentFormula dialog;
			KeyFrame frame;
			double width;
			ClipControl clip;
			if(block==null||block.Handler==null)return null;
			if(slide==null){
				dialog=new PercentFormula (new Rect(DragStartPoint.X,DragStartPoint.Y,IconSize.Width,IconSize.Height),AttributeNames.CanvasItem,SecondStart,MinZoom); 
				dialog.ShowDialog();
				if(dialog.Accepted){
					DragStartPoint=new Point(dialog.Area.X,dialog.Area.Y);
					IconSize=new Size(dialog.Area.Width,dialog.Area.Height);
					SecondStart=dialog.StartSeconds;
					MinZoom=dialog.DurationSeconds;
					slide=new PhotoSlide ();
					slide.Target=CreateItemBorder(slide,Brushes.DarkSlateGray,Brushes.DeepSkyBlue,IconSize);
					Canvas.SetLeft(slide.Target,dialog.Area.X);
					Canvas.SetTop(slide.Target,dialog.Area.Y);
					slide.Bounds=new Rect(dialog.Area.X,dialog.Area.Y,dialog.Area.Width,dialog.Area.Height);
					block. Items2.Add(slide);
					if(dialog.DurationSeconds>0){
						slide.Clock=new PlaybackClock ();
						slide.Clock. KeyFrames=new List<KeyFrame>();
						frame=new KeyFrame (TimeSpan.FromSeconds(dialog.StartSeconds),Visibility.Visible);
						slide.Clock.KeyFrames.Add(frame);
						frame=new KeyFrame (TimeSpan.FromSeconds(dialog.StartSeconds+dialog.DurationSeconds),Visibility.Hidden);
						slide.Clock.KeyFrames.Add(frame);
						slide. pageQueue=LayoutHelper.BuildVisibilityEntries(slide.IntroStoryboard,slide);
					}
				}
				else return null;
			}
			width=block.Handler.ContentWidth;
			clip=CreateClip(slide,width);
			block.Handler.AddChild(clip,new Size(width,20)); 
			return slide;
		}
		/// <summary>
		/// Remembers its dialog values in LastMousePoint, LargeButtonSize, Duration and MaxZoom.
		/// The field named Duration receives the start seconds, and MaxZoom receives the duration
		/// seconds.
		/// </summary>
		EffectHostBase AddRectangleItem(ImageItem segment,EffectHostBase effect){
			PercentFormula dialog;
			KeyFrame frame;
			double width;
			ClipControl clip;
			if(segment==null||segment.Handler==null)return null;
			if(effect==null){
				dialog=new PercentFormula (new Rect(LastMousePoint.X,LastMousePoint.Y,LargeButtonSize.Width,LargeButtonSize.Height),AttributeNames.RectangleItem,Duration,MaxZoom); 
				dialog.ShowDialog();
				if(dialog.Accepted){
					LastMousePoint=new Point(dialog.Area.X,dialog.Area.Y);
					LargeButtonSize=new Size(dialog.Area.Width,dialog.Area.Height);
					Duration=dialog.StartSeconds;
					MaxZoom=dialog.DurationSeconds;
					effect=new EffectHostBase ();
					effect.Element=CreateItemBorder(effect,Brushes.MediumTurquoise,Brushes.PaleGreen,LargeButtonSize);
					Canvas.SetLeft(effect.Element,dialog.Area.X);
					Canvas.SetTop(effect.Element,dialog.Area.Y);
					effect.Bounds=new Rect(dialog.Area.X,dialog.Area.Y,dialog.Area.Width,dialog.Area.Height);
					segment. Children.Add(effect);
					if(dialog.DurationSeconds>0){
						effect.Clock=new PlaybackClock ();
						effect.Clock. KeyFrames=new List<KeyFrame>();
						frame=new KeyFrame (TimeSpan.FromSeconds(dialog.StartSeconds),Visibility.Visible);
						effect.Clock.KeyFrames.Add(frame);
						frame=new KeyFrame (TimeSpan.FromSeconds(dialog.StartSeconds+dialog.DurationSeconds),Visibility.Hidden);
						effect.Clock.KeyFrames.Add(frame);
						// The visibility queue uses the effect's MainStoryboard.
						effect. VisibilityQueue=LayoutHelper.BuildVisibilityEntries(effect.MainStoryboard,effect);
					}
					// The Parent host is created on every accepted dialog, even when the duration
					// is not positive and no clock was made.
					effect. Parent=new EffectHostBase (true,effect.Bounds); 
				}
				else return null;
			}
			width=segment.Handler.ContentWidth;
			clip=CreateClip(effect,width);
			segment.Handler.AddChild(clip,new Size(width,20)); 
			return effect;
		}
		/// <summary>
		/// Same as AddRectangleItem, except that the effect is stored in block.Items2 and shown
		/// under block.Handler, so both methods share one set of remembered dialog values.
		/// </summary>
		EffectHostBase AddRectangleItemToTrack(BoxItem block,EffectHostBase effect){
			PercentFormula dialog;
			KeyFrame frame;
			double width;
			ClipControl clip;
			if(block==null||block.Handler==null)return null;
			if(effect==null){
				dialog=new PercentFormula (new Rect(LastMousePoint.X,LastMousePoint.Y,LargeButtonSize.Width,LargeButtonSize.Height),AttributeNames.RectangleItem,Duration,MaxZoom); 
				dialog.ShowDialog();
				if(dialog.Accepted){
					LastMousePoint=new Point(dialog.Area.X,dialog.Area.Y);
					LargeButtonSize=new Size(dialog.Area.Width,dialog.Area.Height);
					Duration=dialog.StartSeconds;
					MaxZoom=dialog.DurationSeconds;
					effect=new EffectHostBase ();
					effect.Element=CreateItemBorder(effect,Brushes.MediumTurquoise,Brushes.PaleGreen,LargeButtonSize);
					Canvas.SetLeft(effect.Element,dialog.Area.X);
					Canvas.SetTop(effect.Element,dialog.Area.Y);
					effect.Bounds=new Rect(dialog.Area.X,dialog.Area.Y,dialog.Area.Width,dialog.Area.Height);
					// Items2 is the block's child list; the segment versions use Children instead.
					block. Items2.Add(effect);
					if(dialog.DurationSeconds>0){
						effect.Clock=new PlaybackClock ();
						effect.Clock. KeyFrames=new List<KeyFrame>();
						frame=new KeyFrame (TimeSpan.FromSeconds(dialog.StartSeconds),Visibility.Visible);
						effect.Clock.KeyFrames.Add(frame);
						frame=new KeyFrame (TimeSpan.FromSeconds(dialog.StartSeconds+dialog.DurationSeconds),Visibility.Hidden);
						effect.Clock.KeyFrames.Add(frame);
						effect. VisibilityQueue=LayoutHelper.BuildVisibilityEntries(effect.MainStoryboard,effect);
					}
					effect. Parent=new EffectHostBase (true,effect.Bounds); 
				}
				else return null;
			}
			width=block.Handler.ContentWidth;
			clip=CreateClip(effect,width);
			// As in the other child methods, a passed-in effect skips the dialog and only gets a
			// new clip row.
			block.Handler.AddChild(clip, new Size(width,20)); 
			return effect;
		}
		/// <summary>
		/// Remembers its dialog values in FourthAnchor, FourthExtent, FourthStart and
		/// AnimationSpeed; AnimationSpeed holds the duration seconds. Unlike the rectangle methods,
		/// it sets no Parent on the new item.
		/// </summary>
		FrameItem AddOvalItem(ImageItem segment,FrameItem frameItem){
			PercentFormula dialog;
			KeyFrame frame;
			double width;
			ClipControl clip;
			if(segment==null||segment.Handler==null)return null;
			if(frameItem==null){
				dialog=new PercentFormula (new Rect(FourthAnchor.X,FourthAnchor.Y,FourthExtent.Width,FourthExtent.Height),AttributeNames.OvalItem,FourthStart,AnimationSpeed); 
				dialog.ShowDialog();
				if(dialog.Accepted){
					FourthAnchor=new Point(dialog.Area.X,dialog.Area.Y);
					FourthExtent=new Size(dialog.Area.Width,dialog.Area.Height);
					FourthStart=dialog.StartSeconds;
					AnimationSpeed=dialog.DurationSeconds;
					frameItem=new FrameItem ();
					// The oval border uses the size just accepted in the dialog.
					frameItem.Element=CreateItemBorder(frameItem,Brushes.Silver,Brushes.BlanchedAlmond,FourthExtent);
					Canvas.SetLeft(frameItem.Element,dialog.Area.X);
					Canvas.SetTop(frameItem.Element,dialog.Area.Y);
					frameItem.Bounds=new Rect(dialog.Area.X,dialog.Area.Y,dialog.Area.Width,dialog.Area.Height);
					segment. Children.Add(frameItem);
					if(dialog.DurationSeconds>0){
						frameItem.Clock=new PlaybackClock ();
						frameItem.Clock. KeyFrames=new List<KeyFrame>();
						frame=new KeyFrame (TimeSpan.FromSeconds(dialog.StartSeconds),Visibility.Visible);
						frameItem.Clock.KeyFrames.Add(frame);
						frame=new KeyFrame (TimeSpan.FromSeconds(dialog.StartSeconds+dialog.DurationSeconds),Visibility.Hidden);
						frameItem.Clock.KeyFrames.Add(frame);
						// The visibility queue comes from the item's MainStoryboard and the two
						// keyframes, which mark the start and start plus duration.
						frameItem. VisibilityQueue=LayoutHelper.BuildVisibilityEntries(frameItem.MainStoryboard,frameItem);
					}
				}
				else return null;
			}
			width=segment.Handler.ContentWidth;
			clip=CreateClip(frameItem,width);
			// The oval's clip row is added at the segment's full content width and 20 high, like
			// the other children.
			segment.Handler.AddChild(clip,new Size(width,20));
			return frameItem;
		}
	}
}
