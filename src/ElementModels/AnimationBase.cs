using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Effects;
using App.Strings;
using App.Tree;

namespace ElementModels
{
    /// <summary>
    /// Base of the element animations and image effects. It holds the timing and the values that
    /// the animators step between, and the factory that builds an animator from its kind name.
    /// </summary>
    internal class AnimationBase
    {
        public enum PlayState
        {
            Stop,
        }

        /// <summary>
        /// Timing of one animation. Interval and TimerInterval name the same tick length, as do
        /// Duration and TotalTime the same run length.
        /// </summary>
        internal class AnimationTiming
        {
            public TimeSpan Duration;
            public TimeSpan Interval;

            public TimeSpan TimerInterval { get { return Interval; } set { Interval = value; } }
            public TimeSpan TotalTime { get { return Duration; } set { Duration = value; } }
        }

        public AnimationTiming Timing = new AnimationTiming();
        public TimeSpan Elapsed;
        public DateTime sum;
        public bool IsStaging;
        public PlayState State;
        public double fromOpacity;
        public double toOpacity;
        public object TargetObject;
        public Effect Effect;
        public int Step;
        public double StepCount;
        public List<ItemKind.ClipDirection> Strategies;
        public object KeyFrame;
        public Dictionary<string, string> Properties = new Dictionary<string, string>();

        // Values read from the target element, edited in the property panel.
        public double Opacity;
        public double Rotation;
        public double OffsetX;
        public double OffsetY;
        public double ScaleX;
        public double ScaleY;
        public double SkewX;
        public double SkewY;
        public Color FillColor;

        // Bloom.
        public double BaseIntensity;
        public double BloomIntensity;
        public double BaseSaturation;
        public double BloomSaturation;
        public double FromBaseIntensity;
        public double ToBaseIntensity;
        public double FromBloomIntensity;
        public double ToBloomIntensity;
        public double FromBaseSaturation;
        public double ToBaseSaturation;
        public double FromBloomSaturation;
        public double ToBloomSaturation;

        // Drop shadow.
        public Color shadowColor;
        public Color fromColor;
        public Color toColor;
        public double shadowDirection;
        public double fromShadowDirection;
        public double toShadowDirection;
        public double BlurRadius;
        public double fromBlurRadius;
        public double toBlurRadius;
        public double ShadowDepth;
        public double fromShadowDepth;
        public double toShadowDepth;

        // Colour tone.
        public Color LightColor;
        public Color fromLightColor;
        public Color toLightColor;
        public Color DarkColor;
        public Color fromDarkColor;
        public Color toDarkColor;
        public double Desaturation;
        public double fromDesaturation;
        public double toDesaturation;

        // The effect animators written against the second naming of the same members.
        public Effect fadeEffect { get { return Effect; } set { Effect = value; } }
        public bool ActionEnabled { get { return IsStaging; } set { IsStaging = value; } }
        public DateTime LastStartTime { get { return sum; } set { sum = value; } }
        public int tikIndex { get { return Step; } set { Step = value; } }
        public double timerTicks { get { return StepCount; } set { StepCount = value; } }
        public object selectedControl { get { return TargetObject; } set { TargetObject = value; } }
        public List<ItemKind.ClipDirection> SupportedDirections { get { return Strategies; } set { Strategies = value; } }

        /// <summary>
        /// Builds the animator for a kind name: the untranslated effect names of the editor's
        /// effect menu, and the kind names written before the animation suffix in a package. A
        /// name that matches no animator gives null.
        /// </summary>
        public static AnimationBase Create(string name, object item)
        {
            if (name == AttributeNames.EffectName1)
                return new BloomAnimations.BloomAnimation(item);
            if (name == AttributeNames.EffectName2)
                return new ShadowEffects.DropShadowAnimator(item);
            if (name == AttributeNames.EffectName3)
                return new ColorToneEffects.ColorToneAnimator(item);
            if (name == AttributeNames.Fade)
                return new FadeAnimations.FadeAnimation();
            if (name == AttributeNames.Rotate)
                return new RotateAnimations.RotateAnimation();
            if (name == AttributeNames.Scale)
                return new ScaleAnimations.ScaleAnimation();
            if (name == AttributeNames.Motion)
                return new PathAnimations.PathMotion();
            return null;
        }

