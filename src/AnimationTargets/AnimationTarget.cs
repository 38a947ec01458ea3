using System.Windows.Media;

namespace AnimationTargets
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

        /// <summary>
        /// Which of an entry's two brushes the target is, or which stop of the foreground's
        /// gradient.
        /// </summary>
        public static AnimationTarget Resolve(object target, Brush foreground, Brush background)
        {
            AnimationTarget result = new AnimationTarget();
            if (target == null)
                return result;
            if (target == foreground)
                result.State = App.Tree.ItemKind.ResolveState.Foreground;
            else if (target == background)
                result.State = App.Tree.ItemKind.ResolveState.Background;
            else if (target is GradientStop)
            {
                result.State = App.Tree.ItemKind.ResolveState.GradientStop;
                if (foreground is GradientBrush) result.Index = ((GradientBrush)foreground).GradientStops.IndexOf((GradientStop)target);
            }
            return result;
        }

        /// <summary>
        /// The stop of the foreground's gradient at this target's place, when the target names a
        /// stop and the foreground is a gradient.
        /// </summary>
        public GradientStop FindStop(Brush foreground)
        {
            GradientBrush gradient = foreground as GradientBrush;
            if (State != App.Tree.ItemKind.ResolveState.GradientStop || gradient == null || Index < 0 || Index >= gradient.GradientStops.Count)
                return null;
            return gradient.GradientStops[Index];
        }
    }
}
