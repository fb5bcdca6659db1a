// Stand-in for the engine's language manager: the texts of Content/English.txt, read once.
using System.Collections.Generic;
using System.IO;
using Quasar.Global;

namespace Quasar.Language
{
    /// <summary>
    /// Lines are KEY=Text; '#' lines and blank lines are skipped; \n in a text is a line break.
    /// </summary>
    public static class LanguageManager
    {
        private static readonly Dictionary<string, string> texts = Load();

        public static Dictionary<string, string> Texts
        {
            get { return texts; }
        }

        private static Dictionary<string, string> Load()
        {
            Dictionary<string, string> result = new Dictionary<string, string>();
            string path = Path.Combine(Engine.ContentManager.RootDirectory, "English.txt");
            foreach (string line in File.ReadAllLines(path))
            {
                int separator = line.IndexOf('=');
                if (line.TrimStart().StartsWith("#") || separator <= 0)
                {
                    continue;
                }

                result[line.Substring(0, separator).Trim()] = line.Substring(separator + 1).Replace("\\n", "\n");
            }

            return result;
        }
    }
}
