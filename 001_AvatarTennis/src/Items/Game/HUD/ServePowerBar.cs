/*
 * Draws a serve power bar next to a human-controlled player, and only while that player is
 * charging or hitting a serve during the serve-start phase. Each update it looks for that server
 * and projects a fixed offset from the server's world position through the 3D camera into 2D
 * camera space to place the bar. It then colours and sizes the fill inside the bordered background
 * from the square of the server's current serve power.
 */
using System;
using Quasar;
using Quasar.Elements;
using Quasar.Global;
using Quasar.Meshes;
using Quasar.Textures;

using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

using AvatarTennis.Logic;
using AvatarTennis.Logic.Stage;

namespace AvatarTennis.Items.Game.HUD
{
    class ServePowerBar : RenderItem
    {
        private Stage stage;
        private Sized2DRectangleMesh power;
        private BorderedRectangle bg;

        private Camera cam3D;
        private Camera cam2D;

        public ServePowerBar(Stage stage, Camera cam3D, Camera cam2D)
        {
            this.cam3D = cam3D;
            this.cam2D = cam2D;
            this.stage = stage;

            bg = new BorderedRectangle(TextureManager.Textures["HUD/ServePowerBG"], new Vector2(30f, 128f), 4f);
            addMesh(bg);

            power = new Sized2DRectangleMesh(bg.Size, TextureManager.Textures["HUD/ServePowerBar"]);
            addMesh(power);
        }

        protected override void DoUpdate()
        {
            // The bar is hidden outside the serve-start phase; below it is shown only if a human
            // server is found, so AI serves never get a bar.
            Visible = (stage.PointLogic.CurrentPlayState == PointLogic.PlayState.ServeStart);

            if (Visible)
            {
                Player server = null;
                foreach (var player in stage.Players)
                {
                    // Only the first human player in a serving state is used, so a second one in
                    // the same state would get no bar.
                    if (player.Selection.Type == PlayerSelection.PlayerType.Player &&
                        (player.State == Player.PlayerState.ChargingServe || player.State == Player.PlayerState.HittingServe))
                    {
                        server = player;
                        break;
                    }
                }

                Visible = (server != null);

                if (Visible)
                {
                    // The fixed world-space offset is added before projecting, so the bar follows
                    // the player on screen.
                    Vector3 pos = GameGlobals.ToWorldTranslation(server.Position) + new Vector3(0.85f, 1.2025f, 0f);
                    Vector3 proj;
                    Camera.TransformProjections(cam3D, cam2D, pos, out proj);

                    Transform.Translation = proj;

                    Layout2D.LayoutData inBorder;
                    // The 4 matches the border width given to the background, so the fill sits
                    // just inside the border.
                    Layout2D.InsideBorderLayout(bg.Layout, 4f, out inBorder);

                    // Update power bar
                    float yellowFactor = (server.ServeHitPower * server.ServeHitPower);
                    power.Diffuse = Vector3.Lerp(new Vector3(1f, 1f, 0f), Vector3.UnitX, yellowFactor);

                    // Height and layout
                    Layout2D.GrowUp(inBorder, inBorder.size.Y * (yellowFactor - 1f), out inBorder);
                    power.Layout = inBorder;
                }
            }

            base.DoUpdate();
        }
    }
}
