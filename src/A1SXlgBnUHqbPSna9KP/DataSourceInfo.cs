namespace A1SXlgBnUHqbPSna9KP
{
    internal class DataSourceInfo
    {
    }
}
