namespace Owners
{
    /// <summary>
    /// The board an animated element belongs to.
    /// </summary>
    internal class OwnerContext
    {
    }
}
