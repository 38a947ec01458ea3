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

        /// <summary>
        /// Takes a newly made node as a move that can be undone, as RecordNode does.
        /// </summary>
        public void Register(Diagramming.DiagramNode node)
        {
            RecordNode(node);
        }
    }
}
