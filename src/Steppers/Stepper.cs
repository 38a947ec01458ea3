using System.Windows.Threading;

namespace Steppers
{
    /// <summary>
    /// The timer that steps an animated element once its playback has begun.
    /// </summary>
    internal class Stepper
    {
        public DispatcherTimer Timer = new DispatcherTimer();

        /// <summary>
        /// Starts stepping.
        /// </summary>
        public void lAGk7YRJD()
        {
            Timer.Start();
        }
    }
}
