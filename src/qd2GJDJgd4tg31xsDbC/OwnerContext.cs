namespace qd2GJDJgd4tg31xsDbC
{
    /// <summary>
    /// The board an animated element belongs to.
    /// </summary>
    internal class OwnerContext
    {
    }
}
