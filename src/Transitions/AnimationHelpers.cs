using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Transitions
{
	internal static class AnimationHelpers
	{
		/// <summary>
		/// A fresh identity transform group holding one translate, scale, rotate and skew
		/// transform, the parts an animated element's values are read from and written to.
		/// </summary>
		public static Transform HDEJa2PRFU()
		{
			TransformGroup group = new TransformGroup();
			group.Children.Add(new TranslateTransform());
			group.Children.Add(new ScaleTransform());
			group.Children.Add(new RotateTransform());
			group.Children.Add(new SkewTransform());
			return group;
		}

		/// <summary>
		/// A copy of a timeline of one element aimed at the same property on another element.
		/// A timeline whose property the other element has no owner for comes back unchanged.
		/// </summary>
		public static Timeline pWlkfykJq(Timeline timeline, AnimatedElement from, AnimatedElement to)
		{
			PropertyPath path = Storyboard.GetTargetProperty(timeline);
			if (path == null || path.PathParameters.Count == 0)
				return timeline;
			DependencyProperty property = path.PathParameters[0] as DependencyProperty;
			if (property == null)
				return timeline;
			DependencyObject owner = to.FindPropertyOwner(property) as DependencyObject;
			if (owner == null)
				return timeline;
			Timeline copy = timeline.Clone();
			Storyboard.SetTarget(copy, owner);
			Storyboard.SetTargetProperty(copy, new PropertyPath(property));
			return copy;
		}
	}
}
