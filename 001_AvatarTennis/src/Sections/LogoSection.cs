/*
 * Title screen that pulses the logo, plays a title sound and waits on a press-to-start control.
 * Constructing it clears game data, input indices and storage devices. When a player starts, it
 * builds a tennis game setup for that player's index, starts the game, binds input to that index
 * and moves on to the main menu. Cancel opens an exit dialog that finishes the game on OK. A
 * static flag limits the title sound and the black fade-in overlay to the first start.
 */
using System;
using AvatarTennis.Template;
using AvatarTennis.Template.Controls;
using Quasar.Audios;
using Quasar.GameUtils.Game;
using Quasar.GameUtils.Logic.Mode;
using Quasar.GameUtils.Player;
using Quasar.GameUtils.Sections;
using Quasar.GameUtils.Storage;
using Quasar.GameUtils.Template;
using Quasar.GameUtils.Template.Controls;
using Quasar.GameUtils.XBLIG.Avatar;
using Quasar.GUI;
using Quasar.GUI.Controls;
using Quasar.Input;
using Quasar.Language;
using Quasar.Meshes;
using Quasar.Meshes.Text;
using Quasar.Scenes;
using Quasar.Textures;
using Quasar;
using Quasar.Global;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework;
using AvatarTennis.Logic.Mode.Tennis;

namespace AvatarTennis.Sections
{
    class LogoSection : GUIFadeSection
    {
        /// <summary>
        /// This flag is static, so it outlives each LogoSection instance. OnSelected clears it, so
        /// later visits to the logo skip the title sound and hide the black overlay.
        /// </summary>
        static bool isFirstStart = true;
        PressAToStart pressAToStart;
        RenderItem logoItem;
        float logoScale = 1.0f;
        RenderItem faderItem;
        SimpleAudio startAudio;
        TextMesh text;

        public LogoSection()
            : base(BaseGame.LogoSectionId, new Layout("Logo", "", AvatarTennis.Template.ExtendedGameTemplate.Template))
        {
            //clear data
            GameManager.Clear();

            //clear input
            InputManager.ClearIndices();

            //clear storage
            BaseGame.Instance.ClearStorageDevices();

            //press a to start
            pressAToStart = new PressAToStart(this.Layout);
            // Starting requires a signed-in player. Storage is checked, but because
            // MandatoryStorage is false, start does not depend on a storage device.
            pressAToStart.NeedsSignIn = true;
            pressAToStart.CheckStorage = true;
            pressAToStart.MandatoryStorage = false;
            pressAToStart.OnSelected += new Action<PlayerIndex>(OnSelected);
            // The control's own drawing is hidden. The prompt players see is the text mesh built
            // in initRenderProcesses.
            pressAToStart.Visible = false;

            this.Layout.AddControl(pressAToStart);

            // Any cancel on this screen opens the exit prompt and returns true to the layout.
            Layout.OnCancel += (l, p) => { PromptExit(p); return true; };


            startAudio = new SimpleAudio(SoundEffectManager.SoundEffects["Referee/Title"]);
            startAudio.Loop = false;
        }

        void PromptExit(PlayerIndex whoPressed)
        {
            this.Layout.ShowDialog(LanguageManager.Texts["EXIT"], LanguageManager.Texts["EXIT_PROMPT"], DialogOptions.OkCancel, OnExitDialog);
        }

        void OnExitDialog(DialogResult result, PlayerIndex whoPressed)
        {
            if (result == DialogResult.OK)
            {
                BaseGame.Instance.FinishGame();
            }
        }

        protected override void initRenderProcesses()
        {
            base.initRenderProcesses();
            Scene2D scene2D = new Scene2D();
            this.AddScene(scene2D);

            logoItem = new RenderItem(new Sized2DRectangleMesh(new Vector2(1024, 512), TextureManager.Textures["GUI/Logo"]));

            scene2D.Add(logoItem);

            text = new TextMesh(GameTemplate.StandardFont, new TextDrawProperties(HorizontalAlignment.Center));
            text.Text = "PRESS_TO_START".Translate();
            text.Offset = new Vector2(0, Engine.GUISize.Y * -0.35f);
            scene2D.Add(new RenderItem(text));

            // A full-screen rectangle colored Vector3.Zero (black) starts fully opaque. It is
            // translated to z = 1, and MainLoop fades it out.
            this.faderItem = new RenderItem(new Sized2DRectangleMesh(Engine.GUISize, Vector3.Zero));
            faderItem.Mesh.Alpha = 1;
            faderItem.Transform.Translation = new Vector3(0, 0, 1);
            scene2D.Add(faderItem);

            MainRenderPass.insertSource(0, scene2D);
        }

        protected virtual void OnSelected(PlayerIndex playerIndex)
        {
            // A press that arrives while the section is fading is ignored, so a second press
            // during the fade-out cannot start another game.
            if (IsFading) return;
            GameTemplate.InteractionAudio.Start();

            //start a new game
            TennisGameSetup setup = new TennisGameSetup(playerIndex);
            GameManager.SetSetup(setup);
            GameManager.StartGame();

            InputManager.SetIndex(playerIndex);

            //next screen
            SetNextSection(new MainMenuSection());

            isFirstStart = false;
        }

        public override void Dispose()
        {
            // The reference is cleared after disposal, so a later Dispose call skips the audio.
            if (startAudio != null)
            {
                startAudio.Dispose();
                startAudio = null;
            }
            base.Dispose();
        }

        public override void MainLoop()
        {
            // The title sound starts only when the section is Visible, FadeProgress is 0 and this
            // is the first start.
            if (State == FadeState.Visible && FadeProgress == 0 && isFirstStart)
            {
                startAudio.Start();
            }

            if (State != FadeState.FadingOut)
            {
                //pulse title
                logoScale = 1 + 0.25f * (float)Math.Sin(Timer.DefaultTimer.TotalTimeSeconds * 0.2f);
                logoItem.Transform.Scale = new Vector3(logoScale);
            }
            else
            {
                // During fade-out, logoScale is no longer updated. The logo eases from its last
                // pulsed size toward 1 as FadeProgress rises.
                logoItem.Transform.Scale = new Vector3(logoScale.Hermite(1, FadeProgress));
            }

            // Opacity is full except during fade-out, where it eases from 1 down to 0.
            logoItem.Alpha = State == FadeState.FadingOut ? (1 - FadeProgress).Hermite() : 1;

            //opacity of text
            text.Alpha = IsFading ? 0 : 1;

            //fade in others
            faderItem.Visible = isFirstStart;
            // The overlay's alpha is 1 - FadeProgress while the state is Visible, and 0 in any
            // other state. For example, a FadeProgress of 0.25 leaves it at 0.75.
            faderItem.Mesh.Alpha = State == FadeState.Visible ? 1 - FadeProgress : 0;

            base.MainLoop();
        }
    }
}
