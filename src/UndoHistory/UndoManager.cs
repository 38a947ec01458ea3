/*
 * Keeps undo and redo history as two lists of DiagramNode whose last element is the top. Undo
 * moves the top node from UndoStack to RedoStack and clears its payload flag; Redo moves it back
 * and sets the flag again. RecordNode pushes a new node, drops its Children from UndoStack and
 * empties RedoStack. So after a new action the old redo branch is gone. MarkSelected and
 * ClearSelected are static so DiagramNode constructors can call them without a manager instance.
 */
using Diagramming;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace UndoHistory
{
    partial class UndoManager
    {
        //undoの実態　実際に移動しているのはこれ
        public List<DiagramNode>UndoStack;

        //redoの実態　実際に移動しているのはこれ
        public List<DiagramNode>RedoStack;

        public UndoManager()
        {
            // Both lists start empty, so Peek, Undo and Redo return null until RecordNode has run.
            UndoStack = new List<DiagramNode>();
            RedoStack = new List<DiagramNode>();
        }

        //undoをチェックして存在するものを返す
        public DiagramNode PeekUndo()
        {
            // An empty stack returns null instead of throwing, so callers must check the result.
            if (UndoStack.Count < 1)
            {
                return null;
            }
            else
            {
                DiagramNode node = UndoStack[UndoStack.Count - 1];
                return node;
            }
        }

        public DiagramNode PeekRedo()
        {
            // Reads the redo top without changing either stack or any payload flag.
            if (RedoStack.Count < 1)
            {
                return null;
            }
            else
            {
                DiagramNode node = RedoStack[RedoStack.Count - 1];
                return node;
            }
        }

        //undoをおこなう
        public DiagramNode Undo()
        {
            // With an empty UndoStack, RedoStack and all flags are left unchanged.
            if(UndoStack.Count< 1)
            {
                return null;
            }
            DiagramNode node = UndoStack[UndoStack.Count - 1];

            UndoStack.Remove(node);
            // Example: with UndoStack [A, B] and RedoStack empty, Undo returns B and leaves
            // UndoStack [A] and RedoStack [B]. A later Redo returns B and restores [A, B].
            RedoStack.Add(node);

            // The payload flag is cleared after the move, so the node must have a non-null
            // Payload.
            ClearSelected(node);
            return node;
        }

        //redoをおこなう
        public DiagramNode Redo()
        {
            if (RedoStack.Count < 1)
            {
                return null;
            }
            DiagramNode node = RedoStack[RedoStack.Count - 1];

            RedoStack.Remove(node);
            // Redo does not clear RedoStack. Only RecordNode does that.
            UndoStack.Add(node);

            MarkSelected(node);
            return node;
        }


        //新しいundoができるのでredoコレクションをリセットする
        public void RecordNode(DiagramNode node)
        {
            // The node is pushed and marked before its children are pruned, so it stays on
            // UndoStack even if it is listed among its own Children.
            UndoStack.Add(node);
            MarkSelected(node);

            // Children is null for nodes built with the payload-only or ClipControl constructors,
            // so the check skips pruning for them.
            if (node.Children != null)
            {
                foreach (DiagramNode child in node.Children)
                {
                    // Child nodes leave UndoStack when they are grouped under this node. Example:
                    // with UndoStack [A, B], recording C whose Children hold A leaves [B, C].
                    if (UndoStack.Contains(child))
                    {
                        UndoStack.Remove(child);
                    }
                }
            }
            // Any new entry empties RedoStack, so undone steps can no longer be redone.
            RedoStack.Clear();
        }

        public static void MarkSelected(DiagramNode node)
        {
            // Each check uses exact type equality, so a subclass or an unlisted type is left
            // untouched. A null Payload throws NullReferenceException on the first check.
            if(node.Payload.GetType()==typeof(Albums.PhotoAlbum))
            {
                ((Albums.PhotoAlbum)node.Payload).IsSelected = true;
            }
            if (node.Payload.GetType() == typeof(Bitmaps.BitmapItem))
            {
                ((Bitmaps.BitmapItem)node.Payload).IsSelected = true;
            }
            if (node.Payload.GetType() == typeof(ShapeEntries.FourthGroupEntry))
            {
                ((ShapeEntries.FourthGroupEntry)node.Payload).IsSelected = true;
            }
            if (node.Payload.GetType() == typeof(TextEntries.FifthGroupEntry))
            {
                ((TextEntries.FifthGroupEntry)node.Payload).IsSelected = true;
            }
            // Not every type has an IsSelected flag: ImageItem gets IsActive, PhotoSlide isLoaded,
            // EffectHostBase IsStopped and PathNode IsDegenerate.
            if (node.Payload.GetType() == typeof(TaskScheduling.ImageItem))
            {
                ((TaskScheduling.ImageItem)node.Payload).IsActive = true;
            }
            if (node.Payload.GetType() == typeof(MediaViewer.BoxItem))
            {
                ((MediaViewer.BoxItem)node.Payload).IsSelected = true;
            }
            if (node.Payload.GetType() == typeof(PhotoSlideshow.PhotoSlide))
            {
                ((PhotoSlideshow.PhotoSlide)node.Payload).isLoaded = true;
            }
            if (node.Payload.GetType() == typeof(AnimatedLayout.EffectHostBase))
            {
                ((AnimatedLayout.EffectHostBase)node.Payload).IsStopped = true;
            }
            if (node.Payload.GetType() == typeof(FrameItems.FrameItem))
            {
                ((FrameItems.FrameItem)node.Payload).IsSelected = true;
            }
            if (node.Payload.GetType() == typeof(LabelItems.LabelItem))
            {
                ((LabelItems.LabelItem)node.Payload).IsSelected = true;
            }
            if (node.Payload.GetType() == typeof(PathEditor.PathNode))
            {
                ((PathEditor.PathNode)node.Payload).IsDegenerate = true;
            }
            if (node.Payload.GetType() == typeof(AudioItems.AudioItem))
            {
                ((AudioItems.AudioItem)node.Payload).IsSelected = true;
            }
            if (node.Payload.GetType() == typeof(LayoutItems.LayoutItem))
            {
                ((LayoutItems.LayoutItem)node.Payload).IsSelected= true;
            }
        }

        /// <summary>
        /// Sets to false the same flags, for the same thirteen types, that MarkSelected sets to
        /// true. Undo relies on this pairing to reverse Redo and RecordNode.
        /// </summary>
        public static void ClearSelected(DiagramNode node)
        {
            if (node.Payload.GetType() == typeof(Albums.PhotoAlbum))
            {
                ((Albums.PhotoAlbum)node.Payload).IsSelected = false;
            }
            if (node.Payload.GetType() == typeof(Bitmaps.BitmapItem))
            {
                ((Bitmaps.BitmapItem)node.Payload).IsSelected = false;
            }
            if (node.Payload.GetType() == typeof(ShapeEntries.FourthGroupEntry))
            {
                ((ShapeEntries.FourthGroupEntry)node.Payload).IsSelected = false;
            }
            if (node.Payload.GetType() == typeof(TextEntries.FifthGroupEntry))
            {
                ((TextEntries.FifthGroupEntry)node.Payload).IsSelected = false;
            }
            if (node.Payload.GetType() == typeof(TaskScheduling.ImageItem))
            {
                ((TaskScheduling.ImageItem)node.Payload).IsActive = false;
            }
            if (node.Payload.GetType() == typeof(MediaViewer.BoxItem))
            {
                ((MediaViewer.BoxItem)node.Payload).IsSelected = false;
            }
            if (node.Payload.GetType() == typeof(PhotoSlideshow.PhotoSlide))
            {
                ((PhotoSlideshow.PhotoSlide)node.Payload).isLoaded = false;
            }
            if (node.Payload.GetType() == typeof(AnimatedLayout.EffectHostBase))
            {
                ((AnimatedLayout.EffectHostBase)node.Payload).IsStopped = false;
            }
            if (node.Payload.GetType() == typeof(FrameItems.FrameItem))
            {
                ((FrameItems.FrameItem)node.Payload).IsSelected = false;
            }
            if (node.Payload.GetType() == typeof(LabelItems.LabelItem))
            {
                ((LabelItems.LabelItem)node.Payload).IsSelected = false;
            }
            if (node.Payload.GetType() == typeof(PathEditor.PathNode))
            {
                ((PathEditor.PathNode)node.Payload).IsDegenerate = false;
            }
            if (node.Payload.GetType() == typeof(AudioItems.AudioItem))
            {
                ((AudioItems.AudioItem)node.Payload).IsSelected = false;
            }
            if (node.Payload.GetType() == typeof(LayoutItems.LayoutItem))
            {
                ((LayoutItems.LayoutItem)node.Payload).IsSelected = false;
            }
        }
    }
}
