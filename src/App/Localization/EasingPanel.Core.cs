using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using AnimationTimelines;
using App.Tree;
using App.Visuals;
using BoardLayout;
using ElementModels;
using Formulas;
using Scripting;
using SettingsLookup;

namespace App.Localization
{
    /// <summary>
    /// Called with the panel and the time a moved keyframe now has.
    /// </summary>
    internal delegate void MarkerHandle(object sender, ItemChanges.ItemChangeArgs args);

    internal partial class EasingPanel : Canvas
    {
        /// <summary>
        /// The value editor area at the top of ContentCanvas: ShowValueEditors and the effect
        /// editor put their clips here.
        /// </summary>
        private Grid l1H3EBankL;

        #region Easing curves

        /// <summary>
        /// The eased value at time t of a change from b by c over the duration d (Penner's
        /// form): b at t = 0, b + c at t = d. None moves linearly.
        /// </summary>
        public static double Ease(ItemKind.EasingMode2 mode, double t, double b, double c, double d)
        {
            double p = t / d;
            switch (mode)
            {
                case ItemKind.EasingMode2.BackEaseIn: return b + c * BackIn(p);
                case ItemKind.EasingMode2.BackEaseOut: return b + c * EaseOut(BackIn, p);
                case ItemKind.EasingMode2.BackEaseInOut: return b + c * EaseInOut(BackIn, p);
                case ItemKind.EasingMode2.CircleEaseIn: return b + c * CircleIn(p);
                case ItemKind.EasingMode2.CircleEaseOut: return b + c * EaseOut(CircleIn, p);
                case ItemKind.EasingMode2.CircleEaseInOut: return b + c * EaseInOut(CircleIn, p);
                case ItemKind.EasingMode2.CubicEaseIn: return b + c * CubicIn(p);
                case ItemKind.EasingMode2.CubicEaseOut: return b + c * EaseOut(CubicIn, p);
                case ItemKind.EasingMode2.CubicEaseInOut: return b + c * EaseInOut(CubicIn, p);
                case ItemKind.EasingMode2.BounceEaseIn: return b + c * BounceIn(p);
                case ItemKind.EasingMode2.BounceEaseOut: return b + c * EaseOut(BounceIn, p);
                case ItemKind.EasingMode2.BounceEaseInOut: return b + c * EaseInOut(BounceIn, p);
                case ItemKind.EasingMode2.ElasticEaseIn: return b + c * ElasticIn(p);
                case ItemKind.EasingMode2.ElasticEaseOut: return b + c * EaseOut(ElasticIn, p);
                case ItemKind.EasingMode2.ElasticEaseInOut: return b + c * EaseInOut(ElasticIn, p);
                case ItemKind.EasingMode2.ExponentialEaseIn: return b + c * ExponentialIn(p);
                case ItemKind.EasingMode2.ExponentialEaseOut: return b + c * EaseOut(ExponentialIn, p);
                case ItemKind.EasingMode2.ExponentialEaseInOut: return b + c * EaseInOut(ExponentialIn, p);
                case ItemKind.EasingMode2.QuadraticEaseIn: return b + c * QuadraticIn(p);
                case ItemKind.EasingMode2.QuadraticEaseOut: return b + c * EaseOut(QuadraticIn, p);
                case ItemKind.EasingMode2.QuadraticEaseInOut: return b + c * EaseInOut(QuadraticIn, p);
                case ItemKind.EasingMode2.QuarticEaseIn: return b + c * QuarticIn(p);
                case ItemKind.EasingMode2.QuarticEaseOut: return b + c * EaseOut(QuarticIn, p);
                case ItemKind.EasingMode2.QuarticEaseInOut: return b + c * EaseInOut(QuarticIn, p);
                case ItemKind.EasingMode2.QuinticEaseIn: return b + c * QuinticIn(p);
                case ItemKind.EasingMode2.QuinticEaseOut: return b + c * EaseOut(QuinticIn, p);
                case ItemKind.EasingMode2.QuinticEaseInOut: return b + c * EaseInOut(QuinticIn, p);
                case ItemKind.EasingMode2.SineEaseIn: return b + c * SineIn(p);
                case ItemKind.EasingMode2.SineEaseOut: return b + c * EaseOut(SineIn, p);
                case ItemKind.EasingMode2.SineEaseInOut: return b + c * EaseInOut(SineIn, p);
            }
            return b + c * p;
        }

