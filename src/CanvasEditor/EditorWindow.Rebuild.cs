/*
 * Rebuilds the editor canvases for whatever item a change event points at, and hooks or unhooks
 * the shared HandleMouseDown handler on the items' visuals. RebuildCanvas acts only on a
 * ColumnItem. It clears LowerCanvas and loads the column into ThirdTimeline. It then walks the
 * column's children: it creates missing visuals, hooks them, refreshes their visibility snapshots
 * and passes those snapshots to AttachVisibilityEntries. Any child with no matching ClipControl in
 * the column's ClipPanel is sent to ThirdTimeline. When the column's payload is a PhotoAlbum, the
 * album view fills LowerCanvas and the children's visuals are not added to it themselves.
 * DetachMouseHandlers and SetMouseHandlers unhook or hook the handler over item lists, and
 * ShowPreview centres a pending PhotoAlbum in MainCanvas before hooking its items through
 * SetMouseHandlers.
 */
namespace CanvasEditor {
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Controls;
    using AnimationTimelines;
    using App.Tree;
    using BoardLayout;
    using Overlays;
    using AudioItems;
    using Bitmaps;
    using LayoutItems;
    using PathEditor;
    using Rendering.Models;
    using ElementSnapshots;
    using ItemChanges;
    using ShapeEntries;
    using TextEntries;
    using Albums;

    internal partial class EditorWindow : Window {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RebuildCanvas(object sender, ItemChangeArgs args) {
            // A change with no item leaves every canvas as it is.
            if (args.Item == null) {
                return;
            }

