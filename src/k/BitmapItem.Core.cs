using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using App.Tree;
using ElementModels;
using tabvQ9B2GaYpm88kNZv;

namespace k
{
    internal partial class BitmapItem
    {
        public bool IsDisplayed = true;
        public bool IsPrinted;
        public bool IsLocked;
        public bool IsSelected;
        public bool IsTemplate;
        public bool IsTransient;
        public bool NeedsSnapshot;
        public bool UsesOwnAnimation;
        public string Label;
        public string SourcePath;
        public Storyboard MainStoryboard;
        public List<Timeline> AnimationSource;
        public List<ElementSnapshot> VisibilityEntries;

        public List<ElementSnapshot> Snapshots { get { return VisibilityEntries; } set { VisibilityEntries = value; } }
        public List<ElementSnapshot> w72VrSQbl { get { return VisibilityEntries; } set { VisibilityEntries = value; } }
        public Storyboard Vepw2TtDS { get { return MainStoryboard; } set { MainStoryboard = value; } }
        public System.Windows.Media.Imaging.BitmapSource ImageData { get { return Bitmap; } set { Bitmap = value; } }
        public System.Windows.Media.Imaging.BitmapSource DPOr4IQ4U { get { return Bitmap; } set { Bitmap = value; } }
        public UIElement View { get { return Visual; } set { Visual = value; } }
        public UIElement GXIFNjxHs { get { return Visual; } set { Visual = value; } }

        public void BuildVisual()
        {
            CreateVisual();
        }

        public void e4oyuOx21()
        {
            CreateVisual();
        }

        /// <summary>
        /// A copy with its own lists and no visual; the picture itself is shared.
        /// </summary>
        public BitmapItem Clone()
        {
            BitmapItem copy = (BitmapItem)MemberwiseClone();
            copy.Visual = null;
            copy.ImageControl = null;
            copy.AnimationNodes = new List<System.Xml.XmlNode>(AnimationNodes);
            copy.Animations = new List<AnimationBase>(Animations);
            copy.AttachedItems = new List<aWxYNZ3p4hHY1i4wbrF.Bookmark>(AttachedItems);
            copy.VisibilityEntries = null;
            return copy;
        }

        /// <summary>
        /// Gives the copy this picture's settings: bounds, opacity, visibility, layer, angle, crop
        /// and animations.
        /// </summary>
        public void ZsAlTekca(BitmapItem copy)
        {
            copy.Bounds = Bounds;
            copy.Opacity = Opacity;
            copy.Visible = Visible;
            copy.Layer = Layer;
            copy.Angle = Angle;
            copy.Crop = Crop;
            copy.Animations = new List<AnimationBase>(Animations);
            if (copy.Visual != null && Visual != null)
            {
                copy.Visual.RenderTransform = Visual.RenderTransform.Clone();
                copy.Visual.RenderTransformOrigin = Visual.RenderTransformOrigin;
                copy.Visual.Opacity = Visual.Opacity;
            }
        }

        public object ReadProperty(DependencyProperty property)
        {
            return Visual == null ? null : Visual.GetValue(property);
        }

        public double GetPropertyValue(DependencyProperty property)
        {
            object value = ReadProperty(property);
            return value == null ? 0 : Convert.ToDouble(value);
        }

        /// <summary>
        /// The flag of the setting in the first of the picture's animations that carries it.
        /// </summary>
        public bool GetFlag(ItemKind.ClipDirection setting)
        {
            foreach (AnimationBase animation in Animations)
            {
                if (animation != null && animation.GetFlag(setting))
                    return true;
            }
            return false;
        }

        public void ApplySnapshot(ElementSnapshot snapshot)
        {
            if (Visual != null && snapshot.Property != null)
                Visual.SetValue(snapshot.Property, snapshot.Value);
        }

        public void ResetState()
        {
            IsSelected = false;
            IsPrepared = false;
            IsStopped = false;
            IsReleased = false;
        }
    }
}
