namespace Formulas
{
    /// <summary>
    /// A match formula whose settings a property strip shows.
    /// </summary>
    internal class MatchFormula : FormulaSettings
    {
    }
}
