namespace PhotoSlideshow
{
    internal partial class PhotoSlide
    {
        public enum DisplayMode
        {
            None,
            Slideshow,
            TriggerPGMTimer,
            TriggerVirtualSet,
            debug,
            error,
            fail,
            info,
            question,
            success,
            warning,
        }

        public enum PanelState
        {
            Horizontal,
            Vertical,
            no,
            yes,
        }

        public enum DragState
        {
            normal,
            animation,
            delay,
            hyperlink,
        }

        public enum ThemeKind
        {
            success,
            warning,
            error,
        }
    }
}