            // The test compares exact runtime types, so a subclass of ColumnItem is ignored here,
            // as are all other item kinds.
            if (args.Item.GetType() == typeof(ColumnItem)) {
                // Every visual is added back below, so clearing first keeps one element from being
                // placed in the collection twice.
                LowerCanvas.Children.Clear();
                ColumnItem column = (ColumnItem)args.Item;
                // This 1024 by 768 size is the default; the album branch replaces it with the
                // album view's own size.
                LowerCanvas.Width = 1024d;
                LowerCanvas.Height = 768d;
                ThirdTimeline.Load(column);
                // This unhooks the handler from the children's existing visuals; each child of a
                // hooked kind gets exactly one subscription again in the loops below.
                DetachMouseHandlers(column.Children);
                // Collects the children that the timeline has no clip for yet; they are handed to
                // ThirdTimeline in a single call after the loop.
                List<object> missing = new List<object>();

                // The payload is tested by exact type, so only a PhotoAlbum itself takes this
                // branch; the album view sits at the origin and sets the canvas size.
                if (column.Payload != null && column.Payload.GetType() == typeof(PhotoAlbum)) {
                    PhotoAlbum album = (PhotoAlbum)column.Payload;
                    album.NeedsSnapshot = false;
                    LowerCanvas.Width = album.View.Width;
                    LowerCanvas.Height = album.View.Height;
                    Canvas.SetLeft(album.View, 0);
                    Canvas.SetTop(album.View, 0);
                    LowerCanvas.Children.Add(album.View);

                    // In this branch the children's visuals are created and hooked, but only
                    // album.View is added to LowerCanvas; snapshots are still passed along with
                    // LowerCanvas.
                    foreach (var item in column.Children) {
                        if (item.GetType() == typeof(BitmapItem)) {
                            BitmapItem bitmap = (BitmapItem)item;

                            if (bitmap.Visual == null) {
                                bitmap.CreateVisual();
                            }

                            // Removing a delegate that is not subscribed does nothing, so removing
                            // before adding leaves exactly one subscription however many times the
                            // canvas is rebuilt.
                            bitmap.Visual.MouseDown -= HandleMouseDown;
                            bitmap.Visual.MouseDown += HandleMouseDown;
                            // With NeedsSnapshot set, a fresh list is filled and replaces
                            // Snapshots only if it is not empty, and then the flag is cleared.
                            // Later rebuilds take the else branch and overwrite Snapshots with
                            // whatever CollectVisibilityEntries returns, null included. Example:
                            // on the first rebuild Fill adds 0 entries, so Snapshots keeps its old
                            // value and the flag becomes false; on the next rebuild Snapshots
                            // becomes the Collect result.
                            if (bitmap.AnimationSource != null) {
                                if (bitmap.NeedsSnapshot) {
                                    List<ElementSnapshot> snapshots = new List<ElementSnapshot>();
                                    LayoutHelper.FillVisibilityEntries(bitmap.AnimationSource, bitmap, snapshots);

                                    if (snapshots.Count > 0) {
                                        bitmap.Snapshots = snapshots;
                                    }

                                    bitmap.NeedsSnapshot = false;
                                } else {
                                    bitmap.Snapshots = LayoutHelper.CollectVisibilityEntries(bitmap.AnimationSource, bitmap, bitmap);
                                }

                                // A null Snapshots, whether it came from Collect or was never set,
                                // is not handed on.
                                if (bitmap.Snapshots != null) {
                                    AttachVisibilityEntries(bitmap.Snapshots, LowerCanvas);
                                }
                            }
                        }

                        // FourthGroupEntry follows the same create, hook and snapshot steps as
                        // BitmapItem.
                        if (item.GetType() == typeof(FourthGroupEntry)) {
                            FourthGroupEntry fourth = (FourthGroupEntry)item;

                            if (fourth.Visual == null) {
                                fourth.CreateVisual();
                            }

                            fourth.Visual.MouseDown -= HandleMouseDown;
                            fourth.Visual.MouseDown += HandleMouseDown;

                            if (fourth.AnimationSource != null) {
                                if (fourth.NeedsSnapshot) {
                                    List<ElementSnapshot> snapshots = new List<ElementSnapshot>();
                                    LayoutHelper.FillVisibilityEntries(fourth.AnimationSource, fourth, snapshots);

                                    if (snapshots.Count > 0) {
                                        fourth.Snapshots = snapshots;
                                    }

                                    fourth.NeedsSnapshot = false;
                                } else {
                                    fourth.Snapshots = LayoutHelper.CollectVisibilityEntries(fourth.AnimationSource, fourth, fourth);
                                }

                                if (fourth.Snapshots != null) {
                                    AttachVisibilityEntries(fourth.Snapshots, LowerCanvas);
                                }
                            }
                        }

                        // FifthGroupEntry repeats the same steps once more.
                        if (item.GetType() == typeof(FifthGroupEntry)) {
                            FifthGroupEntry fifth = (FifthGroupEntry)item;

                            if (fifth.Visual == null) {
                                fifth.CreateVisual();
                            }

                            fifth.Visual.MouseDown -= HandleMouseDown;
                            fifth.Visual.MouseDown += HandleMouseDown;

                            if (fifth.AnimationSource != null) {
                                if (fifth.NeedsSnapshot) {
                                    List<ElementSnapshot> snapshots = new List<ElementSnapshot>();
                                    LayoutHelper.FillVisibilityEntries(fifth.AnimationSource, fifth, snapshots);

                                    if (snapshots.Count > 0) {
                                        fifth.Snapshots = snapshots;
                                    }

                                    fifth.NeedsSnapshot = false;
                                } else {
                                    fifth.Snapshots = LayoutHelper.CollectVisibilityEntries(fifth.AnimationSource, fifth, fifth);
                                }

                                if (fifth.Snapshots != null) {
                                    AttachVisibilityEntries(fifth.Snapshots, LowerCanvas);
                                }
                            }
                        }

                        // A linear scan per child: a child counts as present when some ClipControl
                        // in the ClipPanel has it as its Tag. Tag is typed object, so the match is
                        // by reference. Elements of other types in the panel are skipped.
                        bool found = false;

                        foreach (UIElement child in column.Binding.ClipPanel.Children) {
                            if (child.GetType() != typeof(ClipControl)) {
                                continue;
                            }

                            if (((ClipControl)child).Tag == item) {
                                found = true;
                                break;
                            }
                        }

                        if (!found) {
                            missing.Add(item);
                        }
                    }

                    // AddItems is called only when at least one child lacks a clip, so a column
                    // that is already complete causes no timeline call.
                    if (missing.Count > 0) {
                        ThirdTimeline.AddItems(column, missing);
                    }
                } else {
                    // Without an album payload, each visual-bearing child is added to LowerCanvas
                    // directly.
                    foreach (var item in column.Children) {
                        if (item.GetType() == typeof(BitmapItem)) {
                            BitmapItem bitmap = (BitmapItem)item;

                            if (bitmap.Visual == null) {
                                bitmap.CreateVisual();
                            }

                            bitmap.Visual.MouseDown -= HandleMouseDown;
                            bitmap.Visual.MouseDown += HandleMouseDown;
                            // The visual is added after it has been hooked and before its
                            // snapshots are refreshed.
                            LowerCanvas.Children.Add(bitmap.Visual);

                            if (bitmap.AnimationSource != null) {
                                if (bitmap.NeedsSnapshot) {
                                    List<ElementSnapshot> snapshots = new List<ElementSnapshot>();
                                    LayoutHelper.FillVisibilityEntries(bitmap.AnimationSource, bitmap, snapshots);

                                    if (snapshots.Count > 0) {
                                        bitmap.Snapshots = snapshots;
                                    }

                                    bitmap.NeedsSnapshot = false;
                                } else {
                                    bitmap.Snapshots = LayoutHelper.CollectVisibilityEntries(bitmap.AnimationSource, bitmap, bitmap);
                                }

                                if (bitmap.Snapshots != null) {
                                    AttachVisibilityEntries(bitmap.Snapshots, LowerCanvas);
                                }
                            }
                        }

                        if (item.GetType() == typeof(FourthGroupEntry)) {
                            FourthGroupEntry fourth = (FourthGroupEntry)item;

                            if (fourth.Visual == null) {
                                fourth.CreateVisual();
                            }

                            fourth.Visual.MouseDown -= HandleMouseDown;
                            fourth.Visual.MouseDown += HandleMouseDown;
                            LowerCanvas.Children.Add(fourth.Visual);

                            if (fourth.AnimationSource != null) {
                                if (fourth.NeedsSnapshot) {
                                    List<ElementSnapshot> snapshots = new List<ElementSnapshot>();
                                    LayoutHelper.FillVisibilityEntries(fourth.AnimationSource, fourth, snapshots);

                                    if (snapshots.Count > 0) {
                                        fourth.Snapshots = snapshots;
                                    }

                                    fourth.NeedsSnapshot = false;
                                } else {
                                    fourth.Snapshots = LayoutHelper.CollectVisibilityEntries(fourth.AnimationSource, fourth, fourth);
                                }

                                if (fourth.Snapshots != null) {
                                    AttachVisibilityEntries(fourth.Snapshots, LowerCanvas);
                                }
                            }
                        }

                        if (item.GetType() == typeof(FifthGroupEntry)) {
                            FifthGroupEntry fifth = (FifthGroupEntry)item;

                            if (fifth.Visual == null) {
                                fifth.CreateVisual();
                            }

                            fifth.Visual.MouseDown -= HandleMouseDown;
                            fifth.Visual.MouseDown += HandleMouseDown;
                            LowerCanvas.Children.Add(fifth.Visual);

                            if (fifth.AnimationSource != null) {
                                if (fifth.NeedsSnapshot) {
                                    List<ElementSnapshot> snapshots = new List<ElementSnapshot>();
                                    LayoutHelper.FillVisibilityEntries(fifth.AnimationSource, fifth, snapshots);

                                    if (snapshots.Count > 0) {
                                        fifth.Snapshots = snapshots;
                                    }

                                    fifth.NeedsSnapshot = false;
                                } else {
                                    fifth.Snapshots = LayoutHelper.CollectVisibilityEntries(fifth.AnimationSource, fifth, fifth);
                                }

                                if (fifth.Snapshots != null) {
                                    AttachVisibilityEntries(fifth.Snapshots, LowerCanvas);
                                }
                            }
                        }

                        // A nested PhotoAlbum is placed at its own Position. Its inner items are
                        // unhooked and only its view is hooked, so clicks on it reach the handler
                        // through the view. Unlike the other kinds, the view is not created here.
                        if (item.GetType() == typeof(PhotoAlbum)) {
                            PhotoAlbum album = (PhotoAlbum)item;
                            DetachMouseHandlers(album.Items);
                            album.View.MouseDown -= HandleMouseDown;
                            album.View.MouseDown += HandleMouseDown;
                            Canvas.SetLeft(album.View, album.Position.X);
                            Canvas.SetTop(album.View, album.Position.Y);
                            LowerCanvas.Children.Add(album.View);

                            if (album.AnimationSource != null) {
                                if (album.NeedsSnapshot) {
                                    List<ElementSnapshot> snapshots = new List<ElementSnapshot>();
                                    LayoutHelper.FillVisibilityEntries(album.AnimationSource, album, snapshots);

                                    if (snapshots.Count > 0) {
                                        album.Snapshots = snapshots;
                                    }

                                    album.NeedsSnapshot = false;
                                } else {
                                    album.Snapshots = LayoutHelper.CollectVisibilityEntries(album.AnimationSource, album, album);
                                }

                                if (album.Snapshots != null) {
                                    AttachVisibilityEntries(album.Snapshots, LowerCanvas);
                                }
                            }
                        }

                        // The player is created only once. MediaOpened and SizeChanged are
                        // subscribed at that moment, so later rebuilds never subscribe them twice.
                        // Snapshots are also built only then, so on later rebuilds the existing
                        // player is added again without calling AttachVisibilityEntries.
                        if (item.GetType() == typeof(LayoutItem)) {
                            LayoutItem layout = (LayoutItem)item;

                            if (layout.Player == null) {
                                layout.CreatePlayer();
                                layout.Player.Tag = layout;
                                layout.Player.MediaOpened += OnMediaOpened;
                                layout.Player.SizeChanged += HandleMediaSizeChanged;
                                layout.Snapshots = LayoutHelper.BuildVisibilityEntries(layout.Animation, layout);

                                if (layout.Snapshots != null) {
                                    AttachVisibilityEntries(layout.Snapshots, LowerCanvas);
                                }
                            }

                            LowerCanvas.Children.Add(layout.Player);
                        }

                        // AudioItem creates its Player but puts audio.Visual on the canvas, and it
                        // gets no mouse handler. Its snapshots, like LayoutItem's, are built only
                        // when the player is first created.
                        if (item.GetType() == typeof(AudioItem)) {
                            AudioItem audio = (AudioItem)item;

                            if (audio.Player == null) {
                                audio.CreatePlayer();
                                audio.Player.Tag = audio;
                                audio.Snapshots = LayoutHelper.BuildVisibilityEntries(audio.Animation, audio);

                                if (audio.Snapshots != null) {
                                    AttachVisibilityEntries(audio.Snapshots, LowerCanvas);
                                }
                            }

                            LowerCanvas.Children.Add(audio.Visual);
                        }

                        // This is the same clip lookup as in the album branch, now applied to
                        // every kind of child, including LayoutItem and AudioItem.
                        bool found = false;

                        foreach (UIElement child in column.Binding.ClipPanel.Children) {
                            if (child.GetType() != typeof(ClipControl)) {
                                continue;
                            }

                            if (((ClipControl)child).Tag == item) {
                                found = true;
                                break;
                            }
                        }

                        if (!found) {
                            missing.Add(item);
                        }
                    }

                    // Missing items are added in the order the children were visited.
                    if (missing.Count > 0) {
                        ThirdTimeline.AddItems(column, missing);
                    }
                }
            }
        }