        /// <summary>
        /// The first animation in the list that carries an image effect, or null.
        /// </summary>
        public static AnimationBase FindEffect(List<AnimationBase> animations)
        {
            foreach (AnimationBase animation in animations)
            {
                if (animation != null && animation.Effect != null)
                    return animation;
            }
            return null;
        }

        /// <summary>
        /// True when the list already holds an animation of the same exact type.
        /// </summary>
        public static bool ContainsSame(List<AnimationBase> animations, AnimationBase animation)
        {
            if (animation == null)
                return false;
            foreach (AnimationBase other in animations)
            {
                if (other != null && other.GetType() == animation.GetType())
                    return true;
            }
            return false;
        }

        public static bool IsAnimation(object value)
        {
            return value is AnimationBase;
        }

        /// <summary>
        /// Starts the animation on its item as the animator is built to be started: an image
        /// effect has its range captured (toward its own values, as a seek with no later section
        /// does) and the item set as its target; the element animators run their Start.
        /// </summary>
        public static void Play(AnimationBase animation, object item)
        {
            if (animation.GetType() == typeof(BloomAnimations.BloomAnimation))
            {
                ((BloomAnimations.BloomAnimation)animation).CaptureFrom(animation);
                ((BloomAnimations.BloomAnimation)animation).SetTarget(item);
            }
            if (animation.GetType() == typeof(ShadowEffects.DropShadowAnimator))
            {
                ((ShadowEffects.DropShadowAnimator)animation).CaptureAnimationRange(animation);
                ((ShadowEffects.DropShadowAnimator)animation).SetTarget(item);
            }
            if (animation.GetType() == typeof(ColorToneEffects.ColorToneAnimator))
            {
                ((ColorToneEffects.ColorToneAnimator)animation).CaptureAnimationRange(animation);
                ((ColorToneEffects.ColorToneAnimator)animation).SetTarget(item);
            }
            if (animation.GetType() == typeof(FadeAnimations.FadeAnimation)) ((FadeAnimations.FadeAnimation)animation).Start();
            if (animation.GetType() == typeof(RotateAnimations.RotateAnimation)) ((RotateAnimations.RotateAnimation)animation).Start();
            if (animation.GetType() == typeof(ZOrderAnimations.ZOrderAnimation)) ((ZOrderAnimations.ZOrderAnimation)animation).Start();
            if (animation.GetType() == typeof(ScaleAnimations.ScaleAnimation)) ((ScaleAnimations.ScaleAnimation)animation).Start();
            if (animation.GetType() == typeof(PathAnimations.PathMotion)) ((PathAnimations.PathMotion)animation).Start();
        }

        /// <summary>
        /// Reads the current values of the animation's target again.
        /// </summary>
        public static void Refresh(AnimationBase animation)
        {
            if (animation.TargetObject != null)
                animation.CopyProperty(animation.TargetObject);
        }

        /// <summary>
        /// Copies the position, opacity and transform values of a target element. A target that is
        /// not a UIElement leaves the values as they are.
        /// </summary>
        public void CopyProperty(object target)
        {
            UIElement element = target as UIElement;
            if (element == null)
                return;
            Opacity = element.Opacity;
            OffsetX = Canvas.GetLeft(element);
            OffsetY = Canvas.GetTop(element);
            TransformGroup group = element.RenderTransform as TransformGroup;
            if (group == null)
                return;
            foreach (Transform transform in group.Children)
            {
                if (transform.GetType() == typeof(RotateTransform))
                    Rotation = ((RotateTransform)transform).Angle;
                if (transform.GetType() == typeof(ScaleTransform))
                {
                    ScaleX = ((ScaleTransform)transform).ScaleX;
                    ScaleY = ((ScaleTransform)transform).ScaleY;
                }
                if (transform.GetType() == typeof(SkewTransform))
                {
                    SkewX = ((SkewTransform)transform).AngleX;
                    SkewY = ((SkewTransform)transform).AngleY;
                }
            }
        }

