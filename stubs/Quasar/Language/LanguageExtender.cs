// SKELETON (generated from the inventory; to be filled in)
using System;

namespace Quasar.Language
{
    public static class LanguageExtender
    {
        public static string Translate(this string key) { throw new NotImplementedException(); }
    }
}
