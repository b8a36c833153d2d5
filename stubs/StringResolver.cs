// Stand-in for the product's hidden string table, which is not part of these sources.
// Resolve gives back the text it is handed, unchanged; it decodes nothing.
internal static class StringResolver
{
    public static string Resolve(string text, int key)
    {
        return text;
    }
}
