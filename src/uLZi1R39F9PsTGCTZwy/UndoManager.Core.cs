namespace uLZi1R39F9PsTGCTZwy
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
