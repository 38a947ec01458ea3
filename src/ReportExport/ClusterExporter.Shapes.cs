/*
 * Writes a label, its layout groups, audio items, photo albums and bitmaps as nested elements
 * through the shared writer field. Each method opens one element, adds attributes, writes nested
 * children and closes it, so start and end calls must stay balanced for later output to nest
 * correctly. WriteShapeRoot writes each LayoutItem child through WriteGroup after building that
 * child's animation from the label's layout. WriteVisual walks an album's items by exact runtime
 * type. For each one it temporarily applies the album's per-item transform info to the visual,
 * writes the item and then restores the visual.
 */
using System;
using System.Collections.Generic; 
using System.Windows.Forms; 
using System.Windows.Controls; 
using System.IO;  
using System.Windows;

using System.Windows.Media.Animation; 
using System.Linq; 
using System.Windows.Media; 
using System.Windows.Media.Effects; 
using System.Windows.Threading; 
using App.Strings;
using App.Tree;
using LabelItems;
using LayoutItems;
using AudioItems;
using Albums;
using Bitmaps;
using Overlays;
using ShapeEntries;
using Markers;
using TextEntries;
using ElementModels;

namespace ReportExport
{  
	internal partial class ClusterExporter  
	{ 
	
		/// <summary>
		/// Writes one Shape element for a label, holding its attributes, an optional Animation
		/// element with markers, its attached items and its LayoutItem children.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]  
		private void WriteShapeRoot(LabelItem label) 
		{
			// Returns before any element is opened, so a hidden label and all of its children
			// leave no output.
			if (label.IsHidden) 
				return;    

			writer.WriteStartElement(AttributeNames.Shape); 
			writer.WriteAttributeString(AttributeNames.Name, label.Name); 
			writer.WriteAttributeString(AttributeNames.Bounds, label.Bounds.ToString()); 
			writer.WriteAttributeString(AttributeNames.Text, label.Text.ToString()); 
			writer.WriteAttributeString(AttributeNames.Style, label.Style.ToString());  
			
			// The existence check uses SourceFolder and SourceFile concatenated as they are, while
			// the written value comes from ResolveAssetPath; a null or absent file simply omits
			// the Source attribute.
			if(label.SourceFile != null && File.Exists(label.SourceFolder + label.SourceFile)) 
            { 
				var assetPath = ResolveAssetPath(label.SourceFolder, label.SourceFile);    
				writer.WriteAttributeString(AttributeNames.Source, assetPath);  
			} 
			
			// Animation takes precedence and AlternateAnimation is used only when Animation is
			// null; both branches write the label's same Duration, Kind and Delay, so only the
			// timeline passed to WriteAnimation differs.
			if(label.Animation != null) 
			{ 
				writer.WriteStartElement(AttributeNames.Animation); 
				writer.WriteAttributeString(AttributeNames.Duration, label.AnimationDuration.ToString()); 
				writer.WriteAttributeString(AttributeNames.Kind, ItemKind.GetKindLabel(label.AnimationKind)); 
				writer.WriteAttributeString(AttributeNames.Delay, label.AnimationDelay.ToString());  
			    
			    // Called while the Animation element is still open, so whatever WriteAnimation
			    // emits nests inside it, ahead of the markers.
			    WriteAnimation(label.Animation);  
				 
				if(label.HasMarkers) 
				{ 
					foreach(var marker in label.Markers) 
					{ 
						// Each marker carries exactly one of Offset or Index, chosen by
						// UsesOffset.
						writer.WriteStartElement(AttributeNames.Marker);   
						if(marker.UsesOffset) 
						    writer.WriteAttributeString(AttributeNames.Offset, marker.Offset.ToString());  
						else 
						    writer.WriteAttributeString(AttributeNames.Index, marker.Index.ToString());   

						writer.WriteEndElement(); 
					} 
				}  
				 
				// Closing here makes the markers children of Animation rather than of Shape.
				writer.WriteEndElement();  
			} 
			else 
			{ 
			    if(label.AlternateAnimation != null) 
                {    
					writer.WriteStartElement(AttributeNames.Animation); 
					writer.WriteAttributeString(AttributeNames.Duration, label.AnimationDuration.ToString()); 
					writer.WriteAttributeString(AttributeNames.Kind, ItemKind.GetKindLabel(label.AnimationKind)); 
					writer.WriteAttributeString(AttributeNames.Delay, label.AnimationDelay.ToString());   
					
					WriteAnimation(label.AlternateAnimation);  
					 
					if(label.HasMarkers) 
					{ 
						foreach(var marker in label.Markers) 
						{ 
							writer.WriteStartElement(AttributeNames.Marker);   
							if(marker.UsesOffset) 
							    writer.WriteAttributeString(AttributeNames.Offset, marker.Offset.ToString());  
							else 
							    writer.WriteAttributeString(AttributeNames.Index, marker.Index.ToString());   

							writer.WriteEndElement(); 
						} 
					}  
					 
					writer.WriteEndElement(); 
				} 
			}  
			
			// Attached items come after the Animation element but still inside Shape.
			WriteAttachedItems(label.AttachedItems); 
			
			foreach(var child in label.Children) 
            { 
                // The exact type comparison skips subclasses of LayoutItem as well as every other
                // child type.
                if(child.GetType() == typeof(LayoutItem)) 
                {  
                    var group = (LayoutItem)child;
                    // The assignment changes the group object itself, and it outlives the export;
                    // WriteGroup then writes the group only if this built animation or the group's
                    // AlternateAnimation is non-null.
                    group.Animation = AnimationTimelines.LayoutHelper.BuildAnimation(label.Layout, group);
                    WriteGroup((LayoutItem)child); 
                } 
			} 

			// Closes Shape, so every written group ends up nested inside it.
			writer.WriteEndElement(); 
			
		}     
		/// <summary>
		/// Writes a Group element only for a visible layout item that has a File and at least one
		/// animation; otherwise nothing is written.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]  
		private void WriteGroup(LayoutItem group)
		{ 
			if(group.IsHidden) 
				return;  

			if(group.File != null && (group.Animation != null || group.AlternateAnimation != null)) 
			{
				writer.WriteStartElement(AttributeNames.Group);  
				writer.WriteAttributeString(AttributeNames.File, group.File.ToString());  
				writer.WriteAttributeString(AttributeNames.Name, group.Name);  
				writer.WriteAttributeString(AttributeNames.Index, group.Index.ToString());  
				
				writer.WriteStartElement(AttributeNames.Animation); 
				writer.WriteAttributeString(AttributeNames.Duration, group.AnimationDuration.ToString()); 
				writer.WriteAttributeString(AttributeNames.Kind, ItemKind.GetKindLabel(group.AnimationKind)); 
				writer.WriteAttributeString(AttributeNames.Delay, group.AnimationDelay.ToString());  
				
				// Same precedence as in WriteShapeRoot: AlternateAnimation is written only when
				// Animation is null.
				if(group.Animation != null) 
				    WriteAnimation(group.Animation);  
				else 
				    WriteAnimation(group.AlternateAnimation); 
				    
				if(group.HasMarkers) 
				{ 
					foreach(var marker in group.Markers) 
					{ 
						writer.WriteStartElement(AttributeNames.Marker);   
						if(marker.UsesOffset) 
						    writer.WriteAttributeString(AttributeNames.Offset, marker.Offset.ToString());  
						else 
						    writer.WriteAttributeString(AttributeNames.Index, marker.Index.ToString());   

						writer.WriteEndElement(); 
					} 
				} 
				 
				writer.WriteEndElement(); 
				
				// Written after Animation closes but before Group closes, so the node element is a
				// sibling of Animation inside Group.
				WriteNodeElement(group.Node); 
				
				writer.WriteEndElement(); 
			} 
			
		}    
		/// <summary>
		/// Emits an element for an audio item under the same Group element name and conditions as
		/// WriteGroup, but with Bounds in place of Index and no node element.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]  
		private void WriteBranch(AudioItem audio)
		{
			if (audio.IsHidden) 
				return;  
			 
			if(audio.File != null && (audio.Animation != null || audio.AlternateAnimation != null)) 
			{
				writer.WriteStartElement(AttributeNames.Group);   
				writer.WriteAttributeString(AttributeNames.File, audio.File.ToString());  
				writer.WriteAttributeString(AttributeNames.Name, audio.Name);  
				writer.WriteAttributeString(AttributeNames.Bounds, audio.Bounds.ToString());  
				
				writer.WriteStartElement(AttributeNames.Animation); 
				writer.WriteAttributeString(AttributeNames.Duration, audio.AnimationDuration.ToString()); 
				writer.WriteAttributeString(AttributeNames.Kind, ItemKind.GetKindLabel(audio.AnimationKind)); 
				writer.WriteAttributeString(AttributeNames.Delay, audio.AnimationDelay.ToString());  
				
				if(audio.Animation != null) 
				    WriteAnimation(audio.Animation);  
				else 
				    WriteAnimation(audio.AlternateAnimation); 
				    
				if(audio.HasMarkers) 
				{ 
					foreach(var marker in audio.Markers) 
					{ 
						writer.WriteStartElement(AttributeNames.Marker);   
						if(marker.UsesOffset) 
						    writer.WriteAttributeString(AttributeNames.Offset, marker.Offset.ToString());  
						else 
						    writer.WriteAttributeString(AttributeNames.Index, marker.Index.ToString());   

						writer.WriteEndElement(); 
					} 
				}  
				 
				writer.WriteEndElement();  
				// The two closes end Animation first and then the group element.
				writer.WriteEndElement(); 
			} 
			
		}
		/// <summary>
		/// Writes one element for a photo album: its attributes and source path, then attached
		/// items, node and file reference, each visible item, and finally the album's transform,
		/// decorations and effects.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]  
		private void WriteVisual(PhotoAlbum album)
		{  
			// An album with no items writes nothing at all, even if it has a source file,
			// decorations or effects.
			if(album.Items.Count < 1) 
				return;  

			writer.WriteStartElement(AttributeNames.oKN3VOcncJ);  
		    writer.WriteAttributeString(AttributeNames.NMD1H0ti6N, album.Name);   
		    writer.WriteAttributeString(AttributeNames.aej, album.GetBounds().ToString());  
		    writer.WriteAttributeString(AttributeNames.TransformOrigin, album.Visual.RenderTransformOrigin.ToString()); 
			writer.WriteAttributeString(AttributeNames.sr9lA6ccZk, album.Background.ToString());  
		    writer.WriteAttributeString(AttributeNames.YSb3ApehFP, album.Visual.Opacity.ToString());  
		    // The attribute name is built by joining two AttributeNames parts.
		    writer.WriteAttributeString(AttributeNames.LayerPrefix + AttributeNames.LayerSuffix, album.Layer.ToString());  
		    writer.WriteAttributeString(AttributeNames.Angle, album.Angle.ToString());  
		    writer.WriteAttributeString(AttributeNames.y7OphCnFKR, ItemKind.GetSourceLabel(album.SourceKind));  
			writer.WriteAttributeString(AttributeNames.FramePrefix + AttributeNames.FrameSuffix, album.Frame.ToString()); 
			writer.WriteAttributeString(AttributeNames.Stretch, album.Stretch.ToString());   
			
			if(album.SourceFile != null && File.Exists(album.SourceFolder + album.SourceFile)) 
            { 
				var assetPath = ResolveAssetPath(album.SourceFolder, album.SourceFile);    
				writer.WriteAttributeString(AttributeNames.TJopbScdfT, assetPath);  
			} 
			
			// These three are written before the items, so they precede the item elements inside
			// the album element.
			WriteAttachedItems(album.AttachedItems); 
			WriteNodeElement(album.Node);  
			WriteFileReference(album.FileReference); 
			
			foreach(var item in album.Items)    
			{   
			    // The saved values are reset for each item and are restored only in the branches
			    // that first assign them.
			    object savedTransform = null;
                double savedOpacity = 1;
                System.Windows.Point savedOrigin = new Point();  

			    // Exact type checks mean each item matches at most one of the four branches; items
			    // of any other type, including subclasses, are skipped.
			    if(item.GetType() == typeof(BitmapItem))    
                {     
					var bitmap = (BitmapItem)item;  
					
					if(!bitmap.IsHidden) 
					{ 
						// When GetTransformInfo returns null, the bitmap is written with its
						// visual's current transform, origin and opacity.
						var info = album.GetTransformInfo(bitmap);    
						if(info != null) 
						{  
							savedOrigin = bitmap.Visual.RenderTransformOrigin; 
							savedOpacity = bitmap.Visual.Opacity;  
							savedTransform = bitmap.Visual.RenderTransform;  
							bitmap.Visual.RenderTransform = (Transform)info.CreateTransform();  
							bitmap.Visual.RenderTransformOrigin = info.Origin; 
							// The d suffix forces floating-point division; for example, an Alpha
							// of 128 gives an opacity of about 0.502, and 255 gives 1.
							bitmap.Visual.Opacity = info.Alpha/255d;  

							// WriteTransformedElement reads the visual's transform, origin and
							// opacity, so the values from info are the ones written out.
							WriteTransformedElement(bitmap);   

							// Restoring puts the live visual back as it was; these lines are not
							// in a finally block, so they run only when the write returns
							// normally.
							bitmap.Visual.Opacity = savedOpacity;  
							bitmap.Visual.RenderTransformOrigin = savedOrigin;  
						    bitmap.Visual.RenderTransform = (Transform)savedTransform;
						} 
						else 
						{     
						    WriteTransformedElement(bitmap);  
						}
					} 
                } 
                
                // For this type, the selection flag is set from album.SelectedItem before writing,
                // and it stays set on the entry afterwards.
                if(item.GetType() == typeof(FourthGroupEntry))    
                {     
					var entry = (FourthGroupEntry)item;  
					
					// IsHidden is read through the OverlayItem cast.
					if(!((OverlayItem)entry).IsHidden) 
					{ 
					    if(album.SelectedItem == entry) 
					        entry.IsSelected = true; 
					    else 
					        entry.IsSelected = false;   
					    
						var info = album.GetTransformInfo(entry);    
						if(info != null) 
						{  
							savedOrigin = entry.Visual.RenderTransformOrigin; 
							savedOpacity = entry.Visual.Opacity;  
							savedTransform = entry.Visual.RenderTransform;  
							entry.Visual.RenderTransform = (Transform)info.CreateTransform();  
							entry.Visual.RenderTransformOrigin = info.Origin; 
							entry.Visual.Opacity = info.Alpha/255d;   

							WriteFourthGroupEntry(entry);   

							entry.Visual.Opacity = savedOpacity;  
							entry.Visual.RenderTransformOrigin = savedOrigin;  
						    entry.Visual.RenderTransform = (Transform)savedTransform;   
						}  
						else  
						    WriteFourthGroupEntry(entry);     
					}  
                } 
                
                if(item.GetType() == typeof(FifthGroupEntry))    
                {     
					var element = (FifthGroupEntry)item;  
					
					// IsHidden and Visual are reached through the ElementItem cast; the
					// swap-and-restore steps match the bitmap branch.
					if(!((ElementItem)element).IsHidden) 
					{ 
						var info = album.GetTransformInfo(element);    
						if(info != null) 
						{  
							savedOrigin = ((ElementItem)element).Visual.RenderTransformOrigin; 
							savedOpacity = ((ElementItem)element).Visual.Opacity;  
							savedTransform = ((ElementItem)element).Visual.RenderTransform;  
							((ElementItem)element).Visual.RenderTransform = (Transform)info.CreateTransform();  
							((ElementItem)element).Visual.RenderTransformOrigin = info.Origin; 
							((ElementItem)element).Visual.Opacity = info.Alpha/255d;   

							WriteFifthGroupEntry(element);   

							((ElementItem)element).Visual.Opacity = savedOpacity;  
							((ElementItem)element).Visual.RenderTransformOrigin = savedOrigin;  
						    ((ElementItem)element).Visual.RenderTransform = (Transform)savedTransform;   
						}  
						else  
						    WriteFifthGroupEntry(element);     
					}  
                } 
                
                // Path nodes are skipped when IsDegenerate, not by a hidden flag, and are written
                // without any transform swap, after their selection flag is synced.
                if(item.GetType() == typeof(PathEditor.PathNode))    
                {     
					var path = (PathEditor.PathNode)item;  
					
					if(!path.IsDegenerate) 
					{ 
					    if(album.SelectedItem == path) 
					        path.IsSelected = true; 
					    else 
					        path.IsSelected = false;   

						WriteCanvasItem(path);     
					} 
                }  
			}  
			
			 
			// The album's own transform is written after all items, so it follows them inside the
			// album element.
			if(album.Visual != null && album.Visual.RenderTransform != null) 
				WriteTransform(album.Visual.RenderTransform);   
			 
			// Decorations are written only when at least one child exists.
			if(album.Decorations != null && album.Decorations.Children.Count > 0) 
				WriteDecorations(album.Decorations);   
			  
            // WriteEffects itself returns on a null or empty list.
            WriteEffects(album.Effects);  
				
			writer.WriteEndElement();  
		}  
		
