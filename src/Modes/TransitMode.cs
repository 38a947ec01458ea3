namespace Modes
{
    /// <summary>
    /// Has no members, so an instance holds no state of its own.
    /// </summary>
    internal class TransitMode
    {
    }
}
