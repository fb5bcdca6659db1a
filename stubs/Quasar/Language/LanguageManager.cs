// SKELETON (generated from the inventory; to be filled in)
using System.Collections.Generic;

namespace Quasar.Language
{
    public static class LanguageManager
    {
        public static Dictionary<string, string> Texts { get; }
    }
}
