namespace UndoHistory
{
    partial class UndoManager
    {
        /// <summary>
        /// What a recorded node does to its item when it is undone or redone.
        /// </summary>
        public enum DiagramHost
        {
            Move,
        }
    }
}
