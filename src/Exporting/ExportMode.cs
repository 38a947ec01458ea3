namespace Exporting
{
    /// <summary>
    /// The timing settings of a project: a count, the direction, and the start, end and format
    /// texts.
    /// </summary>
    internal class ExportMode
    {
        public enum Direction
        {
            Reverse,
            Forward,
        }

        public int Number;
        public Direction Mode;
        public string StartText;
        public string EndText;
        public string Format;
    }
}
