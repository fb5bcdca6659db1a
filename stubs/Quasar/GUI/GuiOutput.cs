// Part of the GUI stand-in: the texts the GUI would show (screen titles, the focused item, dialogs,
// HUD texts) go to standard output, one line each.
using System;

namespace Quasar.GUI
{
    internal static class GuiOutput
    {
        internal static void Screen(string title)
        {
            Write("Screen: " + title);
        }

        internal static void Focus(string text)
        {
            Write("Focus: " + text);
        }

        internal static void Dialog(string title, string text, string options)
        {
            Write("Dialog: " + title + " | " + text + " | " + options);
        }

        internal static void Hud(string text)
        {
            Write("HUD: " + text);
        }

        /// <summary>Line breaks inside a text become spaces, so each text stays on one line.</summary>
        private static void Write(string line)
        {
            Console.WriteLine(line.Replace("\r\n", " ").Replace('\n', ' '));
        }
    }
}
