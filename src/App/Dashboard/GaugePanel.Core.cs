namespace App.Dashboard
{
    internal partial class GaugePanel
    {
    }
}
