/*
 * Fades a UIElement's opacity from one value to another over a set duration. Start records the
 * start time and launches a DispatcherTimer with a 100 ms interval. Each tick passes the elapsed
 * time through the EaseFade curve, divides the result by the duration to get a fraction, and sets
 * the opacity from it. Start does nothing if no element was supplied, so the parameterless
 * constructor gives an instance that never animates.
 */
using System;
using System.Windows;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using ElementModels;

namespace FadeAnimations
{
    class FadeAnimation : AnimationBase
    {
        private UIElement element;
        public FadeAnimation()
        {
            this.InitProperty();
        }
        public FadeAnimation(
            UIElement Element,
            TimeSpan TransTime,
            double from,
            double to
            )
        {
            this.element = Element;
            this.Timing.Duration = TransTime;
            this.Timing.Interval = TimeSpan.FromMilliseconds(100);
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
            // The tick that stops the timer still sets the opacity once more below.
            if (DateTime.Now > this.sum + this.Timing.Duration)
            {
                DispatcherTimer Timer = (DispatcherTimer)sender;
                Timer.Stop();
            }
            TimeSpan passTime = DateTime.Now - this.sum;
            double subtract = this.toOpacity - this.fromOpacity;
            double x = App.Localization.EasingPanel.EaseFade(passTime.TotalMilliseconds, 0, this.Timing.Duration.TotalMilliseconds, this.Timing.Duration.TotalMilliseconds);           
            // Turns the eased milliseconds into a fraction. With a 1000 ms duration, an eased
            // value of 500 gives 0.5, so a fade from 0 to 1 sets opacity 0.5.
            x /= this.Timing.Duration.TotalMilliseconds;
            this.element.Opacity = this.fromOpacity + x * subtract;
        }    
    }
}
