namespace ElviTix.Localization
{
    /// <summary>
    /// The game's texts under the namespace some windows name; each member is the global Strings one.
    /// </summary>
    public static class Strings
    {
        public static string DefaultComplateStr(string text, params object[] pairs) { return global::Strings.DefaultComplateStr(text, pairs); }
        public static string LookUpDictionary(int id, params string[] values) { return global::Strings.LookUpDictionary(id, values); }
    }
}