        /// <summary>
        /// Unhooks HandleMouseDown from each item of a known kind; a null or empty list returns at
        /// once. Items whose Visual is still null are skipped, since they were never hooked. For a
        /// PhotoAlbum only the view is unhooked, not its inner items.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DetachMouseHandlers(List<object> list) {
            if ((list == null) || (list.Count < 1)) {
                return;
            }

            foreach (var item in list) {
                // The kinds are exclusive, so the continue statements below only skip checks that
                // could not match anyway.
                if (item.GetType() == typeof(BitmapItem)) {
                    BitmapItem bitmap = (BitmapItem)item;

                    if (bitmap.Visual == null) {
                        continue;
                    }

                    bitmap.Visual.MouseDown -= HandleMouseDown;
                }

                if (item.GetType() == typeof(FourthGroupEntry)) {
                    FourthGroupEntry fourth = (FourthGroupEntry)item;

                    if (fourth.Visual == null) {
                        continue;
                    }

                    fourth.Visual.MouseDown -= HandleMouseDown;
                }

                if (item.GetType() == typeof(FifthGroupEntry)) {
                    FifthGroupEntry fifth = (FifthGroupEntry)item;

                    if (fifth.Visual == null) {
                        continue;
                    }

                    fifth.Visual.MouseDown -= HandleMouseDown;
                }

                if (item.GetType() == typeof(PhotoAlbum)) {
                    PhotoAlbum album = (PhotoAlbum)item;
                    album.View.MouseDown -= HandleMouseDown;
                }
            }
        }

