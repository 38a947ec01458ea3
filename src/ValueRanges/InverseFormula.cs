using App.Tree;
using PhotoSlideshow;

namespace ValueRanges
{
    /// <summary>
    /// A value range a strip edits: minimum, maximum, step and scale with their labels, a drag
    /// state and whether the range runs inverted.
    /// </summary>
    internal class InverseFormula
    {
        public bool IsInverted;
        public PhotoSlide.DragState State;
        public double Minimum;
        public double Maximum;
        public double Step;
        public double Scale;
        public string MinimumLabel;
        public string MaximumLabel;
        public string StepLabel;
        public string ScaleLabel;

        /// <summary>
        /// The formula's one flag, whether the range runs inverted.
        /// </summary>
        public bool GetFlag(ItemKind.ClipDirection direction)
        {
            return IsInverted;
        }

        /// <summary>
        /// The label of the named bound, or the state's label for any other direction.
        /// </summary>
        public string GetText(ItemKind.ClipDirection direction)
        {
            if (direction == ItemKind.ClipDirection.Minimum) return MinimumLabel;
            if (direction == ItemKind.ClipDirection.Maximum) return MaximumLabel;
            if (direction == ItemKind.ClipDirection.Step) return StepLabel;
            if (direction == ItemKind.ClipDirection.Scale) return ScaleLabel;
            return ItemKind.GetStateLabel(State);
        }

        /// <summary>
        /// The number of the named bound; zero for any other direction.
        /// </summary>
        public double GetResult(ItemKind.ClipDirection direction)
        {
            if (direction == ItemKind.ClipDirection.Minimum) return Minimum;
            if (direction == ItemKind.ClipDirection.Maximum) return Maximum;
            if (direction == ItemKind.ClipDirection.Step) return Step;
            if (direction == ItemKind.ClipDirection.Scale) return Scale;
            return 0;
        }
    }
}
