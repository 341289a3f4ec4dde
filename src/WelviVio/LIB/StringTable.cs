namespace WelviVio.LIB
{
    /// <summary>
    /// The code's hidden strings. They stay hidden: GetString gives the string's number back as
    /// text.
    /// </summary>
    public static class StringTable
    {
        public static class ResourceStrings
        {
            public static string GetString(int id)
            {
                return id.ToString();
            }
        }
    }
}