        /// <summary>
        /// Hooks the handler when attach is true and unhooks it when false, for each item in
        /// album.Items; a null album does nothing. Locked items and degenerate PathNodes are
        /// skipped both ways. Adding here has no removal before it, so callers must pair each
        /// attach with a detach to avoid a second subscription.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetMouseHandlers(PhotoAlbum album, bool attach) {
            if (album == null) {
                return;
            }

            foreach (var item in album.Items) {
                if (item.GetType() == typeof(BitmapItem)) {
                    BitmapItem bitmap = (BitmapItem)item;

                    if (bitmap.IsLocked) {
                        continue;
                    }

                    if (attach) {
                        bitmap.Visual.MouseDown += HandleMouseDown;
                    } else {
                        bitmap.Visual.MouseDown -= HandleMouseDown;
                    }
                }

                if (item.GetType() == typeof(FourthGroupEntry)) {
                    FourthGroupEntry fourth = (FourthGroupEntry)item;

                    // IsLocked is read through the OverlayItem view of the entry.
                    if (((OverlayItem)fourth).IsLocked) {
                        continue;
                    }

                    if (attach) {
                        fourth.Visual.MouseDown += HandleMouseDown;
                    } else {
                        fourth.Visual.MouseDown -= HandleMouseDown;
                    }
                }

                if (item.GetType() == typeof(FifthGroupEntry)) {
                    FifthGroupEntry fifth = (FifthGroupEntry)item;

                    if (fifth.IsLocked) {
                        continue;
                    }

                    if (attach) {
                        fifth.Visual.MouseDown += HandleMouseDown;
                    } else {
                        fifth.Visual.MouseDown -= HandleMouseDown;
                    }
                }

                // PathNodes are hooked through their Shape. Degenerate nodes are skipped, which
                // matches ShowPreview, where they are never put on the canvas.
                if (item.GetType() == typeof(PathNode)) {
                    PathNode node = (PathNode)item;

                    if (node.IsDegenerate) {
                        continue;
                    }

                    if (attach) {
                        node.Shape.MouseDown += HandleMouseDown;
                    } else {
                        node.Shape.MouseDown -= HandleMouseDown;
                    }
                }
            }
        }

        /// <summary>
        /// Runs only when pendingItem is exactly a PhotoAlbum; any other value, null included,
        /// leaves the preview untouched.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowPreview() {
            if (pendingItem == null || pendingItem.GetType() != typeof(PhotoAlbum)) {
                return;
            }

            // Shows SecondaryTimeline, loads the album into it and stores the album in its Tag.
            SecondaryTimeline.Visibility = Visibility.Visible;
            PhotoAlbum album = (PhotoAlbum)pendingItem;
            SecondaryTimeline.LoadAlbum(album);
            SecondaryTimeline.Tag = album;
            // Prepare runs before the album's Items and GetSize are read below.
            album.Prepare();
            // MainCanvas.Tag holds the album's item list.
            MainCanvas.Tag = album.Items;
            // The album view itself is unhooked so that, in the preview, clicks go only to the
            // items hooked at the end.
            album.View.MouseDown -= HandleMouseDown;
            // The canvas is cleared before it is resized and repopulated.
            MainCanvas.Children.Clear();
            MainCanvas.Width = album.GetSize().Width;
            MainCanvas.Height = album.GetSize().Height;
            // Centres MainCanvas inside hostCanvas. Example: host 1200 wide and album 800 wide
            // gives a left offset of (1200 − 800) / 2 = 200. An album larger than the host gives a
            // negative offset.
            Canvas.SetLeft(MainCanvas, (hostCanvas.Width - MainCanvas.Width) / 2d);
            Canvas.SetTop(MainCanvas, (hostCanvas.Height - MainCanvas.Height) / 2d);
            // The album view is placed at the canvas origin through ItemKind.PlaceElement, beneath
            // the shapes added next.
            ItemKind.PlaceElement(MainCanvas, album.View, new Point(0, 0));

            // Only the Shapes of non-degenerate PathNodes are added here as separate children of
            // MainCanvas.
            foreach (var item in album.Items) {
                if (item.GetType() == typeof(PathNode)) {
                    PathNode node = (PathNode)item;

                    if (node.IsDegenerate) {
                        continue;
                    }

                    MainCanvas.Children.Add(node.Shape);
                }
            }

            // Hooks the album's items, with the same skips for locked items and degenerate nodes
            // that SetMouseHandlers applies.
            SetMouseHandlers(album, true);
        }
    }
}
