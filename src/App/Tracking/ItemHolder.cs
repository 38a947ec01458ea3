/*
 * Wraps one payload with a completion flag and a history list; each new holder starts not done,
 * with empty history.
 */
namespace App.Tracking
{
    internal class ItemHolder
    {
        public object Payload;
        public bool IsDone;
        public System.Collections.Generic.List<object> History;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ItemHolder(object payload)
        {
            IsDone = false;
            Payload = payload;
            // History is non-null after construction.
            History = new System.Collections.Generic.List<object>();
        }
    }
}
