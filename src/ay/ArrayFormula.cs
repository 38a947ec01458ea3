using System.Collections.Generic;
using App.Tree;

namespace ay
{
    /// <summary>
    /// A list formula whose settings a property strip shows; a drop-down strip selects its text settings.
    /// </summary>
    internal class ArrayFormula
    {
        /// <summary>
        /// The settings of this object by direction; a direction with no entry reads as unset.
        /// </summary>
        public Dictionary<ItemKind.ClipDirection, object> Values = new Dictionary<ItemKind.ClipDirection, object>();

        /// <summary>
        /// The setting for the direction as stored; null when unset.
        /// </summary>
        public object GetValue(ItemKind.ClipDirection direction)
        {
            object value;
            return Values.TryGetValue(direction, out value) ? value : null;
        }

        /// <summary>
        /// The setting for the direction as stored (text or number); null when unset.
        /// </summary>
        public object GetResult(ItemKind.ClipDirection direction)
        {
            object value;
            return Values.TryGetValue(direction, out value) ? value : null;
        }
    }
}
