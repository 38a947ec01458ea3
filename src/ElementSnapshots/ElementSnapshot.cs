using System;
using System.Windows;
using System.Windows.Media.Animation;
using App.Tree;

namespace ElementSnapshots
{
    /// <summary>
    /// One recorded state of an item: a property and its value at a time, or the item's whole
    /// placement (position, size, opacity and transforms), with what kind of change it records.
    /// </summary>
    internal class ElementSnapshot
    {
        public DependencyProperty Property;
        public object Owner;
        public object Value;
        public ItemKind.ActionKind Action;
        public TimeSpan Time;
        public TimeSpan Offset;
        public TimeSpan Position;
        public int RepeatCount;
        public bool IsVisible;
        public double Left;
        public double Top;
        public double Width;
        public double Height;
        public double Opacity;
        public double Angle;
        public double ScaleX;
        public double ScaleY;
        public double SkewX;
        public double SkewY;
        public double TranslateX;
        public double TranslateY;
        public Point Origin;
        public PathEditor.PathNode MotionPath;

        public object Target { get { return Owner; } set { Owner = value; } }
        public object NewValue { get { return Value; } set { Value = value; } }

        public ElementSnapshot()
        {
        }

        public ElementSnapshot(DependencyProperty property, object value)
        {
            Property = property;
            Value = value;
        }

        public ElementSnapshot(DependencyProperty property, object owner, object value)
        {
            Property = property;
            Owner = owner;
            Value = value;
        }

        public ElementSnapshot(DependencyProperty property, object value, int repeatCount)
        {
            Property = property;
            Value = value;
            RepeatCount = repeatCount;
        }

        /// <summary>
        /// The time of this state; the easing of the key frame that leads to it is not kept.
        /// </summary>
        public void SetEasing(TimeSpan time, IEasingFunction easing)
        {
            Time = time;
        }
    }
}
