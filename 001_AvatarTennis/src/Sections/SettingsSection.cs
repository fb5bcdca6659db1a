/*
 * Builds a settings menu with sound volume, music volume and vibration selectors in one group,
 * plus OK and Back hints. Volume changes go to Audio as soon as a selector changes. The vibration
 * choice is only written to AvatarTennisConfig and saved when Apply runs. Every cancel and every
 * selector interaction leads to GoBack, which applies the config and sets the next section to
 * Extras. Each main loop pass reports the player's presence as configuring settings.
 */
using System;
using Microsoft.Xna.Framework;
using Quasar;
using AvatarTennis.Logic.Stage;
using AvatarTennis.Logic.Mode.Tennis;
using Jitter.Dynamics;
using Jitter.LinearMath;
using Jitter.Collision.Shapes;
using Jitter.Collision;
using Jitter;
using Quasar.Input;
using Quasar.Xml;
using Microsoft.Xna.Framework.Graphics;
using Quasar.Shaders;
using Quasar.Global;
using Quasar.Meshes;
using Quasar.Textures;
using Quasar.GUI;
using Quasar.Language;
using Quasar.GUI.Controls.GroupControls;
using Quasar.GUI.Controls;
using Microsoft.Xna.Framework.Input;
using Quasar.Render.Passes;
using Quasar.GameUtils.Game;
using Quasar.GameUtils.Player;
using Quasar.GameUtils.Sections;
using Quasar.GameUtils.Audio;
using Quasar.Audios;
using Quasar.GameUtils.Logic.Mode;
using Avatar = Quasar.GameUtils.XBLIG.Avatar.Avatar;

namespace AvatarTennis.Sections
{
    class SettingsSection : GUISection
    {
        #region Members

        Selector audioSelector = null;
        Selector musicSelector = null;
        Selector vibrationSelector = null;

        #endregion

        #region Constructor

        /// <summary>
        /// The selectors must exist before FillVolumes and FillVibration run, because those methods
        /// add options and handlers to the fields assigned here.
        /// </summary>
        public SettingsSection()
            : base(ExtendedGameState.Settings, new Layout("", LanguageManager.Texts["SETTINGS_TITLE"], AvatarTennis.Template.ExtendedGameTemplate.Template))
        {
            // Main group
            Group mainGroup = new Group(Layout);
            mainGroup.SetId("CommonGroup");

            // Options
            audioSelector = Layout.AddSelector(mainGroup, "Audio", LanguageExtender.Translate("SOUND_VOLUME"), false);
            musicSelector = Layout.AddSelector(mainGroup, "Music", LanguageExtender.Translate("MUSIC_VOLUME"), false);
            vibrationSelector = Layout.AddSelector(mainGroup, "Vibration", LanguageExtender.Translate("VIBRATION"), true);
            // Cancel on the group, and below on the whole layout, both lead to GoBack, so backing
            // out from either one saves the config.
            mainGroup.OnCancel += new Func<Group, Microsoft.Xna.Framework.PlayerIndex, bool>(OnCancel);
            Layout.AddControl(mainGroup);

            // Fill
            FillVolumes();
            FillVibration();

            // Attach events
            Layout.OnCancel += new Func<Layout, Microsoft.Xna.Framework.PlayerIndex, bool>(OnCancel);

            // Instructions
            ButtonInstructions instructions = new ButtonInstructions(Layout);
            instructions.AddInstructions(InputManager.MenuInputCodes.Accept, LanguageExtender.Translate("OK"));
            instructions.AddInstructions(InputManager.MenuInputCodes.Cancel, LanguageExtender.Translate("BACK"));
            Layout.AddControl(instructions);
        }

        #endregion

        #region Methods

        private void OnGraphicsClick(Button arg1, Microsoft.Xna.Framework.PlayerIndex arg2)
        {
            Apply();
            // Applies the settings before switching to the graphics settings section.
            BaseGame.Instance.NextGameSectionId = ExtendedGameState.GraphicsSettings;
        }

        #endregion

        #region Vibration methods

