/*
 * Builds the 3D match view for a Stage and plays the crowd sounds that go with it. The constructor
 * creates a camera, the stadium, one PlayerItem per stage player, the ball and a light placed from
 * the stadium settings. It also prepares the crowd and whistle audio and subscribes to the stage's
 * PointLogic events. Update fades a looping crowd murmur in or out depending on whether the stage
 * is playable, and claps when the match state changes to Scored. Dispose removes the event
 * handlers and releases the audio and items. HUDScene is a separate 2D overlay showing the point
 * result, the scoreboard and a serve power bar.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;
using Quasar;
using Quasar.Scenes;
using Quasar.Meshes;
using Quasar.Elements;
using Quasar.Meshes.Text;
using Quasar.Language;
using Quasar.GUI;
using Quasar.Global;
using static Quasar.Global.Layout2D;
using Quasar.GameUtils.GUI;
using Quasar.GameUtils.Template;
using Quasar.GameUtils.Template.Controls;


using Quasar.Xml;



using Microsoft.Xna.Framework.Input.Touch;
using Quasar.GameUtils.Audio;
using Quasar.GameUtils.XBLIG.CrossPromotion;
using AvatarTennis.Template;
using AvatarTennis.Logic;
using AvatarTennis.Logic.Definition;
using AvatarTennis.Logic.Stage;


using AvatarTennis.Logic.Mode.Tennis;
using Quasar.GameUtils.Game;
using AvatarTennis.Items.Game;
using Quasar.Behaviors;
using Quasar.Audios;
namespace AvatarTennis.Scenes
{
    class StageScene : Scene
    {
        private Stage stage;

        public GameCamera GameCamera { get { return gameCamera; } }
        private GameCamera gameCamera;

        SimpleAudio crowdIdle;
        SimpleAudio crowdGasp;
        SimpleAudio whistleSound;
        GroupedAudio crowdClap;


        

        private StadiumItem stadiumItem;
        private BallItem ballItem;

        public StageScene(Stage stage)
        {
            this.stage = stage;

            // PanDistanceScale is static, so this setting applies to every
            // PositionalAudioBehavior, not only to the sounds of this scene.
            PositionalAudioBehavior.PanDistanceScale = 10f;

            gameCamera = new GameCamera(stage);
            // The game camera becomes the scene's Camera before it is added, so the items built
            // below and the scene render through it.
            Camera = gameCamera;
            Add(Camera);

            stadiumItem = new StadiumItem(stage.Court.Stadium, stage, gameCamera);
            Add(stadiumItem);

            foreach (Player player in stage.Players)
            {
                PlayerItem playerItem = new PlayerItem(player, gameCamera);
                Add(playerItem);
                // Each PlayerItem is also kept in playerItems so that Dispose can dispose every
                // one of them.
                playerItems.Add(playerItem);
            }

            ballItem = new BallItem(stage.Ball, gameCamera);
            Add(ballItem);

            Quasar.Elements.Light light = new Quasar.Elements.Light(stage.Court.Stadium.LightDiffuse);
            light.Transform.Translation = stage.Court.Stadium.LightPosition;
            light.UpdateRotationFromTranslation();
            Add(light);

            AmbientLight = stage.Court.Stadium.Ambient;

            addLight(light);

            crowdClap = new GroupedAudio();
            crowdClap.AddAudio(SoundEffectManager.SoundEffects["CrowdClap"]);
            crowdClap.AddAudio(SoundEffectManager.SoundEffects["CrowdClap2"]);
            crowdClap.AddAudio(SoundEffectManager.SoundEffects["CrowdClap3"]);
            crowdGasp = new SimpleAudio(SoundEffectManager.SoundEffects["CrowdGasp"]);
            crowdIdle = new SimpleAudio(SoundEffectManager.SoundEffects["CrowdIdle"]);
            // The idle crowd loop starts silent and looping; Update then raises its volume, so it
            // is never switched on abruptly.
            crowdIdle.Volume = 0;
            crowdIdle.Loop = true;
            crowdIdle.Start();

            whistleSound = new SimpleAudio(SoundEffectManager.SoundEffects["Whistle"]);
            // A pan of -.6 places the whistle toward the left channel.
            whistleSound.Pan = -.6f;

            stage.PointLogic.OnFoul += PointLogic_OnFoul;
            stage.PointLogic.OnPoint += PointLogic_OnPoint;
            }

        void PointLogic_OnPoint(ServiceSide serviceSide)
        {
            crowdClap.Start();
        }

        void PointLogic_OnFoul(bool doubleFault)
        {
            crowdGasp.Start();
            whistleSound.Start(GameMath.Random.NextFloat(.2f));
        }

        /// <summary>
        /// Starts at Playing, so a scene created while the stage is already Scored claps on its
        /// first update.
        /// </summary>
        Stage.MatchStates lastMatchState = Stage.MatchStates.Playing;

        public override void Update()
        {
  // Each update interpolates the idle volume from its current value toward .25 while the stage is
  // playable, or toward 0 otherwise, with a factor of .08, so the loop eases rather than jumps.
  crowdIdle.Volume = GameMath.Interpolate(crowdIdle.Volume, stage.IsInPlayableState ? .25f : 0, .08f);


  // Comparing against the previous update's state makes the clap fire once when the match enters
  // Scored, not on every frame spent in it.
  if (lastMatchState != stage.MatchState)
  {
      if (stage.MatchState == Stage.MatchStates.Scored)
      {
          crowdClap.Start();
      }
  }
  lastMatchState = stage.MatchState;

            base.Update();
        }

        public override void Render()
        {
            base.Render();
        }

        private List<PlayerItem> playerItems = new List<PlayerItem>(4);
        public override void Dispose()
        {
            // The PointLogic handlers are removed, so the stage no longer calls into this scene.
            stage.PointLogic.OnFoul -= PointLogic_OnFoul;
            stage.PointLogic.OnPoint -= PointLogic_OnPoint;
            stage = null;
            if (crowdClap != null)
            {
                crowdClap.Dispose();
                crowdClap = null;
            }
            if (crowdIdle != null)
            {
                crowdIdle.Dispose();
                crowdIdle = null;
            }

            if (crowdGasp != null)
            {
                crowdGasp.Dispose();
                crowdGasp = null;
            }

            if (whistleSound != null)
            {
                whistleSound.Dispose();
                whistleSound = null;
            }
             

            if (stadiumItem != null)
            {
                stadiumItem.Dispose();
                stadiumItem = null;
            }

            // Each player item is disposed before the list is cleared and dropped.
            if (playerItems != null)
            {
                for (int i = 0; i < playerItems.Count; i++)
                {
                    playerItems[i].Dispose();
                }
                playerItems.Clear();
                playerItems = null;
            }

           

            if (ballItem != null)
            {
                ballItem = null;
            }

            base.Dispose();
        }
    }

    /// <summary>
    /// Overlays the 2D HUD for a stage; the 3D camera is passed to ServePowerBar together with this
    /// scene's own Camera2D.
    /// </summary>
    class HUDScene : Scene2D
    {
        protected Stage stage;

        public HUDScene(Stage stage, Camera cam3D)
        {
            this.stage = stage;

            Add(new Items.Game.HUD.PointResult(stage));
            Add(new Items.Game.HUD.ScoreBoard(stage));

            Add(new Items.Game.HUD.ServePowerBar(stage, cam3D, Camera2D));
        }
    }
}
