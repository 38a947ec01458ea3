/*
 * Drives a bloom shader effect on a target item by stepping four values (base and bloom intensity
 * and saturation) from captured start values toward another animation's values. CaptureFrom must
 * run first: it fixes StepCount and the From/To pairs that UpdateBloomAndInvert interpolates. Step
 * is the shared position, moved forward by a DispatcherTimer started from SetTarget, set directly
 * by SeekTo, or snapped to either end by SnapToProgress. When the animation is not staging,
 * SetTarget and SeekTo write the plain property values to the effect instead. The class also
 * filters layout strips by orientation against the clip directions that InitStrategies lists.
 */
using System;
using System.Collections.Generic;
using System.Windows.Threading;
using App.Tree;
using ElementModels;

namespace BloomAnimations
{
    class BloomAnimation : AnimationBase
    {
        /// <summary>
        /// Shader whose parameters every update writes. Only the constructor that takes an object
        /// creates it, so after the parameterless constructor it stays null and RestoreDefaults
        /// returns at once.
        /// </summary>
        private AddinMediaShader.BloomEffect effect;
        public BloomAnimation()
        {
            this.InitProperty();
        }
        public BloomAnimation(Object Object)
        {
            // CopyProperty runs before InitProperty, so the four bloom values are then reset to 1
            // whatever was copied.
            this.CopyProperty(Object);
            this.InitProperty();
            this.effect = new AddinMediaShader.BloomEffect();
            base.Effect = this.effect;
        }
        /// <summary>
        /// initialize Animation Properyies
        /// </summary>
        private void InitProperty()
        {
            this.InitStrategies();
            this.Timing.Interval = TimeSpan.FromMilliseconds(100);
            this.BaseIntensity = 1;
            this.BloomIntensity = 1;
            this.BaseSaturation = 1;
            this.BloomSaturation = 1;
        }
        public void SetTarget(Object Object)
        {
            // True only when no target is held yet and the new one is non-null, so properties are
            // copied from the first real target only.
            if (!(this.TargetObject != null || Object == null))
            {
                CopyProperty(Object);
            }
            this.TargetObject = Object;
            if (IsStaging)
            {
                this.sum = DateTime.Now;
                // The timer is a local and is not kept. Each staging call starts another one, and
                // each timer stops itself inside its own tick handler.
                DispatcherTimer Timer = new DispatcherTimer();
                Timer.Interval = this.Timing.Interval;
                Timer.Tick += new EventHandler(OnTimerTick);
                Timer.Start();
            }
            else
            {
                this.RestoreDefaults();
            }
        }

