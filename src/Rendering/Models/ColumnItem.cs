/*
 * Holds one column's data as public fields that callers fill in: its payload, text fields, bounds,
 * outline, style, annotation nodes, children and scalable binding.
 */
namespace Rendering.Models
{
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Shapes;
    using BoardScenes;
    using ElementAnnotations;
    using App.Strings;
    using Bootstrap;
    using ScalableBlocks;

    internal partial class ColumnItem
    {
        public object Payload;

        public string Title;

        public string Key;

        public string Label;

        public string Description;

        public Rect Bounds;

        public Polygon Outline;

        public DataSourceInfo Style;

        public List<Annotation> Nodes;

        public List<object> Children;

        public ScalableItem Binding;

        public ColumnItem()
        {
            AppBootstrapper.Initialize();
            // Description starts as AttributeNames.Default rather than null, and Children and
            // Nodes start as empty lists, while Outline, Style and Binding stay null.
            this.Description = AttributeNames.Default;
            this.Children = new List<object>();
            this.Nodes = new List<Annotation>();
        }
    }
}
