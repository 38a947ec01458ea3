/*
 * Animates a ScaleTransform on a UIElement from one pair of scale factors to another over a set
 * duration. The pairs are held as Size width and height. Start records the start time and launches
 * a DispatcherTimer with a 100 ms interval. Each tick eases the elapsed time with the chosen mode
 * and interpolates ScaleX and ScaleY. It then caps each factor at its target in the direction of
 * travel. The ScaleTransform is found inside the element's TransformGroup render transform, so
 * that group must be present.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using App.Tree;
using ElementModels;

namespace ScaleAnimations
{
    /// <summary>
    /// ScaleAnimation class scales an element from a start size to a target size
    /// </summary>
    class ScaleAnimation : AnimationBase
    {
        private UIElement element;
        /// <summary>
        /// Width and Height here are scale factors for X and Y, not pixel sizes.
        /// </summary>
        private Size fromSize;
        private Size toSize;
        private ItemKind.EasingMode2 easing;

        public ScaleAnimation()
        {
            this.InitProperty();
        }
        public ScaleAnimation(
            UIElement Element,
            TimeSpan TransTime,
            Size from,
            Size to,
            ItemKind.EasingMode2 Strategy
            )
        {
            this.element = Element;
            this.Timing.Duration = TransTime; 
            this.Timing.Interval = TimeSpan.FromMilliseconds(100);
            this.fromSize = from;
            this.toSize = to;
            this.easing = Strategy;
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
            // The elapsed time is not capped here. The clamps below stop any overshoot instead.
            double x = App.Localization.EasingPanel.Ease(this.easing, passTime.TotalMilliseconds, 0, this.Timing.Duration.TotalMilliseconds, this.Timing.Duration.TotalMilliseconds);
            x /= this.Timing.Duration.TotalMilliseconds;
            ScaleTransform _scale = (ScaleTransform)AnimationTimelines.LayoutHelper.FindTransform((TransformGroup)this.element.RenderTransform, typeof(ScaleTransform));
            _scale.ScaleX = this.fromSize.Width + x * (this.toSize.Width - this.fromSize.Width);
            _scale.ScaleY = this.fromSize.Height + x * (this.toSize.Height - this.fromSize.Height);
            // A shrinking axis is held at or above its target: going from 2 to 1, a fraction of
            // 1.2 gives 0.8, which is raised to 1.
            if (this.fromSize.Width > this.toSize.Width)
            {
                if (_scale.ScaleX < this.toSize.Width)
                {
                    _scale.ScaleX = this.toSize.Width;
                }
            }
            if (this.fromSize.Height > this.toSize.Height)
            {
                if (_scale.ScaleY < this.toSize.Height)
                {
                    _scale.ScaleY = this.toSize.Height;
                }
            }
            // A growing axis is held at or below its target: going from 1 to 2, a fraction of 1.1
            // gives 2.1, which is lowered to 2. An axis whose two values are equal needs no clamp.
            if (this.toSize.Width > this.fromSize.Width)
            {
                if (_scale.ScaleX > this.toSize.Width)
                {
                    _scale.ScaleX = this.toSize.Width;
                }
            }
            if (this.toSize.Height > this.fromSize.Height)
            {
                if (_scale.ScaleY > this.toSize.Height)
                {
                    _scale.ScaleY = this.toSize.Height;
                }
            }            
        }        
    }
}
