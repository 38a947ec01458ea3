namespace Charts
{
    internal class ChartControl
    {
    }
}
