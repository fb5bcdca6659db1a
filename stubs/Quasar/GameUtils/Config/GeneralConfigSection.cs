// SKELETON (generated from the inventory; to be filled in)
using System;

namespace Quasar.GameUtils.Config
{
    public class GeneralConfigSection : Quasar.GameUtils.Config.ConfigItem
    {
        public GeneralConfigSection(float soundVolume, float musicVolume) { throw new NotImplementedException(); }
        public bool VibrationEnabled { get; set; }
    }
}
