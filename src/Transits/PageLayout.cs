namespace Transits
{
    /// <summary>
    /// One key/value setting for the ApplyTransits loops: the key name, a number, a single flag and
    /// a flag list. Each key reads only the value it needs.
    /// </summary>
    internal class PageLayout
    {
        public string Name;
        public double Value;
        public bool BoolValue;
        public bool[] Flags;
        public System.Collections.Generic.List<object> Items;

        /// <summary>
        /// The pen and brush of a pen-style setting. They are kept in object fields so that a
        /// record without them loads no WPF drawing type.
        /// </summary>
        public System.Windows.Media.Pen PenValue { get { return (System.Windows.Media.Pen)penValue; } set { penValue = value; } }
        public System.Windows.Media.Brush BrushValue { get { return (System.Windows.Media.Brush)brushValue; } set { brushValue = value; } }
        private object penValue;
        private object brushValue;
    }
}
