using App.Tree;

namespace ListFormulas
{
    /// <summary>
    /// A list formula whose settings a property strip shows; a drop-down strip selects its text settings.
    /// </summary>
    internal class ArrayFormula : Formulas.FormulaSettings
    {
        /// <summary>
        /// The setting for the direction as stored; null when unset.
        /// </summary>
        public object GetValue(ItemKind.ClipDirection direction)
        {
            return GetResult(direction);
        }
    }
}
