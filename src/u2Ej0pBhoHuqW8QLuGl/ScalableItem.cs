namespace u2Ej0pBhoHuqW8QLuGl
{
    internal class ScalableItem
    {
    }
}
