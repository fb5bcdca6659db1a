// Stand-in for the engine's dialog options: the answers a dialog offers, as flags.
using System;

namespace Quasar.GUI
{
    [Flags]
    public enum DialogOptions
    {
        OK = 1,
        Yes = 2,
        No = 4,
        OkCancel = OK | 8,
        YesNo = Yes | No,
    }
}