        /// <summary>
        /// Rotation eases in and out quadratically, so a turn starts and stops gently.
        /// </summary>
        public static double EaseRotate(double t, double b, double c, double d)
        {
            return Ease(ItemKind.EasingMode2.QuadraticEaseInOut, t, b, c, d);
        }

        /// <summary>
        /// A fade eases in and out along a sine, which never leaves 0..1, so opacity stays valid.
        /// </summary>
        public static double EaseFade(double t, double b, double c, double d)
        {
            return Ease(ItemKind.EasingMode2.SineEaseInOut, t, b, c, d);
        }

        // Each curve is given in its ease-in form over p in 0..1; out and in-out follow from it.
        private static double EaseOut(Func<double, double> easeIn, double p)
        {
            return 1 - easeIn(1 - p);
        }

        private static double EaseInOut(Func<double, double> easeIn, double p)
        {
            if (p < 0.5) return easeIn(2 * p) / 2;
            return 1 - easeIn(2 - 2 * p) / 2;
        }

        private static double BackIn(double p)
        {
            const double s = 1.70158;
            return p * p * ((s + 1) * p - s);
        }

        private static double CircleIn(double p)
        {
            return 1 - Math.Sqrt(1 - p * p);
        }

        private static double CubicIn(double p)
        {
            return p * p * p;
        }

        private static double BounceIn(double p)
        {
            double q = 1 - p;
            double r;
            if (q < 1 / 2.75) r = 7.5625 * q * q;
            else if (q < 2 / 2.75) { q -= 1.5 / 2.75; r = 7.5625 * q * q + 0.75; }
            else if (q < 2.5 / 2.75) { q -= 2.25 / 2.75; r = 7.5625 * q * q + 0.9375; }
            else { q -= 2.625 / 2.75; r = 7.5625 * q * q + 0.984375; }
            return 1 - r;
        }

        private static double ElasticIn(double p)
        {
            if (p == 0 || p == 1) return p;
            const double period = 0.3;
            return -Math.Pow(2, 10 * (p - 1)) * Math.Sin((p - 1 - period / 4) * (2 * Math.PI) / period);
        }

        private static double ExponentialIn(double p)
        {
            return p == 0 ? 0 : Math.Pow(2, 10 * (p - 1));
        }

        private static double QuadraticIn(double p)
        {
            return p * p;
        }

        private static double QuarticIn(double p)
        {
            return p * p * p * p;
        }

        private static double QuinticIn(double p)
        {
            return p * p * p * p * p;
        }

        private static double SineIn(double p)
        {
            return 1 - Math.Cos(p * Math.PI / 2);
        }

        #endregion

        #region Layout parts

        /// <summary>
        /// A row caption in the panel's icon colour.
        /// </summary>
        private TextBlock CreateCaption(string text)
        {
            TextBlock caption = new TextBlock();
            caption.Text = text;
            caption.FontSize = 10;
            caption.Foreground = new SolidColorBrush(ItemKind.IconColor);
            return caption;
        }

        /// <summary>
        /// Fills the strip under the loop row with the easing choice: the labels of BuildLabels,
        /// the first of which stands for no easing. Picking one sets the easing of the selected
        /// keyframe.
        /// </summary>
        private void CreateTrackBlocks()
        {
            SourceData = new ScriptBuilder();
            SourceData.Width = CanvasSize.Width - 20;
            foreach (string label in BuildLabels())
            {
                SourceData.AddItem(label);
            }
            SourceData.SelectionChanged += OnEasingSelected;
            HeaderPanel.Children.Add(SourceData);
            Animations = new List<Timeline>();
        }

        /// <summary>
        /// The ruler under the speed row: a scale with a tick every tenth of its width, the
        /// middle and the ends drawn longer.
        /// </summary>
        private void CreateRuler()
        {
            RulerCanvas = new Canvas();
            RulerCanvas.Width = CanvasSize.Width;
            RulerCanvas.Height = 20;
            Brush brush = new SolidColorBrush(ItemKind.ForegroundColor);
            double width = CanvasSize.Width - 20;
            Line baseLine = new Line();
            baseLine.X1 = 10;
            baseLine.X2 = 10 + width;
            baseLine.Y1 = baseLine.Y2 = 15;
            baseLine.Stroke = brush;
            RulerCanvas.Children.Add(baseLine);
            for (int i = 0; i <= 10; i++)
            {
                Line tick = new Line();
                tick.X1 = tick.X2 = 10 + width * i / 10;
                tick.Y1 = (i % 5 == 0) ? 5 : 10;
                tick.Y2 = 15;
                tick.Stroke = brush;
                RulerCanvas.Children.Add(tick);
            }
        }