        private void OnTimerTick(Object sender, EventArgs e)
        {
            // The update still runs on the tick that stops the timer. The timer stops once Step
            // passes StepCount or TotalTime has gone by since the start time in sum, whichever
            // comes first.
            this.Step += 1;
            if (this.Step > this.StepCount || DateTime.Now > this.sum + this.Timing.TotalTime)
            {
                DispatcherTimer Timer = (DispatcherTimer)sender;
                Timer.Stop();
            }
            this.UpdateBloomAndInvert();
        }
        private void UpdateBloomAndInvert()
        {      
            // Linear interpolation by step: with TotalTime 2 s and Interval 100 ms, StepCount is
            // 20, so going from 1 to 3 at step 5 gives 1 + 2 / 20 * 5 = 1.5. The other three lines
            // follow the same pattern.
            this.effect.BaseIntensity = this.FromBaseIntensity + (this.ToBaseIntensity - this.FromBaseIntensity) / this.StepCount * this.Step;
            this.effect.BloomIntensity = this.FromBloomIntensity + (this.ToBloomIntensity - this.FromBloomIntensity) / this.StepCount * this.Step;
            this.effect.BaseSaturation = this.FromBaseSaturation + (this.ToBaseSaturation - this.FromBaseSaturation) / this.StepCount * this.Step;
            this.effect.BloomSaturation = this.FromBloomSaturation + (this.ToBloomSaturation - this.FromBloomSaturation) / this.StepCount * this.Step;
            // The effect is attached only when the runtime type is one of the two item types
            // exactly. Derived types are skipped.
            if (this.TargetObject.GetType() == typeof(Handles.PhotoItem) || this.TargetObject.GetType() == typeof(Bitmaps.BitmapItem))
            {
                ((Handles.PhotoItem)this.TargetObject).ImageElement.Effect = base.Effect;
            }
        }
        public void RestoreDefaults()
        {
            if (this.effect == null || this.TargetObject == null)
            {
                return;
            }            
            // Writes the unanimated property values straight to the shader, with no interpolation.
            this.effect.BaseIntensity = BaseIntensity;
            this.effect.BloomIntensity = BloomIntensity;
            this.effect.BaseSaturation = BaseSaturation; 
            this.effect.BloomSaturation = BloomSaturation;
            if (this.TargetObject.GetType() == typeof(Handles.PhotoItem) || this.TargetObject.GetType() == typeof(Bitmaps.BitmapItem))
            {
                ((Handles.PhotoItem)this.TargetObject).ImageElement.Effect = base.Effect;
            }
        }
        public void SeekTo(TimeSpan Time)
        {
            if (!IsStaging)
            {
                this.RestoreDefaults();
                return;
            }            
            // Converts a time to a whole step by truncation: 750 ms with a 100 ms interval gives
            // step 7. The step is then capped at StepCount.
            this.Step = (int)(Time.TotalMilliseconds / this.Timing.Interval.TotalMilliseconds);
            if (this.Step > this.StepCount)
            {
                this.Step = (int)this.StepCount;
            }
            this.UpdateBloomAndInvert();
        }
        /// <summary>
        /// Capture start and target values of bloom intensity and saturation
        /// </summary>
        /// <param name="Target">animation holding the target values</param>
        public void CaptureFrom(AnimationBase Target)
        {
            this.Step = 0;
            // Number of intervals in the total time, for example 2000 / 100 = 20. It can be
            // fractional, and other methods truncate it to int when they use it as a step.
            this.StepCount = this.Timing.TotalTime.TotalMilliseconds / this.Timing.Interval.TotalMilliseconds;
            this.FromBaseIntensity = this.BaseIntensity;  
            this.ToBaseIntensity = Target.BaseIntensity;
            this.FromBloomIntensity = this.BloomIntensity;
            this.ToBloomIntensity = Target.BloomIntensity;
            this.FromBaseSaturation = this.BaseSaturation;
            this.ToBaseSaturation = Target.BaseSaturation;
            this.FromBloomSaturation = this.BloomSaturation;
            this.ToBloomSaturation = Target.BloomSaturation;            
        }
        /// <summary>
        /// Handles only the exact progress values 0 and 1. Any other value leaves Step and the
        /// effect unchanged.
        /// </summary>
        public void SnapToProgress(double Target)
        {
            if (Target == 0)
            {
                this.Step = 0;
                this.UpdateBloomAndInvert();
            }
            if (Target == 1)
            {
                this.Step = (int)this.StepCount;
                this.UpdateBloomAndInvert();
            }
        }

        public List<BoardLayout.ClipControl> FilterStrips(ItemKind.StripKind Orientation, List<BoardLayout.ClipControl> strips)
        {
            List<BoardLayout.ClipControl> resList = new List<BoardLayout.ClipControl>();
            foreach (BoardLayout.ClipControl w in strips)
            {
                // Vertical keeps strips facing Left, Right, TopLeft or TopRight, and horizontal
                // keeps only TopCenter. Each strip has one direction, so it is added at most once
                // and input order is kept. Any other orientation returns an empty list.
                if (Orientation == ItemKind.StripKind.Vertical)
                {
                    if (w.Address.Direction == ItemKind.ClipDirection.Left)
                    {
                        resList.Add(w);
                    }
                    if (w.Address.Direction == ItemKind.ClipDirection.Right)
                    {
                        resList.Add(w);
                    }
                    if (w.Address.Direction == ItemKind.ClipDirection.TopLeft)
                    {
                        resList.Add(w);
                    }
                    if (w.Address.Direction == ItemKind.ClipDirection.TopRight)
                    {
                        resList.Add(w);
                    }
                }
                if (Orientation == ItemKind.StripKind.Horizontal)
                {
                    if (w.Address.Direction == ItemKind.ClipDirection.TopCenter)
                    {
                        resList.Add(w);
                    }
                }
            }
            return resList;

        }
        /// <summary>
        /// Initialize Strategy for getting
        /// Placement Strategy List by each orientation
        /// </summary>
        private void InitStrategies()
        {
            // Replaces the list on every call, so the five directions are never duplicated.
            // TopCenter comes first.
            Strategies = new List<ItemKind.ClipDirection>();
            Strategies.Add(ItemKind.ClipDirection.TopCenter);
            Strategies.Add(ItemKind.ClipDirection.Left);
            Strategies.Add(ItemKind.ClipDirection.Right);
            Strategies.Add(ItemKind.ClipDirection.TopLeft);
            Strategies.Add(ItemKind.ClipDirection.TopRight);
        }
    }
}
