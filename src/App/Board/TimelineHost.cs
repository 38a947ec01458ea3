using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using App.Tree;
using MediaViewer;
using TaskScheduling;
using ItemChanges;

namespace App.Board
{
    /// <summary>
    /// The board's item tree: the root items with their children, in a border. Picking an element
    /// asks for it to be shown (CommandIssued, Selected); with an element selected, Ctrl+D asks for a duplicate (CommandIssued, Duplicate) and Delete asks for its
    /// removal (ItemRemoved); RecordAdd shows an added copy under its container.
    /// </summary>
    internal class TimelineHost
    {
        public delegate void TimelineChangedHandler(object sender, ItemChangeArgs e);

        public event TimelineChangedHandler CommandIssued;
        public event TimelineChangedHandler ItemRemoved;

        public Border RootBorder;
        private TreeView tree;

        public TimelineHost()
        {
            tree = new TreeView();
            tree.KeyUp += OnTreeKeyUp;
            tree.SelectedItemChanged += OnTreeSelected;
            RootBorder = new Border();
            RootBorder.Child = tree;
        }

        public void SetItems(List<ImageItem> items)
        {
            tree.Items.Clear();
            if (items == null)
                return;
            foreach (ImageItem item in items)
                tree.Items.Add(CreateNode(item));
        }

        /// <summary>
        /// Adds a node for the copy under the container's node; the board window stands for the
        /// root items, so a copy of a root item gets a top-level node.
        /// </summary>
        public void RecordAdd(object container, object copy)
        {
            TreeViewItem node = FindNode(tree.Items, container);
            if (node != null)
                node.Items.Add(CreateNode(copy));
            else if (container.GetType() == typeof(BoardWindow))
                tree.Items.Add(CreateNode(copy));
        }

        private TreeViewItem CreateNode(object item)
        {
            TreeViewItem node = new TreeViewItem();
            node.Header = item.ToString();
            node.Tag = item;
            List<object> children = null;
            if (item.GetType() == typeof(ImageItem))
                children = ((ImageItem)item).Children;
            if (item.GetType() == typeof(BoxItem))
                children = ((BoxItem)item).Items2;
            if (children != null)
            {
                foreach (object child in children)
                    node.Items.Add(CreateNode(child));
            }
            return node;
        }

        private static TreeViewItem FindNode(ItemCollection nodes, object item)
        {
            foreach (TreeViewItem node in nodes)
            {
                if (node.Tag == item)
                    return node;
                TreeViewItem found = FindNode(node.Items, item);
                if (found != null)
                    return found;
            }
            return null;
        }

        /// <summary>
        /// A picked node asks for its item to be shown (CommandIssued, Selected).
        /// </summary>
        private void OnTreeSelected(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            TreeViewItem node = e.NewValue as TreeViewItem;
            if (node == null || CommandIssued == null)
                return;
            ItemChangeArgs args = new ItemChangeArgs(node.Tag);
            args.Kind = ItemKind.ItemKind2.Selected;
            CommandIssued(this, args);
        }

        private void OnTreeKeyUp(object sender, KeyEventArgs e)
        {
            TreeViewItem node = tree.SelectedItem as TreeViewItem;
            if (node == null)
                return;
            if (e.Key == Key.D && Keyboard.Modifiers == ModifierKeys.Control && CommandIssued != null)
            {
                ItemChangeArgs args = new ItemChangeArgs(node.Tag);
                args.Kind = ItemKind.ItemKind2.Duplicate;
                CommandIssued(this, args);
            }
            if (e.Key == Key.Delete)
            {
                ItemsControl parent = ItemsControl.ItemsControlFromItemContainer(node);
                if (parent != null)
                    parent.Items.Remove(node);
                if (ItemRemoved != null)
                    ItemRemoved(this, new ItemChangeArgs(node.Tag));
            }
        }
    }
}
