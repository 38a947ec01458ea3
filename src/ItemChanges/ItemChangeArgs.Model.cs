using System.Windows;
using System.Windows.Media;
using App.Tree;

namespace ItemChanges
{
    internal partial class ItemChangeArgs
    {
        /// <summary>
        /// What a fill, stroke or colour edit changed: the property and brushes involved, the new
        /// colour or stroke thickness, and the object edited.
        /// </summary>
        internal class ChangeDetails
        {
            public ItemKind.ActionKind Action;
            public bool IsFill;
            public Brush InitialFill;
            public Brush StrokeBrush;
            public Brush TargetBrush;
            public double Thickness;
            public DependencyProperty Property;
            public Color NewColor;
            public object TargetObject;
        }

        public ElementSnapshots.ElementSnapshot Snapshot;
        public object Source;
        public Diagramming.DiagramNode Node;
        public ItemKind.ActionKind Action;
        public ChangeDetails Details;

        /// <summary>
        /// A recorded state change of the source item; the source is also the changed item.
        /// </summary>
        public ItemChangeArgs(ElementSnapshots.ElementSnapshot snapshot, object source)
        {
            Snapshot = snapshot;
            Source = source;
            Item = source;
        }
    }
}