		/// <summary>
		/// Writes one bitmap element. Transform origin and opacity are read from the visual, so a
		/// temporary swap made by WriteVisual is what gets recorded.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]  
		private void WriteTransformedElement(BitmapItem bitmap)
		{   
			writer.WriteStartElement(AttributeNames.gvSzRxQmU);    
			writer.WriteAttributeString(AttributeNames.NMD1H0ti6N, bitmap.Name);  
			// Unlike the label and album paths, the asset path is written here without a
			// File.Exists check.
			var assetPath = ResolveAssetPath(bitmap.SourceFolder, bitmap.SourceFile);  
			writer.WriteAttributeString(AttributeNames.aek, assetPath);  
			writer.WriteAttributeString(AttributeNames.aej, bitmap.GetBounds().ToString());  
			writer.WriteAttributeString(AttributeNames.TransformOrigin, bitmap.Visual.RenderTransformOrigin.ToString());  
			writer.WriteAttributeString(AttributeNames.YSb3ApehFP, bitmap.Visual.Opacity.ToString()); 
			writer.WriteAttributeString(AttributeNames.LayerPrefix + AttributeNames.LayerSuffix, bitmap.Layer.ToString()); 
			writer.WriteAttributeString(AttributeNames.Angle, bitmap.Angle.ToString());    
			writer.WriteAttributeString(AttributeNames.CropPrefix + AttributeNames.CropSuffix, bitmap.Crop.ToString());  
			
			if(bitmap.Visual != null && bitmap.Visual.RenderTransform != null) 
				WriteTransform(bitmap.Visual.RenderTransform);   
			  
			if(bitmap.Decorations != null && bitmap.Decorations.Children.Count > 0) 
				WriteDecorations(bitmap.Decorations);   
			  
            WriteEffects(bitmap.Effects);  
            
            // Attached items, node and file reference come after the effects here, unlike in
            // WriteVisual, where they precede the items.
            WriteAttachedItems(bitmap.AttachedItems);   
            WriteNodeElement(bitmap.Node); 
            WriteFileReference(bitmap.FileReference);  
            
			writer.WriteEndElement();    
		}      
		/// <summary>
		/// Writes each effect in list order through WriteEffect; a null or empty list writes
		/// nothing.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]  
		private void WriteEffects(List<AnimationBase> list)
		{ 
			if(list == null || list.Count < 1) 
				return;   
			
			foreach(var effect in list) 
				WriteEffect(effect); 
		}  
	}
}
