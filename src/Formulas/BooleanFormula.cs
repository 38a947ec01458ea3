using System.Collections.Generic;
using App.Tree;

namespace Formulas
{
    /// <summary>
    /// A yes/no formula whose text settings a property strip shows.
    /// </summary>
    internal class BooleanFormula
    {
        /// <summary>
        /// The settings of this object by direction; a direction with no entry reads as unset.
        /// </summary>
        public Dictionary<ItemKind.ClipDirection, object> Values = new Dictionary<ItemKind.ClipDirection, object>();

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
