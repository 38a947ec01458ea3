namespace App.Localization.Theming
{
    /// <summary>
    /// The colour set of a panel. EasingPanel keeps a field of it that nothing reads yet.
    /// </summary>
    internal class ColorPalette
    {
    }
}
