/*
 * Translucent full-width background bar that animates between successive layouts. The static
 * lastPosition and lastScale are shared by all instances. Each new bar starts where the previous
 * bar was heading and then eases toward its own band, and the next bar starts from there.
 */
using Microsoft.Xna.Framework;
using Quasar;
using Quasar.Global;
using Quasar.Material;
using Quasar.Meshes;

namespace AvatarTennis.Template.Controls
{
    class BackgroundBarItem : RenderItem
    {
        static Vector3 lastPosition = Vector3.Zero;
        /// <summary>
        /// Starts 1 unit tall, so the first bar created is hidden until it grows past a height of
        /// 1.
        /// </summary>
        static Vector3 lastScale = new Vector3(Engine.GUIWidth, 1f, 1f);

        /// <summary>
        /// Builds a background bar item
        /// </summary>
        public BackgroundBarItem(float bottomPos, float topPos)
        {
            Sized2DRectangleMesh bg = new Sized2DRectangleMesh(Vector2.One, Vector3.Zero);
            bg.Alpha = 0.4f;
            addMesh(bg);
            bg.FirstMaterial.SetForcedAlpha(true);
            bg.FirstMaterial.RenderPriority = Priority.Particles2Background;

            // The bar is centred between the two edges. For example, bottom −100 and top 200 give
            // a centre y of 50 and a height of 300.
            Vector3 position = new Vector3(0f, bottomPos + (topPos - bottomPos) * 0.5f, 0f);
            Vector3 scale = new Vector3(Engine.GUIWidth, topPos - bottomPos, 1f);

            // The previous bar's target is applied before the statics are overwritten with this
            // bar's own target.
            Transform.Translation = lastPosition;
            Transform.Scale = lastScale;

            lastPosition = position;
            lastScale = scale;
        }
        protected override void DoUpdate()
        {
            // Each update moves 10% of the remaining distance, so the bar eases toward its target
            // without ever quite reaching it.
            Transform.Translation = Vector3.Lerp(Transform.Translation, lastPosition, 0.1f);
            Transform.Scale = Vector3.Lerp(Transform.Scale, lastScale, 0.1f);

            // A bar shrinking toward a height of 1 or less stops drawing.
            Visible = Transform.Scale.Y > 1f;

            base.DoUpdate();
        }
    }
}
