namespace ReportExport
{
    /// <summary>
    /// A data source a value is read from: provider, query, refresh interval and format.
    /// </summary>
    internal class ValueSource
    {
        public string Name;
        public string Provider;
        public string Query;
        public int Interval;
        public bool IsEnabled;
        public bool IsCached;
        public string Format;
    }
}
