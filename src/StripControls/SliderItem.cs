using System.Windows.Controls;
using App.Tree;

namespace StripControls
{
    /// <summary>
    /// A slider strip whose value a clip can read.
    /// </summary>
    internal class SliderItem : Slider
    {
        /// <summary>
        /// Takes the width.
        /// </summary>
        public void WlIIfVEBc(double width)
        {
            Width = width;
        }

        /// <summary>
        /// The slider's value, whatever the clip asks for.
        /// </summary>
        public object GetResult(ItemKind.ClipDirection binding)
        {
            return Value;
        }
    }
}
