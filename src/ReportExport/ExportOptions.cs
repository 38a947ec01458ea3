namespace ReportExport
{
    /// <summary>
    /// An item's export option: its name and value, the option set it belongs to, and the action
    /// taken on the item named by TargetId when slides are merged.
    /// </summary>
    internal class ExportOptions
    {
        public enum Active2
        {
            Primary,
            Secondary,
            Tertiary,
            Add,
            Replace,
            Remove,
        }

        public Active2 State;
        public string Name;
        public string Value;
        public string TargetId;

        public Active2 Action { get { return State; } set { State = value; } }
    }
}
