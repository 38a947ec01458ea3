using App.Tree;

namespace SettingsFilters
{
    /// <summary>
    /// A reference filter whose flag, text and number settings a property strip shows.
    /// </summary>
    internal class RefFilter : SettingsFilter
    {
        /// <summary>
        /// The text setting for the direction; null when unset.
        /// </summary>
        public string GetText(ItemKind.ClipDirection direction)
        {
            object value;
            return Values.TryGetValue(direction, out value) ? (string)value : null;
        }
    }
}
