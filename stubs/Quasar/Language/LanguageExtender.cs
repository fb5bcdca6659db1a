// Stand-in for the engine's text lookup: a key's text, or the key itself when it has none.
namespace Quasar.Language
{
    public static class LanguageExtender
    {
        public static string Translate(this string key)
        {
            string text;
            if (key != null && LanguageManager.Texts.TryGetValue(key, out text))
            {
                return text;
            }

            return key;
        }
    }
}