        private void FillVibration()
        {
            // Interacting with the vibration selector leaves the menu the same way cancel does.
            vibrationSelector.OnInteraction += new Action<Button, Microsoft.Xna.Framework.PlayerIndex>(OnCancel);
            vibrationSelector.OnChange += new Selector.SelectorHandler(OnVibrationChange);

            vibrationSelector.addOption(0, LanguageManager.Texts["OFF"]);
            vibrationSelector.addOption(1, LanguageManager.Texts["ON"]);

            // The selector shows the stored config value, which Apply writes back.
            vibrationSelector.CurrentOption = AvatarTennisConfig.VibrationEnabled ? 1 : 0;
        }

        private void OnVibrationChange(Selector selectorChanged, int selection, string value)
        {
            // Gives a short test rumble when vibration is switched on, only when exactly one
            // player index is known, so the rumble goes to that single pad. With zero or several
            // players nothing vibrates.
            if (selection == 1 && InputManager.PlayerIndices.Count == 1)
            {
                Gamepad.Instance(InputManager.PlayerIndices[0]).vibrateFor(0.4f, 0.4f, 333);
            }
        }

        #endregion

        #region Volume methods

        private void FillVolumes()
        {
            audioSelector.OnInteraction += new Action<Button, Microsoft.Xna.Framework.PlayerIndex>(OnCancel);
            musicSelector.OnInteraction += new Action<Button, Microsoft.Xna.Framework.PlayerIndex>(OnCancel);

            // Eleven options, index 0 to 10, labelled in steps of 10 percent, so index 3 reads
            // 30%.
            for (int i = 0; i <= 10; i++)
            {
                audioSelector.addOption(i, (i * 10).ToString() + "%");
                musicSelector.addOption(i, (i * 10).ToString() + "%");
            }

            // Maps the stored 0 to 1 volume to the nearest option. For example, 0.34 times 10 is
            // 3.4, which rounds to option 3.
            audioSelector.CurrentOption = (int)Math.Round(Audio.SoundVolume * 10.0f);
            musicSelector.CurrentOption = (int)Math.Round(Audio.MusicVolume * 10.0f);

            // The handlers are attached after the initial options are set, so filling the
            // selectors does not call the setters.
            audioSelector.OnChange += new Selector.SelectorHandler(SetAudioVolume);
            musicSelector.OnChange += new Selector.SelectorHandler(SetMusicVolume);
        }

        private void SetAudioVolume(Selector selectorChanged, int selection, string value)
        {
            // Turns the option index back into a volume: option 7 gives about 0.7.
            Audio.SoundVolume = selection * 0.1f;
        }

        private void SetMusicVolume(Selector selectorChanged, int selection, string value)
        {
            Audio.MusicVolume = selection * 0.1f;
            // After Audio.MusicVolume changes, the jukebox is also asked to update its volume,
            // which SetAudioVolume does not do.
            XACTJukebox.Instance.UpdateVolume();
        }

        #endregion

        #region Delegates

        private void OnCancel(Button buttonPressed, Microsoft.Xna.Framework.PlayerIndex whoPressed)
        {
            GoBack();
        }

        /// <summary>
        /// Returns true after going back. The group and layout cancel events expect a bool, while
        /// the button interaction handler returns nothing.
        /// </summary>
        private bool OnCancel(Group g, Microsoft.Xna.Framework.PlayerIndex whoPressed)
        {
            GoBack();
            return true;
        }

        private bool OnCancel(Layout layout, Microsoft.Xna.Framework.PlayerIndex whoPressed)
        {
            GoBack();
            return true;
        }

        #endregion

        #region Back

        private void Apply()
        {
            // Only vibration is stored here, because the change handlers have already set the
            // volumes on Audio. SaveConfig then writes the config.
            AvatarTennisConfig.VibrationEnabled = (vibrationSelector.CurrentOption == 1);
            AvatarTennisConfig.SaveConfig();
        }

        private void GoBack()
        {
            // Apply runs first so the vibration choice is saved before the section changes.
            Apply();

            // The extras section is the screen this menu returns to.
            BaseGame.Instance.NextGameSectionId = ExtendedGameState.Extras;
        }

        #endregion

        #region Loop

        public override void MainLoop()
        {
            // Set on every loop pass, before the base loop runs.
            Quasar.GameUtils.Player.Player.SetPresence(GamerPresenceMode.ConfiguringSettings);
            base.MainLoop();
        }

        #endregion
    }
}
