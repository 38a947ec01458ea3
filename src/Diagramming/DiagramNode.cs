/*
 * Holds one board item in the undo history: the item, the element that shows it, where it sat and
 * its size. Each constructor fills fields by checking the exact runtime type of its inputs. The
 * two constructors that take a board control call UndoManager.MarkSelected once their fields are
 * set; the payload-only constructor does not. Inputs that fail the null checks leave IsDetached
 * set and most fields empty. IsContainer lets callers ask, again by exact type, whether the
 * payload is one of six container kinds.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Media;

namespace Diagramming
{
    /// <summary>
    /// Wraps one moved board item for the undo and redo stacks. When the input is incomplete, the
    /// node only gets IsDetached set, and it is not marked selected.
    /// </summary>
    class DiagramNode
    {
        //今のページを移動する実体
        UndoHistory.UndoManager.DiagramHost host;
        //Addすればリスト化したときの位置を判別できます
        public int ChildIndex;
        public ElementAnnotations.Annotation Handle;
        /// <summary>
        /// Set from the source argument by the two control-based constructors; the payload-only
        /// constructor leaves it null.
        /// </summary>
        public object Source;
        /// <summary>
        /// The object whose flags UndoManager.MarkSelected and ClearSelected change, so it must be
        /// non-null before either is called.
        /// </summary>
        public object Payload;
        /// <summary>
        /// The item the node moves (the editor reads it under this name).
        /// </summary>
        public object Owner { get { return Payload; } }
        /// <summary>
        /// Only the ClipControl constructor sets this: the parent's ContentPanel, or the parent
        /// itself when it is not a ScalableItem.
        /// </summary>
        public StackPanel Panel;
        /// <summary>
        /// Set only when the parent's exact type is ScalableItem; a subclass instance leaves it
        /// null.
        /// </summary>
        public ScalableBlocks.ScalableItem ParentNode;
        public ScalableBlocks.ScalableItem Control;
        public BoardLayout.ClipControl Item;
        /// <summary>
        /// Copied from the control's Width and Height when the node is built.
        /// </summary>
        public Size DesiredSize;

        //移動するために表示している物
        public UIElement Visual;

        //ほかと重複していた場合に失敗と判断するためのもの
        public bool IsDetached;

        public bool IsActive;
        public bool IsLocked;


        public Canvas Canvas;

        //表示に成功しているUI Undoのキャンセルに使用
        public UIElement Overlay;

        //複数選択しているアイテムをまとめるコレクション
        public List<DiagramNode> Children;


        /// <summary>
        /// Stores the payload but does not call MarkSelected and leaves Children null. Only an
        /// exact PathNode payload gets a Visual.
        /// </summary>
        public DiagramNode(UndoHistory.UndoManager.DiagramHost owner,object payload)
        {
            host = owner;
            Payload = payload;
            // A null payload throws here, because GetType is called on it.
            if(payload.GetType() == typeof(PathEditor.PathNode))
            {
                Visual = ((PathEditor.PathNode)payload).Shape;
            }
        }

        /// <summary>
        /// Children is created before the null check, so even a detached node from this constructor
        /// has an empty list.
        /// </summary>
        public DiagramNode(UndoHistory.UndoManager.DiagramHost owner, object source,UIElement parent, ScalableBlocks.ScalableItem control)
        {
            Children = new List<DiagramNode>();
            // Returning here skips MarkSelected, which would otherwise read a null Payload.
            if (control == null)
            {
                IsDetached = true;
                return;
            }
            host = owner;
            Source = source;
            Payload = control.Tag;

            // The parent is optional here; anything other than an exact ScalableItem is ignored.
            if (parent != null&&parent.GetType()== typeof(ScalableBlocks.ScalableItem))
            {
                ParentNode = (ScalableBlocks.ScalableItem)parent;
            }
            Control = control;
            // Width and Height are read as set on the control, so an unset size gives NaN.
            DesiredSize = new System.Windows.Size(control.Width, control.Height);


            // The moving visual is a fixed 100 by 100 red Border, whatever the control holds.
            Border border = new Border();
            border.Width = 100;
            border.Height = 100;
            border.Background = Brushes.Red;
            Visual = border;

            // Selection happens only after every field above is filled in.
            UndoHistory.UndoManager.MarkSelected(this);
        }

        //Add追加の場合の特殊コンストラクタ
        public DiagramNode(UndoHistory.UndoManager.DiagramHost owner, object source, UIElement parent, BoardLayout.ClipControl item)
        {
            // Any one missing input detaches the node, and no field after this point is set.
            if(item == null || parent == null || source == null || item.Tag == null)
            {
                IsDetached = true;
                return;
            }
            host = owner;
            Source = source;
            // A parent that is neither an exact ScalableItem nor a StackPanel makes the cast in
            // the else branch throw InvalidCastException.
            if (parent.GetType() == typeof(ScalableBlocks.ScalableItem))
            {
                ParentNode = (ScalableBlocks.ScalableItem)parent;
                Panel = ParentNode.ContentPanel;
            }
            else
            {
                Panel = (StackPanel)parent;
            }
            Payload = item.Tag;
            Item = item;
            // Two units are added to the height, so a 40 by 30 item gives a DesiredSize of 40 by
            // 32.
            DesiredSize = new Size(item.Width, item.Height+2);

            // IndexOf gives -1 when the item is not a child of Panel.
            ChildIndex = Panel.Children.IndexOf(item);
            if(Payload == null)
            {
                return;
            }
            // The checks use exact type equality, so a subclass matches none of them. A payload of
            // none of these eight types leaves Visual null.
            if (Payload.GetType()==typeof(Albums.PhotoAlbum))
            {
                Visual = ((Albums.PhotoAlbum)Payload).View;
            }
            if (Payload.GetType()==typeof(Bitmaps.BitmapItem))
            {
                Visual = ((Bitmaps.BitmapItem)Payload).View;
            }
            if (Payload.GetType() == typeof(ShapeEntries.FourthGroupEntry))
            {
                Visual = ((ShapeEntries.FourthGroupEntry)Payload).View;
            }
            if (Payload.GetType() == typeof(TextEntries.FifthGroupEntry))
            {
                Visual = ((TextEntries.FifthGroupEntry)Payload).View;
            }
            if (Payload.GetType() == typeof(PhotoSlideshow.PhotoSlide))
            {
                Visual = ((PhotoSlideshow.PhotoSlide)Payload).Target;
            }
            if (Payload.GetType() == typeof(AnimatedLayout.EffectHostBase))
            {
                Visual = ((AnimatedLayout.EffectHostBase)Payload).Element;
            }
            if (Payload.GetType() == typeof(FrameItems.FrameItem))
            {
                Visual = ((FrameItems.FrameItem)Payload).View;
            }
            if (Payload.GetType() == typeof(LabelItems.LabelItem))
            {
                Visual = ((LabelItems.LabelItem)Payload).View;
            }
            UndoHistory.UndoManager.MarkSelected(this);
        }

        /// <summary>
        /// Returns true only for PhotoSlide, EffectHostBase, FrameItem, LabelItem, BoxItem or
        /// ImageItem payloads, matched by exact type. PhotoAlbum and BitmapItem payloads return
        /// false even though the ClipControl constructor gives them a Visual.
        /// </summary>
        public bool IsContainer()
        {
            if(Payload == null)
            {
                return false;
            }
            if(Payload.GetType()==typeof(PhotoSlideshow.PhotoSlide))
            {
                return true;
            }
            if (Payload.GetType() == typeof(AnimatedLayout.EffectHostBase))
            {
                return true;
            }
            if (Payload.GetType() == typeof(FrameItems.FrameItem))
            {
                return true;
            }
            if (Payload.GetType() == typeof(LabelItems.LabelItem))
            {
                return true;
            }
            if (Payload.GetType() == typeof(MediaViewer.BoxItem))
            {
                return true;
            }
            if (Payload.GetType() == typeof(TaskScheduling.ImageItem))
            {
                return true;
            }
            return false;
        }
    }
}
