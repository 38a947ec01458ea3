namespace ak
{
    internal class Annotation
    {
    }
}
