using System.Collections.Generic;
using App.Tree;

namespace Formulas
{
    /// <summary>
    /// A sum formula whose number settings a property strip shows.
    /// </summary>
    internal class SumFormula
    {
        /// <summary>
        /// The settings of this object by direction; a direction with no entry reads as unset.
        /// </summary>
        public Dictionary<ItemKind.ClipDirection, object> Values = new Dictionary<ItemKind.ClipDirection, object>();

        /// <summary>
        /// The sum setting for the direction; 0 when unset.
        /// </summary>
        public double GetSum(ItemKind.ClipDirection direction)
        {
            object value;
            return Values.TryGetValue(direction, out value) ? (double)value : 0;
        }
    }
}
