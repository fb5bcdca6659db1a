/*
 * Shows the "GUI/Logo" texture as a 2D rectangle sized at 1.2 times LogoSize. The logo starts
 * transparent and, on each update, moves its alpha toward 1 through GameMath.Interpolate with
 * factor 0.1.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Quasar.Global;
using Quasar.Textures;
using Quasar.Meshes;

namespace AvatarTennis.Template.Controls
{
    class LogoItem : RenderItem
    {

        #region Fields

        private Sized2DRectangleMesh logoMesh;
        private readonly Vector2 LogoSize = new Vector2(512, 256);

        #endregion

        #region Initialization


        public LogoItem()
        {

            logoMesh = new Sized2DRectangleMesh(
                LogoSize * 1.2f,
                TextureManager.Textures["GUI/Logo"]);
            addMesh(logoMesh);

            Transform.Translation = new Vector3(0, Engine.GUIHeight * 0.5f - LogoSize.Y * 0.5f, 0);

            logoMesh.Alpha = 0f;

        }

        #endregion

        #region Update and Draw


        protected override void DoUpdate()
        {

            logoMesh.Alpha = GameMath.Interpolate(logoMesh.Alpha, 1f, .1f);
            // The scale follows alpha, from 1.2 at alpha 0 down to 1 at alpha 1, so the logo
            // shrinks into place as it fades in.
            Transform.Scale = Vector3.Lerp(new Vector3(1.2f),
                Vector3.One, logoMesh.Alpha);

            base.DoUpdate();
        }

        #endregion

    }
}
