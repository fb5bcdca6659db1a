/*
 * Shows a live avatar holding a racket inside a GUI layout. It renders a private scene into a
 * 512-sized render target and draws that target on a rectangle sized to the layout. Initialize
 * builds the scene, camera, light, blob shadow and idle-animated avatar under the engine render
 * lock, then registers the scene and its render process with the current game section. Each update
 * reframes the camera and light for the avatar's height and facing, enables rendering once the
 * avatar has loaded, and pins the racket prop to a bone. Dispose releases the process and the
 * scene.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Quasar.Elements;
using Quasar.Global;
using Quasar.Meshes;
using Quasar.Meshes.Text;
using Quasar.Render.Passes;
using Quasar.Shaders;
using Quasar.Textures;
using Quasar.GameUtils.Game;
using Quasar.GameUtils.XBLIG.Avatar;
using Microsoft.Xna.Framework.GamerServices;
using Quasar.Xml;
using Quasar.GameUtils.Logic.Mode;
using AvatarTennis.Items.Game;
using AvatarTennis.Logic.Stage;
using AvatarTennis.Logic.Definition;
using Quasar;
using Microsoft.Xna.Framework.Input;
using Quasar.GameUtils.Template;
using Quasar.GameUtils.Player;
using Quasar.Input;
using Avatar = Quasar.GameUtils.XBLIG.Avatar.Avatar;
using Quasar.Render;
using Quasar.Elements.Cameras;
using AvatarTennis.Logic.Mode.Tennis;

namespace AvatarTennis.Template.Controls
{
    internal class AvatarPreviewItem : RenderItem
    {
        private Avatar avatarMesh;
        private Scene previewScene;
        private RenderItem previewItem;
        private Element propItem;

        private RenderProcess previewProcess;
        private LookAtCamera previewCamera;
        private Light light;

        private bool lookingLeft;

        /// <summary>
        /// Removes any previous prop from the preview scene before adding the new one, so swapping
        /// rackets keeps just one prop in the scene.
        /// </summary>
        public void SetPropElement(Element elem)
        {
            if (propItem != null)
            {
                previewScene.Remove(propItem);
            }

            propItem = elem;
            previewScene.Add(propItem);
        }

        public bool LookingLeft
        {
            get { return lookingLeft; }
            set { lookingLeft = value; }
        }

        public float TimeScale
        {
            set { avatarMesh.AnimationSpeed = value; }
        }

        public AvatarPreviewItem(PlayerInstance instance, Layout2D.LayoutData layoutData)
        {
            Initialize(instance.AvatarDescription, layoutData);
            SetPropElement(ModelLoader.LoadModelDefinition(@"/Models/Rackets/Models", RacketDefinitionManager.Instance.GetDefinition(instance.Racket.Id).Id));
        }

        public AvatarPreviewItem(AvatarDescription description, RacketDefinition racket, Layout2D.LayoutData layoutData)
        {
            Initialize(description, layoutData);
            SetPropElement(ModelLoader.LoadModelDefinition(@"/Models/Rackets/Models", RacketDefinitionManager.Instance.GetDefinition(racket.Id).Id));
        }

        public void UpdateContent(AvatarDescription description, RacketDefinition racket)
        {
            // Reuses the existing avatar mesh and scene. Only the description changes, and the
            // racket prop is replaced through SetPropElement.
            avatarMesh.ChangeDescription(description);
            SetPropElement(ModelLoader.LoadModelDefinition(@"/Models/Rackets/Models", RacketDefinitionManager.Instance.GetDefinition(racket.Id).Id));
        }

        public AvatarPreviewItem(Layout2D.LayoutData layoutData)
        {
            TennisPersistentGameData data = GameManager.PersistentData as TennisPersistentGameData;
            // Takes the avatar of the career player stored in the persistent tennis data. This
            // constructor attaches no racket prop.
            Initialize(AvatarUtils.GetAvatarDescription(data.CareerData.PlayerIndex), layoutData);
        }

        private void Initialize(AvatarDescription description, Layout2D.LayoutData layoutData)
        {
            // The render target, scene and process are created while holding the render lock, so
            // render work that takes the same lock cannot run against a half-built scene.
            lock (Engine.Instance.RenderLock)
            {
                RenderTarget2D rt = AntialiasRenderPass.CreateRenderTarget(new Int2(512), 4);
                Engine.Instance.ClearRenderTarget(rt, Color.Transparent);

                previewScene = new Scene();

                previewCamera = new LookAtCamera();
                // The camera gets the layout's width-to-height ratio, so a 400 by 200 slot gives
                // 2.
                previewCamera.SetViewportSize(layoutData.Width / layoutData.Height);
                previewScene.Camera = previewCamera;

                light = new Light();
                light.Diffuse = Vector3.One;
                light.Specular = new Vector3(0.5f);

                previewScene.AmbientLight = new Vector3(0.5f);

                light.Transform.Translation = new Vector3(10, 10, -10);
                light.UpdateRotationFromTranslation();
                previewScene.addLight(light);

                previewScene.Add(previewCamera);

                Sized2DRectangleMesh shadowMesh = new Sized2DRectangleMesh(new Vector2(2, 1), TextureManager.Textures["blobShadow"]);
                shadowMesh.Shader = ShaderManager.Shaders["Simple"];
                shadowMesh.UseXZCoords = true;
                RenderItem shadowItem = new RenderItem(shadowMesh);
                previewScene.Add(shadowItem);

                avatarMesh = new Avatar(description);
                CustomAvatarAnimation idleAnimation = Engine.ContentManager.Load<CustomAvatarAnimation>("Animations/Idle");
                avatarMesh.StartAnimation(idleAnimation, true);
                previewItem = new RenderItem(avatarMesh);
                previewScene.Add(previewItem);

                previewProcess = new RenderProcess(rt, previewScene);
                // The final pass clears color to fully transparent and also clears depth, so only
                // the avatar, racket and shadow show over the GUI.
                previewProcess.FinalRenderPass.MustClearColor = true;
                previewProcess.FinalRenderPass.BackgroundColor = Vector4.Zero;
                previewProcess.FinalRenderPass.MustClearDepth = true;

                BaseGame.Instance.CurrentGameSection.AddScene(previewScene, false);
                BaseGame.Instance.CurrentGameSection.AddExtraRenderProcess(previewProcess);
            }

            // Outside the lock, the item's own visible mesh is a rectangle sized to the layout
            // that samples the preview render target.
            Sized2DRectangleMesh rendertargetMesh = new Sized2DRectangleMesh(layoutData, previewProcess.RenderTarget);

            addMesh(rendertargetMesh);
        }

        protected override void DoRender()
        {
            avatarMesh.Update();

            base.DoRender();
        }

        protected override void DoUpdate()
        {
            // Heights under 1.5, or a missing description, count as 1.5. A 1.8 tall avatar puts
            // the camera and target at 0.9; a 1.2 tall one puts them at 0.75.
            float heightFix = Math.Max(1.5f, avatarMesh.Description != null ? avatarMesh.Description.Height : 1.5f);
            previewCamera.Target = new Vector3(0, heightFix * 0.5f, 0);
            // The camera sits 2.25 back on z and one unit to the side, mirrored by LookingLeft.
            // The light below is mirrored the same way.
            previewCamera.Transform.Translation = new Vector3(lookingLeft ? -1 : 1, heightFix * 0.5f, -2.25f);

            light.Transform.Translation = new Vector3(lookingLeft ? -10 : 10, 10, -10);
            light.UpdateRotationFromTranslation();

            // Skips rendering the preview until the avatar has loaded.
            previewProcess.Enabled = avatarMesh.IsLoaded;

            // Places the racket at PlayerItem's fixed offset, transformed by the avatar's
            // SpecialRight bone on every update so it follows the animation.
            propItem.Transform.Matrix = Matrix.Multiply(Matrix.CreateTranslation(PlayerItem.RacketBoneOffset), avatarMesh.GetBone(AvatarBone.SpecialRight));

            base.DoUpdate();
        }

        public override void Dispose()
        {
            // Each reference is set to null after disposal, so a repeated Dispose skips both.
            if (previewProcess != null)
            {
                previewProcess.Dispose();
                previewProcess = null;
            }

            if (previewScene != null)
            {
                previewScene.Dispose();
                previewScene = null;
            }

            base.Dispose();
        }
    }
}
