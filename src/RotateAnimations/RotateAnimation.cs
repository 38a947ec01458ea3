/*
 * Rotates a UIElement from one angle to another over a set duration. The angles are stored in the
 * fromOpacity and toOpacity fields. Start records the start time and runs a DispatcherTimer with a
 * 100 ms interval. Each tick eases the elapsed time with EaseRotate, turns it into a fraction of
 * the duration, and writes the interpolated angle to a RotateTransform. That transform is found
 * inside the element's TransformGroup render transform.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using ElementModels;

namespace RotateAnimations
{
    class RotateAnimation : AnimationBase
    {
        private UIElement element;

        public RotateAnimation()
        {
            this.InitProperty();
        }

        /// <summary>
        /// Constructor 
        /// </summary>
        /// <param name="Element">Target Element</param>
        /// <param name="TransTime">Translate Time</param>
        public RotateAnimation(
            UIElement Element,
            TimeSpan TransTime,
            double from,
            double to
            )
        {
            this.element = Element;
            this.Timing.Duration = TransTime;
            this.Timing.Interval = TimeSpan.FromMilliseconds(100);
            // These fields hold rotation angles in this class, not opacities.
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
            double x = App.Localization.EasingPanel.EaseRotate(passTime.TotalMilliseconds, 0, this.Timing.Duration.TotalMilliseconds, this.Timing.Duration.TotalMilliseconds);           
            x /= this.Timing.Duration.TotalMilliseconds;
            // The element's RenderTransform must be a TransformGroup. Any other type makes this
            // cast throw InvalidCastException.
            RotateTransform _scale = (RotateTransform)AnimationTimelines.LayoutHelper.FindTransform((TransformGroup)this.element.RenderTransform, typeof(RotateTransform));
            // Interpolated angle: going from 0 to 90 at a fraction of 0.5 sets 45.
            _scale.Angle = this.fromOpacity + x * subtract;
        }        
    }
}
