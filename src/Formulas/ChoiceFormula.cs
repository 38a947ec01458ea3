namespace Formulas
{
    /// <summary>
    /// A choice formula whose text settings a property strip shows.
    /// </summary>
    internal class ChoiceFormula : FormulaSettings
    {
    }
}
