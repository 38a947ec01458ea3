using System.Collections.Generic;
using App.Tree;

namespace Formulas
{
    /// <summary>
    /// The settings by direction that the choice, match, yes/no and list formulas hold for their
    /// property strips.
    /// </summary>
    internal class FormulaSettings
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
