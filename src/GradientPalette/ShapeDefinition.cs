using Rendering.PenStyles;

namespace GradientPalette
{
    /// <summary>
    /// One palette entry: a primary and a secondary pen/brush pair, found by Category and Index.
    /// </summary>
    internal class ShapeDefinition
    {
        public string Category;
        public int Index;
        public PenDescriptor Primary;
        public PenDescriptor Secondary;
        public string[] Tags = new string[0];
        public bool IsDefault;

        public ShapeDefinition(string category, int index, PenDescriptor primary, PenDescriptor secondary)
        {
            Category = category;
            Index = index;
            Primary = primary;
            Secondary = secondary;
        }

        /// <summary>
        /// A working copy with its own pens, brushes and tags, so changing it leaves this one as
        /// it was.
        /// </summary>
        public ShapeDefinition Render()
        {
            ShapeDefinition shape = new ShapeDefinition(Category, Index, Primary.Clone(), Secondary.Clone());
            shape.Tags = (string[])Tags.Clone();
            shape.IsDefault = IsDefault;
            return shape;
        }

        public bool IsUnchangedFrom(ShapeDefinition other)
        {
            return Primary.MatchesDescriptor(other.Primary) && Secondary.MatchesDescriptor(other.Secondary);
        }
    }
}
