/*
 * Animates a WPF DropShadowEffect on a photo or bitmap item, fading its blur radius, depth,
 * direction and color from this animator's values toward another animator's. CaptureAnimationRange
 * captures the endpoints and the tick count. SetTarget runs a DispatcherTimer over them, or
 * restores the resting shadow when the action is disabled. SeekTo and SetProgress jump straight to
 * a tick. Every path shares tikIndex and timerTicks and finishes in UpDateTimer, which writes the
 * interpolated shadow and reattaches it to the item's inner visual.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media.Effects;
using System.Windows;
using System.Windows.Media;
using ElementModels;
using System.Windows.Threading;
using System.Windows.Controls;
using App.Tree;
using BoardLayout;

namespace ShadowEffects
{
    class DropShadowAnimator : AnimationBase
    {



        #region Variables

        /// <summary>
        /// Created only by the properties constructor and shared with fadeEffect, so property
        /// changes here affect the attached effect.
        /// </summary>
        DropShadowEffect blur;

    #region Ini

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DropShadowAnimator()
        {                        
            Bootstrap.AppBootstrapper.Initialize();
            Ini();
        }



        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DropShadowAnimator(object properties)
        {
            Bootstrap.AppBootstrapper.Initialize();
            LoadProperties(properties);

            // Ini runs after LoadProperties, so the shadow built below starts from Ini's defaults
            // for color, direction, radius and depth.
            Ini();

            blur = new DropShadowEffect();
            blur.BlurRadius = BlurRadius;
            blur.Color = shadowColor;
            blur.ShadowDepth = ShadowDepth;
            blur.Direction = shadowDirection;

            fadeEffect = blur;
        }

         

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void Ini()
        {
            InitDirections();
            Timing.TimerInterval = TimeSpan.FromMilliseconds(100);

            shadowColor = System.Windows.Media.Colors.SlateGray;
            // DropShadowEffect.Direction is in degrees, so 315 places the shadow toward the lower
            // right.
            shadowDirection = 315;
            BlurRadius = 5;
            ShadowDepth = 5;
        }
    #endregion


        #endregion



        #region STR

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetTarget(object properties)
        {
            // The properties are loaded only when the first non-null target arrives.
            if (selectedControl == null && properties != null)
            {
                LoadProperties(properties);            
            }

            selectedControl = properties;

            if (ActionEnabled)
            {
                 LastStartTime = DateTime.Now;

                 // A new timer starts on each enabled call, and every timer steps the same
                 // tikIndex. The range and the reset to 0 come from CaptureAnimationRange.
                 DispatcherTimer timer = new DispatcherTimer();
                // START TIMER
                timer.Interval = Timing.TimerInterval;

                timer.Tick += delegate(Object sender, EventArgs eventArgs)
                {
                    tikIndex++;

                    // The timer stops once tikIndex passes timerTicks or TotalTime has elapsed
                    // since LastStartTime, whichever happens first.
                    if (tikIndex > timerTicks || DateTime.Now > (LastStartTime + Timing.TotalTime))
                    {
         ((DispatcherTimer)sender).Stop();
                    }

                    // On the final tick the index is clamped so the frame lands exactly on the end
                    // values.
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

           // Direction is interpolated as a plain number with no wrap-around. Going from 315 to 45
           // over 20 ticks moves by −13.5 per tick and passes through 180 at tick 10.
           blur.Direction = fromShadowDirection + ((toShadowDirection - fromShadowDirection)/timerTicks) * (tikIndex);
           blur.BlurRadius = fromBlurRadius + ((toBlurRadius - fromBlurRadius) / timerTicks) * (tikIndex);
           blur.ShadowDepth = fromShadowDepth + ((toShadowDepth - fromShadowDepth) / timerTicks) * (tikIndex);

           #region Color
           // Channels are computed in double and truncated. For example, A going from 255 to 0
           // over 20 ticks is 255 − 12.75 × 3 = 216.75 at tick 3, which becomes 216.
           int newA = (int)(fromColor.A + (toColor.A - fromColor.A) / timerTicks * tikIndex);
           int newR = (int)(fromColor.R + (toColor.R - fromColor.R) / timerTicks * tikIndex);
           int newG = (int)(fromColor.G + (toColor.G - fromColor.G) / timerTicks * tikIndex);
           int newB = (int)(fromColor.B + (toColor.B - fromColor.B) / timerTicks * tikIndex);

           blur.Color = System.Windows.Media.Color.FromArgb((byte)newA, (byte)newR, (byte)newG, (byte)newB);
           #endregion


            // The shadow is attached only when the target's exact type matches one of these two.
            if (selectedControl.GetType() == typeof(Handles.PhotoItem) || selectedControl.GetType() == typeof(Bitmaps.BitmapItem))
            {
                ((Handles.PhotoItem)selectedControl).InnerVisual.Effect = fadeEffect;
            }
        }




        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ResetEffect()
        {
            // With no shadow object or no target, the reset does nothing.
            if (blur == null || selectedControl == null)
            {
                return;
            }

            blur.BlurRadius = BlurRadius;
            blur.Color = shadowColor;
            blur.ShadowDepth = ShadowDepth;
            blur.Direction = shadowDirection;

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

            // Time maps to a tick by truncation: 1,250 ms at 100 ms gives tick 12. The tick is
            // then capped at the range end.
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
            // With the 100 ms interval, a 3 s TotalTime gives 30 ticks.
            timerTicks = Timing.TotalTime.TotalMilliseconds / Timing.TimerInterval.TotalMilliseconds;

            // The start values are this animator's settings, and the end values are those of
            // fadeBetween.
            fromColor = shadowColor;
            toColor = fadeBetween.shadowColor;

            fromShadowDirection = shadowDirection;
            toShadowDirection = fadeBetween.shadowDirection;

            fromBlurRadius = BlurRadius;
            toBlurRadius = fadeBetween.BlurRadius;

            fromShadowDepth = ShadowDepth;
            toShadowDepth = fadeBetween.ShadowDepth;
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetProgress(double percentage)
        {
           // Only 0 and 1 move the frame, to the start and end respectively.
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
            List<ClipControl> returnlist = new List<ClipControl>();

            foreach (ClipControl strip in strips)
            {

        // Shape strips are kept for the Loaded, MouseDown, Resize and LocationChanged directions.
        if (buildControlType == ItemKind.StripKind.Shapes)
        {
            if (strip.Address.Direction == ItemKind.ClipDirection.Loaded)
            {
                returnlist.Add(strip);                
            }

            if (strip.Address.Direction == ItemKind.ClipDirection.MouseDown)
            {
                returnlist.Add(strip); 
            }
            if (strip.Address.Direction == ItemKind.ClipDirection.Resize)
            {
                returnlist.Add(strip); 
            }
            if (strip.Address.Direction == ItemKind.ClipDirection.LocationChanged)
            {
                returnlist.Add(strip);
            }
        }

            // Button strips pass only on MouseEnter. Other strip kinds produce an empty list.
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
            // The list is rebuilt from scratch with exactly these five directions.
            SupportedDirections = new List<ItemKind.ClipDirection>();
            SupportedDirections.Add(ItemKind.ClipDirection.MouseEnter);
            SupportedDirections.Add(ItemKind.ClipDirection.Loaded);
            SupportedDirections.Add(ItemKind.ClipDirection.LocationChanged);
            SupportedDirections.Add(ItemKind.ClipDirection.MouseDown);
            SupportedDirections.Add(ItemKind.ClipDirection.Resize);
        }
        #endregion

    }
}
