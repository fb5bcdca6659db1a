/*
 * Draws a ground shadow blob that follows one bone of an avatar owned elsewhere. Each update reads
 * that bone's matrix and keeps only its X and Z, so the 0.8 square stays flat on the ground while
 * the bone rises and falls.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Quasar;
using Quasar.Global;
using Quasar.GameUtils.XBLIG.Avatar;
using Quasar.Meshes;
using Microsoft.Xna.Framework.GamerServices;
using Quasar.Textures;
using Quasar.Shaders;

namespace AvatarTennis.Items.Game
{
    class FootShadow : RenderItem
    {
        Avatar avatar;

        AvatarBone bone;

        Matrix mat;

        public FootShadow(Avatar avatar, AvatarBone bone)
        {
            this.avatar = avatar;
            this.bone = bone;

            var planeMesh = new Sized2DRectangleMesh(new Vector2(0.8f), TextureManager.Textures["blobShadow"]);
            planeMesh.UseXZCoords = true;
            planeMesh.Shader = Quasar.Shaders.ShaderManager.Shaders["SimpleMultiply"];
            planeMesh.FirstMaterial.SetForcedAlpha(true);
            planeMesh.Alpha = 0.55f;

            addMesh(planeMesh);
        }

        protected override void DoUpdate()
        {
            // Y is set to 0 rather than taken from the bone, which keeps the shadow on the court
            // plane when the foot is lifted.
            mat = avatar.GetBone(bone);

            Transform.Translation = new Vector3(mat.Translation.X, 0f, mat.Translation.Z);

            base.DoUpdate();
        }
    }
}