        /// <summary>
        /// Builds the value editor area in ContentCanvas and the two keyframe editors: one for
        /// numbers and one for colours. Both read and write the selected keyframe through this
        /// panel (ReadNumber, ReadColor, WriteValue) and are added to items.
        /// </summary>
        private void BuildTiles(List<ClipControl> items)
        {
            l1H3EBankL = new Grid();
            l1H3EBankL.Width = CanvasSize.Width;
            LayoutHelper.AddAt(ContentCanvas, l1H3EBankL, new Point(0, 0));
            Size editorSize = new Size((CanvasSize.Width - 6) / 2, 20);
            SelectedItem = new ClipControl(new ClipBinding(ItemKind.ClipKind.Number, ItemKind.ClipDirection.None, editorSize));
            HoveredItem = new ClipControl(new ClipBinding(ItemKind.ClipKind.Color, ItemKind.ClipDirection.FillColor, editorSize));
            items.Add(SelectedItem);
            items.Add(HoveredItem);
        }

        #endregion

        #region List of effects and keyframes

        /// <summary>
        /// Edits the entry: lists its current section and, when selected is one of the listed
        /// effects or keyframes, selects it as a click on its label would.
        /// </summary>
        internal void ShowItem(ColumnFormula item, object selected)
        {
            ActiveItem = item;
            IPMmNOuHw(item.sd.mOwlwX0JW);
            if (selected == null) return;
            foreach (Label label in ListPanel.Children)
            {
                if (label.Tag == selected)
                {
                    OnValueLabelClick(label, null);
                    break;
                }
            }
        }

        /// <summary>
        /// Rebuilds the list for the active section after its effects or keyframes changed (the
        /// holder passed is the effect holder that changed): one label per effect, then one per
        /// keyframe, named by the animated property. The value editors are emptied.
        /// </summary>
        private void IPMmNOuHw(object holder)
        {
            ListPanel.Children.Clear();
            ListPanel.Tag = null;
            StatusLabel = null;
            l1H3EBankL.Children.Clear();
            if (ActiveItem == null) return;
            SetTimeBoxes(ActiveItem.sd.tkBQrxSqy);
            foreach (AnimationBase effect in ActiveItem.sd.mOwlwX0JW.f9loQDyby)
            {
                AddListLabel(PropertyPaths.LookupKeyField(effect.GetType().Name), effect);
            }
            foreach (object keyFrame in ActiveItem.sd.E4yn68UCN)
            {
                Timeline timeline = AnimationTimelines.LayoutHelper.FindTimelineForKeyFrame(ActiveItem.ElZBHiYly.kgcAks9Fx, keyFrame);
                DependencyProperty property = timeline == null ? null : AnimationTimelines.LayoutHelper.GetTargetDependencyProperty(timeline);
                AddListLabel(property == null ? string.Empty : PropertyPaths.LookupKeyField(property.Name), keyFrame);
            }
        }

        private void AddListLabel(string text, object tag)
        {
            Label label = new Label();
            label.Content = text;
            label.Tag = tag;
            label.Foreground = new SolidColorBrush(ItemKind.IconColor);
            label.Background = new SolidColorBrush(ItemKind.PressedColor);
            label.MouseLeftButtonUp += OnValueLabelClick;
            ListPanel.Children.Add(label);
        }

        /// <summary>
        /// Shows a time in the four boxes: hours, minutes, seconds and milliseconds.
        /// </summary>
        private void SetTimeBoxes(TimeSpan time)
        {
            FirstValueBox.Text = time.Hours.ToString();
            SecondValueBox.Text = time.Minutes.ToString();
            ThirdValueBox.Text = time.Seconds.ToString();
            FourthValueBox.Text = time.Milliseconds.ToString();
        }

