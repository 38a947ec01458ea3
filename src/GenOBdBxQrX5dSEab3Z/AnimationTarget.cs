namespace GenOBdBxQrX5dSEab3Z
{
    /// <summary>
    /// Which part of a group entry a named timeline target is: its foreground or background
    /// brush, one of its gradient stops, or none.
    /// </summary>
    internal class AnimationTarget
    {
        public App.Tree.ItemKind.ResolveState State = App.Tree.ItemKind.ResolveState.None;

        /// <summary>
        /// For a gradient stop, its place among the stops of the entry's gradient, so the stop at
        /// the same place can be found on a copy of the entry.
        /// </summary>
        public int Index = -1;
    }
}
