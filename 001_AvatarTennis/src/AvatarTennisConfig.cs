/*
 * Keeps the game's saved settings in one static instance created with the class, stored in
 * "config.xml" under a "Config" root through the ConfigFile base. The constructor registers a
 * general section, built with the values 0.8 and 0.5, and an int camera parameter. The static
 * properties read and write those registered items. SaveConfig and LoadConfig pass straight
 * through to the base Save and Load.
 */
using Quasar.GameUtils.Config;
using AvatarTennis.Items.Game;

namespace AvatarTennis
{
    class AvatarTennisConfig : ConfigFile
    {

        private static AvatarTennisConfig instance = new AvatarTennisConfig();
        public static AvatarTennisConfig Instance { get { return instance; } }

        #region Names

        /// <summary>
        /// This key is used both when the item is registered and when CameraType looks it up, so
        /// the two must match.
        /// </summary>
        private const string CAMERA = "Camera";

        #endregion

        #region Objects

        private GeneralConfigSection generalConfig;

        #endregion

        #region Construction

        public AvatarTennisConfig()
            : base("config.xml", "Config")
        {
            generalConfig = new GeneralConfigSection(0.8f, 0.5f);
            AddItem(generalConfig);

            // The camera type is stored as an int, defaulting to Court. The enum's numeric
            // values must stay stable for saved files to read back.
            AddItem(ConfigParameter.CreateIntParameter(CAMERA, (int)GameCamera.CameraType.Court));

        }

        #endregion

        #region Parameters

        public static bool VibrationEnabled
        {
            get { return instance.generalConfig.VibrationEnabled; }
            set
            {
                instance.generalConfig.VibrationEnabled = value;
            }
        }

        public static GameCamera.CameraType CameraType
        {
            // The stored int is cast back to the enum, and C# accepts any int here, so an
            // out-of-range saved value comes back as an unnamed enum value without an error.
            get { return (GameCamera.CameraType)instance.GetItem<int>(CAMERA).Value; }
            set { instance.GetItem<int>(CAMERA).Value = (int)value; }
        }

        #endregion

        #region Methods

        public static void SaveConfig()
        {
            instance.Save();
        }

        public static void LoadConfig()
        {
            instance.Load();
        }

        #endregion

    }
}
