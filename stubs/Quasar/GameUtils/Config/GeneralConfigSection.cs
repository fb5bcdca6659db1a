// Stand-in for the engine's general settings: sound and music volume and vibration, saved as
// <General soundVolume="..." musicVolume="..." vibration="..."/>. The values live where the engine
// uses them (Audio's volumes, Gamepad's vibration): loading sets them there, saving reads them.
using System.Globalization;
using System.Xml.Linq;
using AudioVolumes = Quasar.Audios.Audio;
using Quasar.Input;

namespace Quasar.GameUtils.Config
{
    public class GeneralConfigSection : Quasar.GameUtils.Config.ConfigItem
    {
        private const string Element = "General";

        private readonly float defaultSoundVolume;
        private readonly float defaultMusicVolume;

        public GeneralConfigSection(float soundVolume, float musicVolume)
        {
            defaultSoundVolume = soundVolume;
            defaultMusicVolume = musicVolume;
        }

        public bool VibrationEnabled
        {
            get { return Gamepad.VibrationEnabled; }
            set { Gamepad.VibrationEnabled = value; }
        }

        internal override void Read(XElement root)
        {
            XElement saved = root == null ? null : root.Element(Element);
            AudioVolumes.SoundVolume = ReadFloat(saved, "soundVolume", defaultSoundVolume);
            AudioVolumes.MusicVolume = ReadFloat(saved, "musicVolume", defaultMusicVolume);

            bool vibration;
            XAttribute attribute = saved == null ? null : saved.Attribute("vibration");
            VibrationEnabled = attribute == null || !bool.TryParse(attribute.Value, out vibration) || vibration;
        }

        internal override void Write(XElement root)
        {
            root.Add(new XElement(Element,
                new XAttribute("soundVolume", AudioVolumes.SoundVolume.ToString(CultureInfo.InvariantCulture)),
                new XAttribute("musicVolume", AudioVolumes.MusicVolume.ToString(CultureInfo.InvariantCulture)),
                new XAttribute("vibration", VibrationEnabled ? "true" : "false")));
        }

        private static float ReadFloat(XElement saved, string name, float defaultValue)
        {
            float value;
            XAttribute attribute = saved == null ? null : saved.Attribute(name);
            if (attribute != null && float.TryParse(attribute.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                return value;

            return defaultValue;
        }
    }
}