        public void LoadProperties(object target)
        {
            CopyProperty(target);
        }

        /// <summary>
        /// Applies the properties read from a package node: each key naming a setting sets that
        /// value (Enabled takes True or False, the others a number). Other keys are kept in
        /// Properties only.
        /// </summary>
        public void Load(System.Xml.XmlNode node)
        {
            foreach (KeyValuePair<string, string> property in new List<KeyValuePair<string, string>>(Properties))
            {
                ItemKind.ClipDirection setting;
                double number;
                bool flag;
                if (!Enum.TryParse(property.Key, out setting))
                    continue;
                if (setting == ItemKind.ClipDirection.Enabled && bool.TryParse(property.Value, out flag))
                    IsStaging = flag;
                else if (double.TryParse(property.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                    SetValue(setting, number);
            }
        }

        public double GetValue(ItemKind.ClipDirection setting)
        {
            if (setting == ItemKind.ClipDirection.Opacity) return Opacity;
            if (setting == ItemKind.ClipDirection.Rotation) return Rotation;
            if (setting == ItemKind.ClipDirection.OffsetX) return OffsetX;
            if (setting == ItemKind.ClipDirection.OffsetY) return OffsetY;
            if (setting == ItemKind.ClipDirection.ScaleX) return ScaleX;
            if (setting == ItemKind.ClipDirection.ScaleY) return ScaleY;
            if (setting == ItemKind.ClipDirection.SkewX) return SkewX;
            if (setting == ItemKind.ClipDirection.SkewY) return SkewY;
            if (setting == ItemKind.ClipDirection.BlurRadius) return BlurRadius;
            if (setting == ItemKind.ClipDirection.Depth) return ShadowDepth;
            if (setting == ItemKind.ClipDirection.Duration) return Timing.Duration.TotalSeconds;
            // A setting with no field of its own (the directions an effect lists in Strategies)
            // keeps the value SetValue stored in Properties.
            string text;
            double number;
            if (Properties.TryGetValue(setting.ToString(), out text) && double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number)) return number;
            return 0;
        }

        public void SetValue(ItemKind.ClipDirection setting, double value)
        {
            if (setting == ItemKind.ClipDirection.Opacity) Opacity = value;
            if (setting == ItemKind.ClipDirection.Rotation) Rotation = value;
            if (setting == ItemKind.ClipDirection.OffsetX) OffsetX = value;
            if (setting == ItemKind.ClipDirection.OffsetY) OffsetY = value;
            if (setting == ItemKind.ClipDirection.ScaleX) ScaleX = value;
            if (setting == ItemKind.ClipDirection.ScaleY) ScaleY = value;
            if (setting == ItemKind.ClipDirection.SkewX) SkewX = value;
            if (setting == ItemKind.ClipDirection.SkewY) SkewY = value;
            if (setting == ItemKind.ClipDirection.BlurRadius) BlurRadius = value;
            if (setting == ItemKind.ClipDirection.Depth) ShadowDepth = value;
            if (setting == ItemKind.ClipDirection.Duration) Timing.Duration = TimeSpan.FromSeconds(value);
            // What the exporter writes and Load reads back.
            Properties[setting.ToString()] = value.ToString(CultureInfo.InvariantCulture);
        }

        public bool GetFlag(ItemKind.ClipDirection setting)
        {
            if (setting == ItemKind.ClipDirection.Enabled) return IsStaging;
            string text;
            bool flag;
            return Properties.TryGetValue(setting.ToString(), out text) && bool.TryParse(text, out flag) && flag;
        }

        public void SetFlag(ItemKind.ClipDirection setting, bool flag)
        {
            if (setting == ItemKind.ClipDirection.Enabled) IsStaging = flag;
            Properties[setting.ToString()] = flag.ToString();
        }

        public string GetText(ItemKind.ClipDirection setting)
        {
            return GetValue(setting).ToString(CultureInfo.CurrentCulture);
        }
    }
}
