/// <summary>
/// The program's hidden-string lookups. Their table is not part of this code and is not decoded:
/// each lookup returns a blank placeholder.
/// </summary>
internal static class TextCatalog
{
    public static string GetText(int id)
    {
        return string.Empty;
    }

    public static string GetString(int id)
    {
        return string.Empty;
    }

    public static string b5Q3ja976(int id)
    {
        return string.Empty;
    }
}
