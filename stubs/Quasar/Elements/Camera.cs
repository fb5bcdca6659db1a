// Stand-in for the engine's camera: an element with a view and a perspective projection (real
// math; the view looks down the element's -Z).
using Microsoft.Xna.Framework;
using Quasar.Global;

namespace Quasar.Elements
{
    public class Camera : Quasar.Element
    {
        internal float AspectRatio = Engine.AspectRatio;
        internal float FieldOfView = MathHelper.PiOver4;
        internal float NearPlane = 0.1f;
        internal float FarPlane = 500f;

        internal virtual Matrix View
        {
            get { return Matrix.Invert(Transform.WorldMatrix); }
        }

        internal virtual Matrix Projection
        {
            get { return Matrix.CreatePerspectiveFieldOfView(FieldOfView, AspectRatio, NearPlane, FarPlane); }
        }

        /// <summary>
        /// Where a point seen by one camera appears in the space of another: projected by the
        /// first, brought back from the same screen spot by the second.
        /// </summary>
        public static void TransformProjections(Camera from, Camera to, Vector3 position, out Vector3 result)
        {
            Vector4 clip = Vector4.Transform(new Vector4(position, 1f), from.View * from.Projection);
            Vector4 screen = new Vector4(clip.X / clip.W, clip.Y / clip.W, clip.Z / clip.W, 1f);
            Vector4 back = Vector4.Transform(screen, Matrix.Invert(to.View * to.Projection));
            result = new Vector3(back.X, back.Y, back.Z) / back.W;
        }
    }
}