        /// <summary>
        /// Shows the editors of a selected effect: one number clip for each setting it supports,
        /// reading and writing the effect.
        /// </summary>
        private void vQx6FVAMh(AnimationBase effect)
        {
            l1H3EBankL.Children.Clear();
            if (effect.Strategies == null) return;
            Size editorSize = new Size((CanvasSize.Width - 6) / 2, 20);
            List<ClipControl> clips = new List<ClipControl>();
            foreach (ItemKind.ClipDirection setting in effect.Strategies)
            {
                ClipControl clip = new ClipControl(new ClipBinding(ItemKind.ClipKind.Number, setting, PropertyPaths.LookupKeyField(setting.ToString()), editorSize));
                clip.Attach(effect);
                clips.Add(clip);
            }
            ClipControl.ArrangeCellRowsFlat(l1H3EBankL, clips, editorSize);
        }

        /// <summary>
        /// Shows the time of the clicked keyframe in the time boxes.
        /// </summary>
        private void xRd2N70EV(Label clicked)
        {
            if (clicked.Tag is EasingDoubleKeyFrame) SetTimeBoxes(((EasingDoubleKeyFrame)clicked.Tag).KeyTime.TimeSpan);
            if (clicked.Tag is EasingColorKeyFrame) SetTimeBoxes(((EasingColorKeyFrame)clicked.Tag).KeyTime.TimeSpan);
        }

        /// <summary>
        /// The timeline of the entry that holds the clicked keyframe, or null.
        /// </summary>
        private Timeline afd83Zhgi(Label clicked)
        {
            if (ActiveItem == null) return null;
            return AnimationTimelines.LayoutHelper.FindTimelineForKeyFrame(ActiveItem.ElZBHiYly.kgcAks9Fx, clicked.Tag);
        }

        /// <summary>
        /// The loop box can only be used when the keyframe belongs to a timeline.
        /// </summary>
        private void rcxwBE3lp()
        {
            LoopToggle.IsEnabled = ActiveAnimation != null;
        }

        /// <summary>
        /// Selects in the easing choice the entry whose curve and mode are the keyframe's; the
        /// first entry when the keyframe has no easing or none matches.
        /// </summary>
        private void tbRxe0MYN(object keyFrame)
        {
            IEasingFunction easing = null;
            if (keyFrame is EasingDoubleKeyFrame) easing = ((EasingDoubleKeyFrame)keyFrame).EasingFunction;
            if (keyFrame is EasingColorKeyFrame) easing = ((EasingColorKeyFrame)keyFrame).EasingFunction;
            EasingFunctionBase current = easing as EasingFunctionBase;
            int index = 0;
            if (current != null)
            {
                for (int i = 1; i < SourceData.Items.Count; i++)
                {
                    EasingFunctionBase candidate = CreateEasingFunction((string)SourceData.Items[i]);
                    if (candidate != null && candidate.GetType() == current.GetType() && candidate.EasingMode == current.EasingMode)
                    {
                        index = i;
                        break;
                    }
                }
            }
            SourceData.SelectIndex(index);
        }

        private void OnEasingSelected(object sender, SelectionChangedEventArgs e)
        {
            // The list sets the choice itself while a label is being shown.
            if (IsDirty || StatusLabel == null || SourceData.SelectedIndex < 0) return;
            EasingFunctionBase easing = SourceData.SelectedIndex == 0 ? null : CreateEasingFunction((string)SourceData.SelectedItem);
            if (StatusLabel.Tag is EasingDoubleKeyFrame) ((EasingDoubleKeyFrame)StatusLabel.Tag).EasingFunction = easing;
            if (StatusLabel.Tag is EasingColorKeyFrame) ((EasingColorKeyFrame)StatusLabel.Tag).EasingFunction = easing;
        }

        #endregion

        #region Tool buttons and loop

        private void MoveItemUp(object sender, MouseButtonEventArgs e)
        {
            MoveSelected(-1);
        }

        private void MoveItemDown(object sender, MouseButtonEventArgs e)
        {
            MoveSelected(1);
        }

        /// <summary>
        /// Moves the selected effect or keyframe one place within its section's list, which is
        /// the order they are applied and listed in. Nothing moves past either end.
        /// </summary>
        private void MoveSelected(int step)
        {
            if (ActiveItem == null || StatusLabel == null) return;
            object selected = StatusLabel.Tag;
            if (AnimationBase.IsAnimation(selected))
            {
                List<AnimationBase> effects = ActiveItem.sd.mOwlwX0JW.f9loQDyby;
                int index = effects.IndexOf((AnimationBase)selected);
                if (index < 0 || index + step < 0 || index + step >= effects.Count) return;
                effects.RemoveAt(index);
                effects.Insert(index + step, (AnimationBase)selected);
            }
            else
            {
                List<object> keyFrames = ActiveItem.sd.E4yn68UCN;
                int index = keyFrames.IndexOf(selected);
                if (index < 0 || index + step < 0 || index + step >= keyFrames.Count) return;
                keyFrames.RemoveAt(index);
                keyFrames.Insert(index + step, selected);
            }
            IPMmNOuHw(ActiveItem.sd.mOwlwX0JW);
        }

