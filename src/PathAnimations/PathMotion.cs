/*
 * Moves a UIElement on a Canvas along a path between two points over a set duration. Start records
 * the start time and runs a DispatcherTimer with a 100 ms interval. Each tick eases the elapsed
 * time with the chosen easing mode, converts it to a percentage, and asks PathGeometry2 for the
 * point at that percentage. The point becomes the element's Canvas Left and Top. Nothing moves
 * unless an element was passed to the constructor.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using App.Tree;
using ElementModels;

namespace PathAnimations
{
    class PathMotion : AnimationBase
    {
        public RepeatBehavior Repeat;
        public Double Speed;
        public TimeSpan Duration;
        private Point fromPoint;
        private Point toPoint;
        private UIElement element;
        private ItemKind.EasingMode2 easing;

        public PathMotion()
        {
            this.InitProperty();
        }

        public PathMotion(
            UIElement Element,
            TimeSpan TransTime,
            Point From,
            Point To,
            ItemKind.EasingMode2 Strategy
            )
        {
            this.element = Element;               
            this.fromPoint = From;
            this.toPoint = To;
            this.easing = Strategy;
            this.Timing.Duration = TransTime;
            this.Timing.Interval = TimeSpan.FromMilliseconds(100);
            // Copies properties from the element itself before InitProperty sets staging and the
            // stopped state.
            this.CopyProperty(Element);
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
            // Capping the elapsed time at the duration keeps late ticks from pushing the easing
            // input past its end, so the last position comes from the full duration.
            if (passTime > this.Timing.Duration)
            {
                passTime = this.Timing.Duration;
            }
            double x = App.Localization.EasingPanel.Ease(this.easing, passTime.TotalMilliseconds, 0, this.Timing.Duration.TotalMilliseconds, this.Timing.Duration.TotalMilliseconds);
            // PointAt is given a percentage, not a fraction: an eased value of 250 over a 1000 ms
            // duration gives 25.
            Point res = PathGeometries.PathGeometry2.PointAt(x / this.Timing.Duration.TotalMilliseconds * 100, this.fromPoint, this.toPoint);
            Canvas.SetLeft(this.element, res.X);
            Canvas.SetTop(this.element, res.Y);
        }


    }
}
