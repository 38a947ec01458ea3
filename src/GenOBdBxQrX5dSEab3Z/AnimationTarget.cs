namespace GenOBdBxQrX5dSEab3Z
{
    /// <summary>
    /// Which part of a group entry a named timeline target is: its foreground or background
    /// brush, one of its gradient stops, or none.
    /// </summary>
    internal class AnimationTarget
    {
        public App.Tree.ItemKind.ResolveState State = App.Tree.ItemKind.ResolveState.None;
    }
}
