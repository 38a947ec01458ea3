using System.Collections.Generic;
using App.Tree;

namespace SettingsFilters
{
    /// <summary>
    /// A filter whose flag and number settings a property strip shows.
    /// </summary>
    internal class SettingsFilter
    {
        /// <summary>
        /// The settings of this object by direction; a direction with no entry reads as unset.
        /// </summary>
        public Dictionary<ItemKind.ClipDirection, object> Values = new Dictionary<ItemKind.ClipDirection, object>();

        /// <summary>
        /// The on/off setting for the direction; false when unset.
        /// </summary>
        public bool GetFlag(ItemKind.ClipDirection direction)
        {
            object value;
            return Values.TryGetValue(direction, out value) && (bool)value;
        }

        /// <summary>
        /// The number setting for the direction; 0 when unset.
        /// </summary>
        public double GetResult(ItemKind.ClipDirection direction)
        {
            object value;
            return Values.TryGetValue(direction, out value) ? (double)value : 0;
        }
    }
}
