/*
 * Post-processes a rendered texture with the "Final" shader. Update damps float parameter 0
 * towards 0 while the stage is playable and towards 1 otherwise, so the shader output fades
 * smoothly. Without a stage the parameter stays at its initial 0, and the Color setter writes
 * straight into the material's diffuse colour and alpha.
 */
using AvatarTennis.Logic.Stage;
using Microsoft.Xna.Framework.Graphics;
using Quasar.Elements;
using Quasar.Scenes;
using Quasar.Shaders;
using Quasar.Textures;
using Quasar.Global;

using Microsoft.Xna.Framework;

namespace AvatarTennis.Scenes
{
    class FinalScene : PostprocessScene
    {
        private Stage stage;
        private Camera gameCamera;

        public Vector4 Color
        {
            set { PostProcess.Material.DiffuseWithAlpha = value; }
        }

        public FinalScene(Camera gameCamera, Texture2D texture, Stage stage)
            : base(texture, ShaderManager.Shaders["Final"])
        {
            this.stage = stage; 
            this.gameCamera = gameCamera;
            // This registers float parameter 0, which Update reads and writes.
            PostProcess.Material.AddFloatParameter(0f);
        }

        public FinalScene(Camera gameCamera, Texture2D texture)
            : this(gameCamera, texture, null)
        {

        }

        public override void Update()
        {
            // Fade out towards the background
            if (stage != null)
            {
                // Each frame the parameter moves part of the way from its current value towards
                // the target, with 0.95 as the damping constant.
                PostProcess.Material.SetFloatParameter(0, 
                    GameMath.Damping(PostProcess.Material.GetFloatParameter(0), (stage.IsInPlayableState ? 0 : 1), 0.95f));
            }

            base.Update();
        }
    }
}
