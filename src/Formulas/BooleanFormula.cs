namespace Formulas
{
    /// <summary>
    /// A yes/no formula whose text settings a property strip shows.
    /// </summary>
    internal class BooleanFormula : FormulaSettings
    {
    }
}
