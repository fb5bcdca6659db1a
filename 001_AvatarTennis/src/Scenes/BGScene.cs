/*
 * Shows a background 3D scene with the "TraditionalCourt" stadium, one light, half-strength
 * ambient light and a slowly drifting look-at camera. A single lazily created instance is exposed
 * through Instance. LoadInstance creates it under lockObject and checks for null again inside the
 * lock. Each Update re-aims the camera at a fixed point near the net height, adds a small
 * time-based wobble, and then runs the base update.
 */
using System;
using Quasar;
using Quasar.Elements.Cameras;
using AvatarTennis.Items.Game;
using Microsoft.Xna.Framework;
using AvatarTennis.Logic.Definition;
using AvatarTennis.Logic;
using Quasar.Global;
using Quasar.Elements;

namespace AvatarTennis.Scenes
{
    class BGScene : Scene
    {
        #region Fields

        private LookAtCamera cam;

        #endregion

        #region Instance management

        private static BGScene instance = null;
        private static object lockObject = new object();

        public static BGScene Instance
        {
            get
            {
                // This first check skips the lock once the scene exists. LoadInstance repeats the
                // check inside the lock, so two threads that both see null still create only one
                // scene.
                if (instance == null)
                {
                    LoadInstance();
                }

                return instance;
            }
        }

        public static object LockObject
        {
            get { return lockObject; }
        }

        /// <summary>
        /// Public so the scene can be built ahead of the first Instance access.
        /// </summary>
        public static void LoadInstance()
        {
            lock (lockObject)
            {
                if (instance == null)
                {
                    instance = new BGScene();
                }
            }
        }

        #endregion

        #region Initialization

        public BGScene()
        {

            Light light = new Light();
            light.Transform.Translation = new Vector3(100, 100, 100);
            light.UpdateRotationFromTranslation();
            Add(light);
            AmbientLight = new Vector3(0.5f);

            SetupCamera();
            SetupStadium();
        }

        private void SetupCamera()
        {

            cam = new LookAtCamera();
            // The camera is offset sideways by a tenth of the court's X size, 0.4 up, and along Z
            // by half of the court's Y size.
            cam.Transform.Translation = new Vector3(
                GameGlobals.CourtSize.X * .1f, .4f,
                GameGlobals.CourtSize.Y * .5f);
            Add(cam);

        }

        private void SetupStadium()
        {

            StadiumItem stadium = new StadiumItem(
                StadiumDefinitionManager.Instance.GetDefinition("TraditionalCourt"), null, cam);
            Add(stadium);

            Camera = cam;
        }

        #endregion

        #region Update

        public override void Update()
        {
            // The target is reset every frame before the offset is added, so the offsets don't
            // build up over time.
            cam.Target = new Vector3(0, .5f, 0);

            // Each axis uses its own frequency, so the motion doesn't repeat in a short cycle.
            // Each component stays within ±0.2 of the base target.
            Vector3 camoffset = new Vector3(
                0.2f * (float)Math.Sin(Timer.DefaultTimer.TotalTimeSeconds * .273f),
                0.2f * (float)Math.Cos(Timer.DefaultTimer.TotalTimeSeconds * .184f),
                0.2f * (float)Math.Cos(Timer.DefaultTimer.TotalTimeSeconds * .127f));
            cam.Target += camoffset;

            base.Update();
        }

        #endregion

    }
}
