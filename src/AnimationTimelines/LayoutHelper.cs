/*
 * Rebuilds, reads and clears per-item data across a tree of layout items, choosing each item's
 * handling by an exact runtime-type match. RefreshTree walks container items depth-first and
 * rebuilds each item's visibility entries through BuildVisibilityEntries, mostly from the item's
 * main storyboard. GetOwner, ResolveOwner, SetOwner and ClearOwner read or write the Schedule
 * owner, each on its own set of types. GetTag reads the Tag of a fixed set of WPF elements, and
 * CountVisibleChildren counts the children of a list that none of the per-type flag checks
 * exclude. Every check compares GetType() with typeof, so an instance of a derived type matches
 * none of them.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using System.Windows.Threading;
using Markers;
using AnimatedLayout;
using Overlays;
using ElementNodes;
using AudioItems;
using LabelItems;
using Bitmaps;
using MediaViewer;
using LayoutItems;
using PhotoSlideshow;
using Disposables;
using Handles;
using FrameItems;
using TaskScheduling;
using ShapeEntries;
using TextEntries;
using Albums;

namespace AnimationTimelines
{
    partial class LayoutHelper
    {
        /// <summary>
        /// Recomputes visibility entries for one item and then recurses into its children, so a
        /// call on a root container rebuilds its whole subtree. The if statements have no else, but
        /// only one can match because each compares the exact runtime type. Any type not listed,
        /// including subclasses of listed types, is left untouched and its children are not
        /// visited.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        public static void RefreshTree(object item)
        {
            // A null item, or one for which jdp35VKLEC returns true, is skipped along with
            // everything below it.
            if ( item == null || jdp35VKLEC ( item ) ) return;
            if ( item.GetType () == typeof ( BitmapItem ) )       { BitmapItem bitmap = (BitmapItem) item;          bitmap.VisibilityEntries = BuildVisibilityEntries ( bitmap.MainStoryboard , bitmap ); }
            // FifthGroupEntry keeps its result in ptPaaFauQ rather than VisibilityEntries, and it
            // reads Storyboard instead of MainStoryboard.
            if ( item.GetType () == typeof ( FifthGroupEntry ) )  { FifthGroupEntry fifth = (FifthGroupEntry) item;  fifth.ptPaaFauQ = BuildVisibilityEntries ( fifth.Storyboard , fifth ); }
            if ( item.GetType () == typeof ( FourthGroupEntry ) ) { FourthGroupEntry fourth = (FourthGroupEntry) item; fourth.VisibilityEntries = BuildVisibilityEntries ( fourth.MainStoryboard , fourth ); }
            if ( item.GetType () == typeof ( PhotoAlbum ) )       { PhotoAlbum album = (PhotoAlbum) item;          album.VisibilityEntries = BuildVisibilityEntries ( album.MainStoryboard , album ); foreach ( object child in album.Items ) RefreshTree ( child ); }
            if ( item.GetType () == typeof ( LayoutItem ) )       { LayoutItem layout = (LayoutItem) item;         layout.VisibilityEntries = BuildVisibilityEntries ( layout.MainStoryboard , layout ); }
            if ( item.GetType () == typeof ( AudioItem ) )        { AudioItem audio = (AudioItem) item;            audio.VisibilityEntries = BuildVisibilityEntries ( audio.MainStoryboard , audio ); }
            // PhotoSlide builds its entries from IntroStoryboard and stores them in pageQueue,
            // then recurses through Animations rather than a Children list.
            if ( item.GetType () == typeof ( PhotoSlide ) )       { PhotoSlide slide = (PhotoSlide) item;          slide.pageQueue = BuildVisibilityEntries ( slide.IntroStoryboard , slide ); foreach ( object child in slide.Animations ) RefreshTree ( child ); }
            if ( item.GetType () == typeof ( EffectHostBase ) )   { EffectHostBase host = (EffectHostBase) item;   host.VisibilityEntries = BuildVisibilityEntries ( host.MainStoryboard , host ); foreach ( object child in host.Animators ) RefreshTree ( child ); }
            if ( item.GetType () == typeof ( LabelItem ) )        { LabelItem label = (LabelItem) item;            label.VisibilityEntries = BuildVisibilityEntries ( label.MainStoryboard , label ); foreach ( object child in label.Children ) RefreshTree ( child ); }
            if ( item.GetType () == typeof ( FrameItem ) )        { FrameItem frame = (FrameItem) item;            frame.VisibilityEntries = BuildVisibilityEntries ( frame.MainStoryboard , frame ); foreach ( object child in frame.Children ) RefreshTree ( child ); }
            // BoxItem has no storyboard passed, so its entries are built from null, and its
            // children come from Items2.
            if ( item.GetType () == typeof ( BoxItem ) )          { BoxItem box = (BoxItem) item;                  box.VisibilityEntries = BuildVisibilityEntries ( null , box ); foreach ( object child in box.Items2 ) RefreshTree ( child ); }
            // ImageItem gets no visibility entries of its own and only passes the refresh on to
            // its children.
            if ( item.GetType () == typeof ( ImageItem ) )        { ImageItem image = (ImageItem) item;            foreach ( object child in image.Children ) RefreshTree ( child ); }
        }

        /// <summary>
        /// Returns the Tag of the element when its exact type is one of the ten listed controls.
        /// The result is null for a null item, for any other type, including subclasses of those
        /// controls such as a custom Grid, and when the Tag itself is null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        public static object GetTag(object item)
        {
            object tag = null;
            if ( item == null ) return tag;
            if ( item.GetType () == typeof ( Border ) )         tag = ( (Border) item ).Tag; 
            if ( item.GetType () == typeof ( Image ) )          tag = ( (Image) item ).Tag;  
            if ( item.GetType () == typeof ( Canvas ) )          tag = ( (Canvas) item ).Tag; 
            if ( item.GetType () == typeof ( Path ) )           tag = ( (Path) item ).Tag;   
            if ( item.GetType () == typeof ( TextBlock ) )      tag = ( (TextBlock) item ).Tag;
            if ( item.GetType () == typeof ( MediaElement ) )   tag = ( (MediaElement) item ).Tag;
            if ( item.GetType () == typeof ( WebBrowser ) )     tag = ( (WebBrowser) item ).Tag;
            if ( item.GetType () == typeof ( Label ) )          tag = ( (Label) item ).Tag;
            if ( item.GetType () == typeof ( Grid ) )           tag = ( (Grid) item ).Tag;
            if ( item.GetType () == typeof ( TextBox ) )        tag = ( (TextBox) item ).Tag;   
            return tag;
        }

        /// <summary>
        /// Only these eight types yield an owner, and anything else, including ItemGroup, gives
        /// null. Several types share a field name, such as Schedule on PhotoItem and BitmapItem.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        public static ItemBase GetOwner ( object item )
        {
            if ( item == null ) return null;
            // The first matching type returns at once, so the order of these checks does not
            // change the result.
            if ( item.GetType () == typeof ( PhotoItem ) )          return ( (PhotoItem) item ).Schedule;
            if ( item.GetType () == typeof ( OverlayItem ) )        return ( (OverlayItem) item ).Schedule;
            if ( item.GetType () == typeof ( ElementItem ) )        return ( (ElementItem) item ).Schedule;
            if ( item.GetType () == typeof ( BitmapItem ) )         return ( (BitmapItem) item ).Schedule;
            if ( item.GetType () == typeof ( FourthGroupEntry ) )   return ( (FourthGroupEntry) item ).Schedule;
            if ( item.GetType () == typeof ( FifthGroupEntry ) )    return ( (FifthGroupEntry) item ).Schedule;
            if ( item.GetType () == typeof ( PhotoAlbum ) )         return ( (PhotoAlbum) item ).Schedule;
            if ( item.GetType () == typeof ( LayoutItem ) )         return ( (LayoutItem) item ).Schedule;
            return null;
        }

        /// <summary>
        /// Reads Schedule from PhotoItem, OverlayItem, ElementItem or ItemGroup and gives null for
        /// any other type. This set differs from GetOwner's: ItemGroup is read here, while
        /// BitmapItem, the group entries, PhotoAlbum and LayoutItem are not. There is no null
        /// guard, so item must not be null, because GetType is called on it directly.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        private static ItemBase ResolveOwner ( object item )
        {
            ItemBase owner = null;
            if ( item.GetType () == typeof ( PhotoItem ) )          { PhotoItem photo = (PhotoItem) item;          owner = photo.Schedule; }
            if ( item.GetType () == typeof ( OverlayItem ) )        { OverlayItem overlay = (OverlayItem) item;    owner = overlay.Schedule; }
            if ( item.GetType () == typeof ( ElementItem ) )        { ElementItem element = (ElementItem) item;    owner = element.Schedule; }
            if ( item.GetType () == typeof ( ItemGroup ) )          { ItemGroup group = (ItemGroup) item;          owner = group.Schedule; }
            return owner;
        }

        /// <summary>
        /// Writes owner into Schedule on five types only: BitmapItem, FourthGroupEntry,
        /// FifthGroupEntry, PhotoAlbum and LayoutItem. PhotoItem, OverlayItem, ElementItem and
        /// ItemGroup are not written here even though GetOwner or ResolveOwner read them, and other
        /// types are ignored. A null owner is stored as given.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        public static void SetOwner ( object item , ItemBase owner )
        {
            if ( item == null ) return;
            if ( item.GetType () == typeof ( BitmapItem ) )         { BitmapItem bitmap = (BitmapItem) item;             bitmap.Schedule = owner; }
            if ( item.GetType () == typeof ( FourthGroupEntry ) )   { FourthGroupEntry fourth = (FourthGroupEntry) item; fourth.Schedule = owner; }
            if ( item.GetType () == typeof ( FifthGroupEntry ) )    { FifthGroupEntry fifth = (FifthGroupEntry) item;    fifth.Schedule = owner; }
            if ( item.GetType () == typeof ( PhotoAlbum ) )         { PhotoAlbum album = (PhotoAlbum) item;             album.Schedule = owner; }
            if ( item.GetType () == typeof ( LayoutItem ) )         { LayoutItem layout = (LayoutItem) item;            layout.Schedule = owner; }
        }

        /// <summary>
        /// Has the same effect as SetOwner with a null owner, and covers the same five types.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        public static void ClearOwner ( object item )
        {
            if ( item == null ) return;
            if ( item.GetType () == typeof ( BitmapItem ) )         { BitmapItem bitmap = (BitmapItem) item;             bitmap.Schedule = null; }
            if ( item.GetType () == typeof ( FourthGroupEntry ) )   { FourthGroupEntry fourth = (FourthGroupEntry) item; fourth.Schedule = null; }
            if ( item.GetType () == typeof ( FifthGroupEntry ) )    { FifthGroupEntry fifth = (FifthGroupEntry) item;    fifth.Schedule = null; }
            if ( item.GetType () == typeof ( PhotoAlbum ) )         { PhotoAlbum album = (PhotoAlbum) item;             album.Schedule = null; }
            if ( item.GetType () == typeof ( LayoutItem ) )         { LayoutItem layout = (LayoutItem) item;            layout.Schedule = null; }
        }

        /// <summary>
        /// Counts the children that are neither excluded by their type's pair of flags nor of any
        /// excluded kind. A child whose type matches none of the checks is always counted.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        public static int CountVisibleChildren ( List<object> children )
        {
            int count = 0;
            // A null or empty list gives 0. The elements themselves must be non-null, since
            // GetType is called on each one.
            if ( children == null || children.Count < 1 ) return count;
            foreach ( object child in children )
            {
                // Each type has its own flag names. If either flag is set, continue skips the
                // increment. If neither is set, the checks for the remaining types fall through
                // without matching.
                if ( child.GetType () == typeof ( BitmapItem ) ) { BitmapItem bitmap = (BitmapItem) child;
                if ( bitmap.x3Jnsa2Sc || bitmap.okfovB56O ) continue; }
                if ( child.GetType () == typeof ( PhotoItem ) ) { PhotoItem photo = (PhotoItem) child;
                if ( photo.x3Jnsa2Sc || photo.okfovB56O ) continue; }
                if ( child.GetType () == typeof ( FourthGroupEntry ) ) { FourthGroupEntry fourth = (FourthGroupEntry) child;
                if ( fourth.OCeGu53uW || fourth.YMnO4YDxK ) continue; }
                if ( child.GetType () == typeof ( OverlayItem ) ) { OverlayItem overlay = (OverlayItem) child;
                if ( overlay.OCeGu53uW || overlay.YMnO4YDxK ) continue; }
                if ( child.GetType () == typeof ( FifthGroupEntry ) ) { FifthGroupEntry fifth = (FifthGroupEntry) child;
                if ( fifth.dkKj2iX6b || fifth.JvlywPcAP ) continue; }
                if ( child.GetType () == typeof ( ElementItem ) ) { ElementItem element = (ElementItem) child;
                if ( element.dkKj2iX6b || element.JvlywPcAP ) continue; }
                if ( child.GetType () == typeof ( PhotoAlbum ) ) { PhotoAlbum album = (PhotoAlbum) child;
                if ( album.QmqnnWEb7 || album.N0qRbw28t ) continue; }
                if ( child.GetType () == typeof ( ItemGroup ) ) { ItemGroup group = (ItemGroup) child;
                if ( group.QmqnnWEb7 || group.N0qRbw28t ) continue; }
                if ( child.GetType () == typeof ( LayoutItem ) ) { LayoutItem layout = (LayoutItem) child;
                if ( layout.Q7SDt5Uct ) continue; }
                if ( child.GetType () == typeof ( AudioItem ) ) { AudioItem audio = (AudioItem) child;
                if ( audio.IsHidden ) continue; }
                if ( child.GetType () == typeof ( BoxItem ) ) { BoxItem box = (BoxItem) child;
                if ( box.IsSelected || box.IsHidden ) continue; }
                if ( child.GetType () == typeof ( PhotoSlide ) ) { PhotoSlide slide = (PhotoSlide) child;
                // The single | evaluates both flags, but for bools the outcome is the same as ||,
                // so either flag skips the slide.
                if ( slide.isLoaded | slide.isZoomed ) continue; }
                if ( child.GetType () == typeof ( FrameItem ) ) { FrameItem frame = (FrameItem) child;
                if ( frame.CmyTDvsnG || frame.oHnoAmwjp ) continue; }
                if ( child.GetType () == typeof ( LabelItem ) ) { LabelItem label = (LabelItem) child;
                if ( label.IsHidden || label.bit ) continue; }
                // This branch is also taken when IsKnownType accepts the child, and in that case
                // the child is cast to EffectHostBase before its IsStopped and IsHidden flags are
                // read.
                if ( child.GetType () == typeof ( EffectHostBase ) || EffectHostBase.IsKnownType ( child ) ) { EffectHostBase host = (EffectHostBase) child;
                if ( host.IsStopped || host.IsHidden ) continue; }
                // For example, take a list holding a BitmapItem with x3Jnsa2Sc set, an AudioItem
                // that is not hidden and a plain string. The bitmap is skipped, while the audio
                // item and the unmatched string are each counted, giving 2.
                count ++;
            }
            return count;
        }
    }
}
