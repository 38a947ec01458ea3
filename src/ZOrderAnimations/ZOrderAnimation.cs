/*
 * Moves a UIElement's Panel z-index from one value to another over a set duration. The values are
 * stored in the fromOpacity and toOpacity fields. Start records the start time and runs a
 * DispatcherTimer with a 100 ms interval. Each tick computes the elapsed fraction and sets the
 * z-index. The z-index is an integer, so the element changes layer only when the interpolated
 * value crosses a whole number.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using ElementModels;

namespace ZOrderAnimations
{
    class ZOrderAnimation : AnimationBase
    {
        private UIElement element;
   
        public ZOrderAnimation()
        {
            this.InitProperty();
        }
        public ZOrderAnimation(
            UIElement Element,
            TimeSpan TransTime,
            double from,
            double to
            )
        {
            this.element = Element;
            this.Timing.Duration = TransTime;
            this.Timing.Interval = TimeSpan.FromMilliseconds(100);
            // These fields hold z-index values in this class, not opacities.
            this.fromOpacity = from;
            this.toOpacity = to;
            this.InitProperty();      
        }
        /// <summary>
        /// Initialize Animator property
        /// </summary>
        private void InitProperty()
        {
            this.IsStaging = true;
            this.State = PlayState.Stop;
        }
        public void Start()
        {     
            if (this.element == null)
            {
                return;
            }            
            this.Elapsed = TimeSpan.Zero;
            this.sum = DateTime.Now;
            DispatcherTimer Timer = new DispatcherTimer();
            Timer.Interval = this.Timing.Interval;
            Timer.Tick += new EventHandler(OnTimerTick);
            Timer.Start();
        }

        void OnTimerTick(object sender, EventArgs e)
        {
            if (DateTime.Now > this.sum + this.Timing.Duration)
            {
                DispatcherTimer Timer = (DispatcherTimer)sender;
                Timer.Stop();
            }
            TimeSpan passTime = DateTime.Now - this.sum;
            double subtract = this.toOpacity - this.fromOpacity;
            // No easing is applied here. The fraction is elapsed time over Duration, capped at 1.
            double x = Math.Min(passTime.TotalMilliseconds / this.Timing.Duration.TotalMilliseconds, 1.0);
            // The cast truncates toward zero: going from 0 to 5 at a fraction of 0.5 gives 2.5,
            // which sets z-index 2. The final value 5 is reached only when the fraction hits 1.
            Panel.SetZIndex(this.element, (int)(this.fromOpacity + x * subtract));
        }    
    }
}
