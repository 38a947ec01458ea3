using System.Windows.Controls;

namespace BoardLayout
{
    /// <summary>
    /// A sub-control a strip of one of the sized kinds holds; the panel hands it the width of
    /// its slot when it is laid out again.
    /// </summary>
    internal class ClipPart : Canvas
    {
        public void X57mOJyXM(double width)
        {
            Width = width;
        }

        public void WlIIfVEBc(double width)
        {
            Width = width;
        }

        public void RopbmGVPf(double width)
        {
            Width = width;
        }

        public void hg(double width)
        {
            Width = width;
        }

        public void JbeNTyrTk(double width)
        {
            Width = width;
        }
    }
}
