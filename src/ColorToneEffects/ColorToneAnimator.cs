/*
 * Drives a shader-based color-tone effect on a photo or bitmap item, fading its desaturation and
 * its light and dark tint colors from this animator's values toward another animator's.
 * CaptureAnimationRange fixes both endpoints and the tick count. SetTarget then either starts a
 * DispatcherTimer that advances tikIndex once per interval or, when the action is disabled,
 * restores the resting values. SeekTo and SetProgress jump straight to a tick. All these paths
 * share tikIndex and timerTicks and end in UpDateTimer, which computes the frame and puts the
 * effect back on the item's inner visual.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media.Effects;
using System.Windows;
using System.Windows.Media;
using ElementModels;
using System.Windows.Controls;
using System.Windows.Threading;
using App.Tree;
using BoardLayout;

namespace ColorToneEffects
{
    internal class ColorToneAnimator : AnimationBase
    {

        #region Variables

        /// <summary>
        /// Only the properties constructor creates this shader. After the parameterless constructor
        /// it stays null, and ResetEffect then does nothing.
        /// </summary>
        AddinMediaShader.ColorToneEffect colorTone;


        #region Ini

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ColorToneAnimator()
        {           
            Bootstrap.AppBootstrapper.Initialize();
            Ini();            
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ColorToneAnimator(object properties)
        {
            Bootstrap.AppBootstrapper.Initialize();
            LoadProperties(properties);

            // Ini runs after LoadProperties, so its defaults for LightColor, DarkColor and
            // Desaturation are the values copied into the new shader below.
            Ini();

            colorTone = new AddinMediaShader.ColorToneEffect();
            colorTone.Desaturation = Desaturation;
            colorTone.LightColor = LightColor;
            colorTone.DarkColor = DarkColor;

            // fadeEffect and colorTone point to the same shader, so changing colorTone's
            // properties changes the effect that gets attached to the item.
            fadeEffect = colorTone;
        }


        

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void Ini()
        {
            InitDirections();
            // A 100 ms interval means a 2 s TotalTime gives 20 ticks in CaptureAnimationRange.
            Timing.TimerInterval = TimeSpan.FromMilliseconds(100);

            LightColor = System.Windows.Media.Color.FromArgb(255, 255, 229, 128);
            DarkColor = System.Windows.Media.Color.FromArgb(255, 51, 128, 0);
            Desaturation = 0.5;
        }
        #endregion

        #endregion


        #region STR     

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetTarget(object properties)
        {
           // Properties are loaded only on the first call that has a non-null argument; later
           // calls just retarget.
           if (selectedControl == null && properties != null)
            {
                LoadProperties(properties);
            }

            selectedControl = properties;

            if (ActionEnabled)
            {
                 LastStartTime = DateTime.Now;

                 // Each enabled call starts its own timer, and they all advance the shared
                 // tikIndex. CaptureAnimationRange should already have reset tikIndex and set the
                 // range, because the ticks start from whatever tikIndex holds.
                 DispatcherTimer timer = new DispatcherTimer();
                // START TIMER
                timer.Interval = Timing.TimerInterval;

                timer.Tick += delegate(Object sender, EventArgs eventArgs)
                {
                    tikIndex++;

                        // The timer stops at whichever comes first: the tick count runs past
                        // timerTicks, or the wall clock passes LastStartTime plus TotalTime.
                        if (tikIndex > timerTicks || DateTime.Now > (LastStartTime + Timing.TotalTime))
                    {
         ((DispatcherTimer)sender).Stop();
                    }

                    // Clamping before the last UpDateTimer makes the stopping tick draw exactly
                    // the end values instead of overshooting.
                    if (tikIndex > timerTicks)
                    {
                        tikIndex = (int)timerTicks;
                    }

                    UpDateTimer();

                };

                timer.Start();

            }
            else // Reset
            {
                ResetEffect();
            }
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void UpDateTimer()
        {          

           // Linear interpolation. With 20 ticks and desaturation going from 0.5 to 1.0, tick 10
           // gives 0.5 + (0.5 / 20) × 10 = 0.75.
           colorTone.Desaturation = fromDesaturation + ((toDesaturation - fromDesaturation)/timerTicks) * (tikIndex);

            #region LColor
           // Byte channels are widened to int and divided by the double timerTicks, so negative
           // steps work. For example, R going from 255 to 155 over 20 ticks drops 5 per tick,
           // giving 235 at tick 4. While tikIndex stays within 0 to timerTicks, each result stays
           // between its endpoints and fits in a byte.
           int newA = (int)(fromLightColor.A + (toLightColor.A - fromLightColor.A) / timerTicks * tikIndex);
           int newR = (int)(fromLightColor.R + (toLightColor.R - fromLightColor.R) / timerTicks * tikIndex);
           int newG = (int)(fromLightColor.G + (toLightColor.G - fromLightColor.G) / timerTicks * tikIndex);
           int newB = (int)(fromLightColor.B + (toLightColor.B - fromLightColor.B) / timerTicks * tikIndex);

           colorTone.LightColor = System.Windows.Media.Color.FromArgb((byte)newA, (byte)newR, (byte)newG, (byte)newB);
            #endregion

            #region DColor
           newA = (int)(fromDarkColor.A + (toDarkColor.A - fromDarkColor.A) / timerTicks * tikIndex);
           newR = (int)(fromDarkColor.R + (toDarkColor.R - fromDarkColor.R) / timerTicks * tikIndex);
           newG = (int)(fromDarkColor.G + (toDarkColor.G - fromDarkColor.G) / timerTicks * tikIndex);
           newB = (int)(fromDarkColor.B + (toDarkColor.B - fromDarkColor.B) / timerTicks * tikIndex);

           colorTone.DarkColor = System.Windows.Media.Color.FromArgb((byte)newA, (byte)newR, (byte)newG, (byte)newB);

            #endregion

            // The effect is set only when the target's exact runtime type is one of these two.
            // Subclasses and other targets keep the computed values without getting the effect.
            if (selectedControl.GetType() == typeof(Handles.PhotoItem) || selectedControl.GetType() == typeof(Bitmaps.BitmapItem))
            {
                ((Handles.PhotoItem)selectedControl).InnerVisual.Effect = fadeEffect;
            }
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ResetEffect()
        {
            // With no shader or no target there is nothing to restore.
            if ( colorTone == null || selectedControl == null)
            {
                return;
            }

            colorTone.DarkColor = DarkColor;
            colorTone.LightColor = LightColor;
            colorTone.Desaturation = Desaturation;

            if (selectedControl.GetType() == typeof(Handles.PhotoItem) || selectedControl.GetType() == typeof(Bitmaps.BitmapItem))
            {
                ((Handles.PhotoItem)selectedControl).InnerVisual.Effect = fadeEffect;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SeekTo(TimeSpan fadeTime)
        {
            if (ActionEnabled == false)
            {
                ResetEffect(); return;
            }


            // The time is converted to a whole tick by truncation: 750 ms at a 100 ms interval
            // gives tick 7. The result is clamped to the end of the range.
            tikIndex = (int)(fadeTime.TotalMilliseconds / Timing.TimerInterval.TotalMilliseconds);

            if (tikIndex > timerTicks)
            {
                tikIndex = (int)timerTicks;
            }

            UpDateTimer();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void CaptureAnimationRange(AnimationBase fadeBetween)
        {
            tikIndex = 0;
            // This is a double, so a TotalTime that is not a whole number of intervals leaves a
            // fractional final tick. The timer and SeekTo clamp to its integer part.
            timerTicks = Timing.TotalTime.TotalMilliseconds / Timing.TimerInterval.TotalMilliseconds;

            // The start values are this animator's current settings, and the end values come from
            // the animator passed in.
            fromLightColor = LightColor;
            toLightColor = fadeBetween.LightColor;

            fromDarkColor = DarkColor;
            toDarkColor = fadeBetween.DarkColor;

            fromDesaturation = Desaturation;
            toDesaturation = fadeBetween.Desaturation;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetProgress(double percentage)
        {


           // Only the exact endpoints 0 and 1 are handled. Any other percentage leaves the frame
           // unchanged.
           if (percentage == 0)
           {
               tikIndex = 0;
               UpDateTimer();
           }

           if (percentage == 1)
           {
               tikIndex = (int)timerTicks;
               UpDateTimer();
           }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public List<ClipControl> FilterStrips(ItemKind.StripKind buildControlType, List<ClipControl> strips)
        {

            // Input order is kept, and a strip is added at most once because the direction checks
            // are mutually exclusive.
            List<ClipControl> returnlist = new List<ClipControl>();

            foreach (ClipControl strip in strips)
            {
                // Shape strips are kept for the Click, DragOver and DragDrop directions.
                if (buildControlType == ItemKind.StripKind.Shapes)
                {

                    if (strip.Address.Direction == ItemKind.ClipDirection.Click)
                    {
                        returnlist.Add(strip);
                    }

                    if (strip.Address.Direction == ItemKind.ClipDirection.DragOver)
                    {
                        returnlist.Add(strip);
                    }

                    if (strip.Address.Direction == ItemKind.ClipDirection.DragDrop)
                    {
                        returnlist.Add(strip);
                    }

                }

                // Button strips are kept only for MouseEnter. Any other strip kind returns an
                // empty list.
                if (buildControlType == ItemKind.StripKind.Buttons)
                {
                    if (strip.Address.Direction == ItemKind.ClipDirection.MouseEnter)
                    {
                        returnlist.Add(strip);
                    }
                }

            }


            return returnlist;
        }

        #endregion


        #region Private Methods

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void InitDirections()
        {
            // The list is replaced, not appended to, so calling Ini again leaves exactly these
            // four directions.
            SupportedDirections = new List<ItemKind.ClipDirection>();
            SupportedDirections.Add(ItemKind.ClipDirection.MouseEnter);
            SupportedDirections.Add(ItemKind.ClipDirection.Click);
            SupportedDirections.Add(ItemKind.ClipDirection.DragOver);
            SupportedDirections.Add(ItemKind.ClipDirection.DragDrop);
        }

        #endregion


    }
}
