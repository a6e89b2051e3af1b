public static class StrParser
{
    /// <summary>A decimal int, or 0 when the text does not parse.</summary>
    public static int ParseDecInt(string text)
    {
        int value;
        int.TryParse(text, out value);
        return value;
    }
}