        /// <summary>
        /// Removes the selected effect from the section, or the selected keyframe from the section
        /// and from its timeline.
        /// </summary>
        private void RemoveItem(object sender, MouseButtonEventArgs e)
        {
            if (ActiveItem == null || StatusLabel == null) return;
            object selected = StatusLabel.Tag;
            if (AnimationBase.IsAnimation(selected))
            {
                ActiveItem.sd.mOwlwX0JW.f9loQDyby.Remove((AnimationBase)selected);
            }
            else
            {
                Timeline timeline = AnimationTimelines.LayoutHelper.FindTimelineForKeyFrame(ActiveItem.ElZBHiYly.kgcAks9Fx, selected);
                if (timeline is DoubleAnimationUsingKeyFrames) ((DoubleAnimationUsingKeyFrames)timeline).KeyFrames.Remove((DoubleKeyFrame)selected);
                if (timeline is ColorAnimationUsingKeyFrames) ((ColorAnimationUsingKeyFrames)timeline).KeyFrames.Remove((ColorKeyFrame)selected);
                ActiveItem.sd.E4yn68UCN.Remove(selected);
            }
            IPMmNOuHw(ActiveItem.sd.mOwlwX0JW);
        }

        /// <summary>
        /// Adds to the active section a keyframe of the selected keyframe's timeline, at the
        /// section's time and with the selected value, unless the section already holds one of
        /// that timeline.
        /// </summary>
        private void AddItem(object sender, MouseButtonEventArgs e)
        {
            if (ActiveItem == null || StatusLabel == null || StatusLabel.Tag == null) return;
            Timeline timeline = AnimationTimelines.LayoutHelper.FindTimelineForKeyFrame(ActiveItem.ElZBHiYly.kgcAks9Fx, StatusLabel.Tag);
            if (timeline == null || AnimationTimelines.LayoutHelper.LRoD6c7cX(timeline, ActiveItem.sd.E4yn68UCN)) return;
            KeyTime time = KeyTime.FromTimeSpan(ActiveItem.sd.tkBQrxSqy);
            object added = null;
            if (StatusLabel.Tag is EasingDoubleKeyFrame && timeline is DoubleAnimationUsingKeyFrames)
            {
                EasingDoubleKeyFrame frame = new EasingDoubleKeyFrame(((EasingDoubleKeyFrame)StatusLabel.Tag).Value, time);
                ((DoubleAnimationUsingKeyFrames)timeline).KeyFrames.Add(frame);
                added = frame;
            }
            if (StatusLabel.Tag is EasingColorKeyFrame && timeline is ColorAnimationUsingKeyFrames)
            {
                EasingColorKeyFrame frame = new EasingColorKeyFrame(((EasingColorKeyFrame)StatusLabel.Tag).Value, time);
                ((ColorAnimationUsingKeyFrames)timeline).KeyFrames.Add(frame);
                added = frame;
            }
            if (added == null) return;
            ActiveItem.sd.E4yn68UCN.Add(added);
            IPMmNOuHw(ActiveItem.sd.mOwlwX0JW);
            RaiseValueChanged(ActiveItem.sd.tkBQrxSqy);
        }

        /// <summary>
        /// Ticking the loop box makes the selected keyframe's timeline repeat and lists it in
        /// Animations; clearing it plays the timeline once and takes it out. The box is set while
        /// a label is shown (IsDirty), which changes nothing.
        /// </summary>
        private void OnLoopChecked(object sender, RoutedEventArgs e)
        {
            if (IsDirty || ActiveAnimation == null) return;
            ActiveAnimation.RepeatBehavior = RepeatBehavior.Forever;
            if (!Animations.Contains(ActiveAnimation)) Animations.Add(ActiveAnimation);
        }

        private void OnLoopUnchecked(object sender, RoutedEventArgs e)
        {
            if (IsDirty || ActiveAnimation == null) return;
            ActiveAnimation.RepeatBehavior = new RepeatBehavior(1);
            Animations.Remove(ActiveAnimation);
        }

        #endregion
    }
}
